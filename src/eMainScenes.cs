/// <summary>
/// The scenes of one mystery; Scene names them "m001_battle_JPN" and so on.
/// </summary>
public enum eMainScenes
{
	Invalid,
	Prolougue,
	Question,
	Outline,
	Info,
	Spot,
	Battle,
	Prolougue2,
	Prolougue2Spot,
	Setting,
	SaveData,
}

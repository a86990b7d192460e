/// <summary>
/// The state of the game's main scene (MainStateMng).
/// </summary>
public enum eMainState
{
	Invalid,
	Title,
	Prolougue,
	Prolougue2,
	Question,
	Outline,
	Info,
	Spot,
	Battle,
}

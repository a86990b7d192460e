/// <summary>
/// The scenes an event or a debug page may change to; Scene maps each onto eScene.
/// </summary>
public enum eSceneSetter
{
	GameInitialize,
	Logo,
	Title,
	MysterySelect,
	MainTop,
	Evaluation,
	EpilogueTop,
	Shop,
	Credit,
	DataSelect,
}

/// <summary>
/// Every scene kind that Scene builds a name for.
/// </summary>
public enum eScene
{
	Invalid,
	GameInitialize,
	Logo,
	Title,
	MysterySelect,
	MainTop,
	MysteryEvaluation,
	EpilogueTop,
	Shop,
	Credit,
	DataSelect,
}

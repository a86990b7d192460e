/// <summary>
/// Languages the game is built in; LanguageParam gives each its three-letter scene suffix.
/// </summary>
public enum eLanguage
{
	Invalid,
	JPN,
	GBR,
	FRN,
	ESP,
	GER,
	ITA,
}

/// <summary>
/// Talk parameters.
/// </summary>
public class TalkParam
{
	/// <summary>
	/// Expression of a talking figure; the talk scenes number them 0 to 14.
	/// </summary>
	public enum eFigureState
	{
	}
}

/// <summary>
/// The state of the main scene and whether the player is searching for the criminal.
/// </summary>
public class MainStateMng
{
	static eMainState	state_ = eMainState.Invalid;
	static bool			isSearchCriminalMode_;
	
	public static eMainState getState()
	{
		return state_;
	}
	
	public static void setState(eMainState state)
	{
		state_ = state;
	}
	
	/// <summary>
	/// The name of the main scene's object that holds a state's screen, e.g. "question_top".
	/// </summary>
	public static string getTopObjName(eMainState state)
	{
		return state.ToString().ToLower() + "_top";
	}
	
	public static bool isSearchCriminalMode()
	{
		return isSearchCriminalMode_;
	}
	
	public static void setSerchCriminalMode(bool flg)
	{
		isSearchCriminalMode_ = flg;
	}
	
	public static void resetState()
	{
		state_ = eMainState.Invalid;
		isSearchCriminalMode_ = false;
	}
}

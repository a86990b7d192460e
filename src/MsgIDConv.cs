/// <summary>
/// Message ids of named objects: question markers "ques_0N" and film items "film_NN".
/// </summary>
public class MsgIDConv
{
	const int QuestionMsgID	= 5000;
	const int FilmMsgID		= 5500;
	
	/// <summary>
	/// The question's text at level 0; "ques_03" gives 5003. Each level adds 100 and the clear text
	/// 10 more (QuestionSetting).
	/// </summary>
	public static int getQuestionMsgID(string objName)
	{
		return QuestionMsgID + getNumber(objName);
	}
	
	/// <summary>
	/// The caption of a film item; "film_02" gives 5502.
	/// </summary>
	public static int getFilmMsgID(string itemName)
	{
		return FilmMsgID + getNumber(itemName);
	}
	
	// The number after the last "_" of the name.
	static int getNumber(string name)
	{
		return int.Parse(name.Substring(name.LastIndexOf("_") + 1));
	}
}

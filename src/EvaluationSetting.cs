/*
 * Fills the result screen's text fields from one call. setupTypeParam writes the correct-answer
 * rate, the found/total count and a good or bad first-impression message, each taken from
 * MessageResource by ID. It then hands the event code to RankEvent. PointColorCode is prefixed to
 * the numeric texts.
 */
using UnityEngine;

public class EvaluationSetting : MonoBehaviour
{
    public ColorMessageDraw CollectAnswerPercentText;
    public ColorMessageDraw SearchNumText;
    public ColorMessageDraw FirstImpressionText;
    public CallTalkEvent RankEvent;

    public string PointColorCode = "[#000000]";
    public int UnmeasurableMsgID = 4610;
    public int SearchUnitMsgID = 4607;
    public int FirstImpressionGoodMsgID = 4608;
    public int FirstImpressionBadMsgID = 4609;

    //============================================

    public void setupTypeParam(float collect_percent, int min_card, int max_card, bool pro2_collect, string event_code)
    {
        // font and mat are passed by ref only because getMessage requires it; their values are not
        // read afterwards.
        TextAsset font = null;
        Material mat = null;

        // A negative rate means the rate cannot be measured, so the message for UnmeasurableMsgID
        // is shown instead of a number.
        if (collect_percent < 0f)
        {
            string message = MessageResource.Instance.getMessage(UnmeasurableMsgID, ref font, ref mat);
            CollectAnswerPercentText.drawMessageString(message);
        }
        else
        {
            // "p1" formats a fraction as a percentage with one decimal, so 0.875 becomes 87.5 %,
            // with culture-dependent spacing.
            CollectAnswerPercentText.drawMessageString(PointColorCode + collect_percent.ToString("p1"));
        }

        string unit_text = MessageResource.Instance.getMessage(SearchUnitMsgID, ref font, ref mat);
        // With min_card 3 and max_card 10 this draws PointColorCode + "3/10" followed by the unit
        // text.
        SearchNumText.drawMessageString(PointColorCode + min_card.ToString() + "/" + max_card.ToString() + unit_text);

        string first_comment = null;
        if (pro2_collect)
        {
            first_comment = MessageResource.Instance.getMessage(FirstImpressionGoodMsgID, ref font, ref mat);
        }
        else
        {
            first_comment = MessageResource.Instance.getMessage(FirstImpressionBadMsgID, ref font, ref mat);
        }
        FirstImpressionText.drawMessageString(first_comment);

        RankEvent.setEventDirect(event_code);
    }
}

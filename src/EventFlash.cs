/*
 * Plays a sequence of screen flashes. FlashConfig holds one flash's in, hold and out times, its
 * colour and its sound. play runs the entries in order: it sets the colour, plays the sound and
 * ramps Flash to full. It then waits waitTime and ramps back to zero before the next entry. Flashs
 * must be non-null.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlashConfig
{
    public float inTime = FlashParam.Default_FlashInTime;
    public float waitTime = FlashParam.Default_FlashWaitTime;
    public float outTime = FlashParam.Default_FlashOutTime;
    public Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    public SESetting SE = new SESetting();
}

public class EventFlash : EventItemBase
{
    public FlashConfig[] Flashs;

    //===============================================

    public override IEnumerator play(GameObject obj)
    {
        int count = 0;
        while (Flashs.Length > count)
        {
            FlashConfig param = Flashs[count];
            Flash.setColor(param.color);

            param.SE.play();

            // Each phase is awaited, so one flash lasts inTime + waitTime + outTime; for example
            // 0.1, 0.2 and 0.3 seconds give 0.6 seconds.
            yield return EventPlayer.Instance.StartCoroutine(Flash.flash(true, 1.0f, param.inTime));
            yield return new WaitForSeconds(param.waitTime);
            yield return EventPlayer.Instance.StartCoroutine(Flash.flash(false, 0.0f, param.outTime));
            count++;
        }
        yield return null;
    }
}

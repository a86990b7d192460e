/*
 * An event step that plays the AutoEvents list through EventPlayer.startAutoEvent and waits for it
 * to finish. A null or empty list ends the step at once, and Comment is not read here.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MR/Event/Base/AutoPlay")]
public class EventAutoPlay : EventItemBase
{
    public GameObject[] AutoEvents;
    public string Comment = string.Empty;

    //=================================================

    public override IEnumerator play(GameObject obj)
    {
        if (AutoEvents != null && AutoEvents.Length > 0)
        {
            yield return EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.startAutoEvent(AutoEvents));
        }
    }
}

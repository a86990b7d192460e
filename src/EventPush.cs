/*
 * Pushes the AutoEvents list of the EventAutoPlay on PushEvents onto the EventAutoPlayStack on
 * StackObj, so a later run of that stack plays them. The stack is emptied first when CleanStack is
 * set.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MR/Event/Base/PushAutoPlay")]
public class EventPush : EventItemBase
{
    public GameObject StackObj;
    public GameObject PushEvents;
    public bool CleanStack;

    //================================================

    public override IEnumerator play(GameObject obj)
    {

        GameObject[] events = PushEvents.GetComponent<EventAutoPlay>().AutoEvents;
        EventAutoPlayStack stack = StackObj.GetComponent<EventAutoPlayStack>();
        if (CleanStack)
        {
            stack.clear();
        }
        stack.pushEvents(events);
        yield return null;
    }
}

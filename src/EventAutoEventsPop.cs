/*
 * An event step that removes entries from an EventAutoPlayStack without playing them. play pops
 * PopCount times from the stack on StackObj, or on the object returned by its MainStartCache when
 * UseCache is set. cache_ is filled in Start, so play relies on Start having run.
 */
using UnityEngine;
using System.Collections;

public class EventAutoEventsPop : EventItemBase
{
    public GameObject StackObj;
    public bool UseCache;
    public int PopCount;

    private MainStartCache cache_;

    // Use this for initialization
    void Awake()
    {
        if (StackObj == null)
        {
            Debug.LogError("StackObj NULL");
        }
    }

    void Start()
    {
        if (UseCache)
        {
            cache_ = StackObj.GetComponent<MainStartCache>();
        }
    }

    public override IEnumerator play(GameObject obj)
    {
        for (int i = 0; i < PopCount; ++i)
        {
            if (UseCache)
            {
                // popEvents logs a warning and returns null when the stack is empty, so a PopCount
                // larger than the stack only logs. The popped array is dropped.
                cache_.getCacheObj().GetComponent<EventAutoPlayStack>().popEvents();
            }
            else
            {
                StackObj.GetComponent<EventAutoPlayStack>().popEvents();
            }
        }
        yield return null;
    }

}

/*
 * Holds groups of auto events pushed by other steps and plays them last-in, first-out when this
 * step runs. pushEvents, popEvents, Count and clear manage the stack. play pops one group or
 * drains all of them, depending on PlayType. SE plays once beforehand, and only if something is
 * stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("MR/Event/Base/AutoPlayStack")]
public class EventAutoPlayStack : EventItemBase
{
    public ePlayType PlayType = ePlayType.OnePopPlay;

    public SESetting SE = new SESetting();

    /// <summary>
    /// Each entry is one group of events handed together to EventPlayer.startAutoEvent.
    /// </summary>
    private Stack<GameObject[]> StackEvents = new Stack<GameObject[]>();

    public enum ePlayType
    {
        /// <summary>
        /// Plays only the most recently pushed group and leaves the rest for later runs.
        /// </summary>
        OnePopPlay,
        /// <summary>
        /// Plays every group, newest first, waiting for each one to finish before the next.
        /// </summary>
        AllPopPlay
    }

    //===============================================

    public override IEnumerator play(GameObject obj)
    {
        if (StackEvents != null && StackEvents.Count > 0)
        {
            SE.play();
            // POPして再生
            if (PlayType == ePlayType.OnePopPlay)
            {
                yield return EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.startAutoEvent(StackEvents.Pop()));
            }
            else
            {
                while (StackEvents.Count > 0)
                {
                    yield return EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.startAutoEvent(StackEvents.Pop()));
                }
            }
        }

        yield return null;
    }

    /// <summary>
    /// イベントのスタック
    /// </summary>
    /// <param name="events"></param>
    public void pushEvents(GameObject[] events)
    {
        StackEvents.Push(events);
    }

    /// <summary>
    /// イベントのPop
    /// </summary>
    public GameObject[] popEvents()
    {
        // Returns null instead of throwing on an empty stack, so callers must accept null.
        if (StackEvents.Count <= 0)
        {
            Debug.LogWarning("StackEvents Count 0 ! NOT POP!");
            return null;
        }

        return StackEvents.Pop();
    }

    /// <summary>
    /// イベントのカウント数を返す
    /// </summary>
    /// <returns></returns>
    public int Count()
    {
        return StackEvents.Count;
    }

    /// <summary>
    /// Stackしているイベントをクリアする
    /// </summary>
    public void clear()
    {
        StackEvents.Clear();
    }
}

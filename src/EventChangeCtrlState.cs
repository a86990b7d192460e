/*
 * Switches buttons between the NORMAL and DISABLED control states. play plays the sound, disables
 * every DisableBtns entry, then enables every EnableBtns entry. Each entry can be resolved through
 * MainStartCache and is skipped if it is in the exclusion stack filled by pushNotChangeObj.
 * IsThisOnly limits each change to the button on the object itself rather than all buttons beneath
 * it. Exclusions persist across runs until clearNotChangeObj.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("MR/Event/CtrlState")]
public class EventChangeCtrlState : EventChangeButtonBase
{
    public bool IsThisOnly;
    public GameObject[] DisableBtns;
    public GameObject[] EnableBtns;
    public bool[] UseCacheDisableBtns;
    public bool[] UseCacheEnableBtns;
    /// <summary>
    /// Only searched, never popped, so the order of pushes does not matter.
    /// </summary>
    private Stack<GameObject> notChangeObj_ = new Stack<GameObject>();

    //=========================================

    public override IEnumerator play(GameObject obj)
    {
        playSE();

        int cnt = 0;
        foreach (GameObject btn in DisableBtns)
        {
            GameObject dest = btn;
            // When the cache-flag array is shorter, later entries are used as they are. For
            // example, two DisableBtns with UseCacheDisableBtns of {true} resolve only the first
            // through the cache.
            if (UseCacheDisableBtns.Length > cnt)
            {
                dest = getButton(btn, UseCacheDisableBtns[cnt]);
            }

            bool isChange = true;
            foreach (GameObject excludedObj in notChangeObj_)
            {
                // Compared after cache resolution, so an exclusion must be the resolved object.
                if (dest == excludedObj)
                {
                    isChange = false;
                    break;
                }
            }

            if (isChange)
            {
                if (IsThisOnly)
                {
                    setActiveBtton(dest, false);
                }
                else
                {
                    setActiveBttons(dest, false);
                }
            }
            cnt++;
        }
        cnt = 0;
        // Enabling runs after disabling, so an object in both lists ends in NORMAL.
        foreach (GameObject btn in EnableBtns)
        {
            GameObject dest = btn;
            if (UseCacheEnableBtns.Length > cnt)
            {
                dest = getButton(btn, UseCacheEnableBtns[cnt]);
            }

            bool isChange = true;
            foreach (GameObject excludedObj in notChangeObj_)
            {
                if (dest == excludedObj)
                {
                    isChange = false;
                    break;
                }
            }

            if (isChange)
            {
                if (IsThisOnly)
                {
                    setActiveBtton(dest, true);
                }
                else
                {
                    setActiveBttons(dest, true);
                }
            }
            cnt++;
        }

        yield return null;
    }

    public void clearNotChangeObj()
    {
        notChangeObj_.Clear();
    }

    public void pushNotChangeObj(GameObject obj)
    {
        notChangeObj_.Push(obj);
    }

    private GameObject getButton(GameObject btn, bool use_cache)
    {
        if (use_cache)
        {
            return btn.GetComponent<MainStartCache>().getCacheObj();
        }
        return btn;
    }
}

/*
 * The multi-object variant of the button change. play blocks input and plays the sound. It then
 * disables, and optionally hides, the buttons under each HideObjs entry and enables those under
 * each ShowObjs entry. Null entries are skipped, as are the objects set through setNotHideObj and
 * setNotShowObj. With IsFade this happens behind a default-length fade, showing before hiding;
 * otherwise hiding runs first with no fade.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MR/Event/Change/Buttons")]
public class EventChangeButtons : EventChangeButtonBase
{
    public GameObject[] HideObjs;
    public GameObject[] ShowObjs;
    /// <summary>
    /// Matched to HideObjs by index. A shorter array means the remaining entries get no cache
    /// lookup, but the array must not be null.
    /// </summary>
    public bool[] UseCacheHideObjs;
    public bool[] UseCacheShowObjs;
    public bool IsFade;
    public bool isHide = true;

    /// <summary>
    /// Compared with the raw array entry before any cache lookup, so it must be the inspector
    /// object rather than the cached one.
    /// </summary>
    private GameObject notHideObj_;
    private GameObject notShowObj_;

    //================================================

    public override IEnumerator play(GameObject obj)
    {
        //============================
        blockAllIcon(true);
        playSE();

        if (IsFade)
        {
            Fade.setColor(new Color(FadeColor.r, FadeColor.g, FadeColor.b, Fade.getColor().a));
            // 設定のColorで上書き
            yield return EventPlayer.Instance.StartCoroutine(Fade.startFadeOut(FadeParam.Default_FadeDurationTime));

            if (ShowObjs != null)
            {
                for (int i = 0; i < ShowObjs.Length; ++i)
                {
                    if (ShowObjs[i] != null
                        && ShowObjs[i] != notShowObj_
                        )
                    {
                        GameObject show_obj = ShowObjs[i];
                        // With three ShowObjs and UseCacheShowObjs of {true}, only ShowObjs[0] is
                        // resolved through MainStartCache.
                        if (UseCacheShowObjs.Length > i && UseCacheShowObjs[i])
                        {
                            show_obj = ShowObjs[i].GetComponent<MainStartCache>().getCacheObj();
                        }
                        setEnableButtons(show_obj);
                    }
                }
            }
            if (HideObjs != null)
            {
                for (int i = 0; i < HideObjs.Length; ++i)
                {
                    if (HideObjs[i] != null
                        && HideObjs[i] != notHideObj_
                        )
                    {
                        GameObject hide_obj = HideObjs[i];
                        if (UseCacheHideObjs.Length > i && UseCacheHideObjs[i])
                        {
                            hide_obj = hide_obj.GetComponent<MainStartCache>().getCacheObj();
                        }
                        // When isHide is false the buttons are disabled but the objects stay
                        // active.
                        setDisableButtons(hide_obj, isHide);
                    }
                }
            }

            // The fade-in comes after both lists are processed, so the swap happens while the
            // screen is covered.
            yield return EventPlayer.Instance.StartCoroutine(Fade.startFadeIn(FadeParam.Default_FadeDurationTime));
        }
        else
        {
            if (HideObjs != null)
            {
                for (int i = 0; i < HideObjs.Length; ++i)
                {
                    if (HideObjs[i] != null
                        && HideObjs[i] != notHideObj_
                        )
                    {
                        GameObject hide_obj = HideObjs[i];
                        if (UseCacheHideObjs.Length > i && UseCacheHideObjs[i])
                        {
                            hide_obj = hide_obj.GetComponent<MainStartCache>().getCacheObj();
                        }
                        setDisableButtons(hide_obj, isHide);
                    }
                }
            }
            if (ShowObjs != null)
            {
                for (int i = 0; i < ShowObjs.Length; ++i)
                {
                    if (ShowObjs[i] != null
                        && ShowObjs[i] != notShowObj_
                        )
                    {
                        GameObject show_obj = ShowObjs[i];
                        if (UseCacheShowObjs.Length > i && UseCacheShowObjs[i])
                        {
                            show_obj = ShowObjs[i].GetComponent<MainStartCache>().getCacheObj();
                        }
                        setEnableButtons(show_obj);
                    }
                }
            }
        }

        blockAllIcon(false);
        yield return null;
    }

    public void setNotHideObj(GameObject obj)
    {
        notHideObj_ = obj;
    }

    public void setNotShowObj(GameObject obj)
    {
        notShowObj_ = obj;
    }
}

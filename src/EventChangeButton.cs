/*
 * A button-transition event step. It blocks input, plays the sound and can begin stopping the BGM,
 * then hides the buttons under HideObj and enables those under NextObj. With IsFade the swap
 * happens behind a fade-out, and the mask starts once the screen is covered. Without IsFade the
 * mask starts first and the step waits for it to finish. In both paths a requested BGM stop
 * completes before StartBGM plays, then input is unblocked. Start fetches the shared Mask into
 * mask_, which play uses.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MR/Event/Change/Button")]
public class EventChangeButton : EventChangeButtonBase
{
    public GameObject HideObj;
    public bool UseCacheHideObj = false;
    public GameObject NextObj;
    public bool UseCacheNextObj = false;
    public bool IsFade = false;
    /// <summary>
    /// Supplies the fade duration; its own UseThisFadeTime switch chooses between FadeTime and the
    /// default.
    /// </summary>
    public OriginarFadeParam OriginarlFade;
    /// <summary>
    /// Invalid skips the mask. On passes true to mask_.startFade, and any other valid value passes
    /// false.
    /// </summary>
    public MaskParam.eSettingType MaskSet = MaskParam.eSettingType.Invalid;
    public OriginarMaskParam OriginarlMask;
    public bool IsStopBGM = false;
    /// <summary>
    /// When false, the fade path still disables HideObj's buttons but leaves the objects active.
    /// The non-fade path then skips HideObj entirely.
    /// </summary>
    public bool isHide = true;
    public bool SetFadeIn__WhenIsFadeTrue = true;
    public eBGM StartBGM = eBGM.Invalid;

    //================================================

    private IEnumerator Start()
    {
        yield return EventPlayer.Instance.StartCoroutine(getMask());
    }

    public override IEnumerator play(GameObject obj)
    {
        //============================
        blockAllIcon(true);
        playSE();
        if (IsStopBGM)
        {
            // The stop is only started here; the wait for silence comes after the buttons are
            // swapped.
            if (CommonSndPlayer.Instance.isPlaying(eAudio.BGM))
            {
                EventPlayer.Instance.StartCoroutine(CommonSndPlayer.Instance.stopDefault(eAudio.BGM));
            }
        }

        if (IsFade)
        {
            // 設定のColorで上書き
            float duration = OriginarlFade.getFadeTime();
            Fade.setColor(new Color(FadeColor.r, FadeColor.g, FadeColor.b, Fade.getColor().a));
            yield return EventPlayer.Instance.StartCoroutine(Fade.startFadeOut(duration));

            // Fadeが真っ暗になったらMaskも実行
            if (MaskSet != MaskParam.eSettingType.Invalid)
            {
                // Not awaited, so the mask can still be running when the fade-in begins.
                EventPlayer.Instance.StartCoroutine(mask_.startFade(MaskSet == MaskParam.eSettingType.On, OriginarlMask.getMaskTime()));
            }

            //=======================================
            // 次の処理
            //=======================================
            if (NextObj != null)
            {
                GameObject next_obj = NextObj;
                if (UseCacheNextObj)
                {
                    next_obj = next_obj.GetComponent<MainStartCache>().getCacheObj();
                }
                // In the fade path the next buttons are enabled before the old ones are hidden;
                // the non-fade path hides first.
                setEnableButtons(next_obj);
            }
            if (HideObj != null)
            {
                GameObject hide_obj = HideObj;
                if (UseCacheHideObj)
                {
                    hide_obj = hide_obj.GetComponent<MainStartCache>().getCacheObj();
                }
                setDisableButtons(hide_obj, isHide);
            }

            // BGM
            if (IsStopBGM)
            {
                // Polls each frame until the stop started earlier has silenced the BGM, so
                // StartBGM does not overlap it.
                while (CommonSndPlayer.Instance.isPlaying(eAudio.BGM))
                {
                    yield return null;
                }
            }
            if (StartBGM != eBGM.Invalid)
            {
                CommonSndPlayer.Instance.playBGMDefault(StartBGM);
            }
            //===========================================


            if (SetFadeIn__WhenIsFadeTrue)
            {
                // Uses the same duration as the fade-out. When this flag is false the screen stays
                // covered after the step ends.
                yield return EventPlayer.Instance.StartCoroutine(Fade.startFadeIn(duration));
            }
        }
        else
        {
            // Fadeが真っ暗になったらMaskも実行
            if (MaskSet != MaskParam.eSettingType.Invalid)
            {
                EventPlayer.Instance.StartCoroutine(mask_.startFade(MaskSet == MaskParam.eSettingType.On, OriginarlMask.getMaskTime()));
            }

            //=======================================
            // 次の処理
            //=======================================
            if (isHide)
            {
                if (HideObj != null)
                {
                    GameObject hide_obj = HideObj;
                    if (UseCacheHideObj)
                    {
                        hide_obj = hide_obj.GetComponent<MainStartCache>().getCacheObj();
                    }
                    setDisableButtons(hide_obj, isHide);
                }
            }

            if (NextObj != null)
            {
                GameObject next_obj = NextObj;
                if (UseCacheNextObj)
                {
                    next_obj = next_obj.GetComponent<MainStartCache>().getCacheObj();
                }
                setEnableButtons(next_obj);
            }

            // Waits for the mask to finish here, whereas the fade path never waits for it.
            while (mask_.isFading())
            {
                yield return null;
            }
            // BGMを止めて再生
            if (IsStopBGM)
            {
                while (CommonSndPlayer.Instance.isPlaying(eAudio.BGM))
                {
                    yield return null;
                }
            }
            if (StartBGM != eBGM.Invalid)
            {
                CommonSndPlayer.Instance.playBGMDefault(StartBGM);
            }

            //===========================================

        }

        blockAllIcon(false);
        yield return null;
    }
}

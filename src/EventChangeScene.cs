/*
 * Leaves the current scene. play blocks input, plays the sound and applies the flag-based BGM stop
 * and, if set, a plain BGM stop. It fades out with the set colour and, if requested, waits for the
 * BGM to go silent. It then sets the side banner's visibility for the target scene and asks
 * EventPlayer to load it. The load is not awaited, so input is unblocked right away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("MR/Event/Change/Scene")]
public class EventChangeScene : EventItemBase
{
    public eSceneSetter NextScene;
    public bool isStopBGM = false;

    public BGMStopEvent BGMStop = new BGMStopEvent();
    public SESetting SE = new SESetting();
    public Color FadeColor = new Color(0.0f, 0.0f, 0.0f);

    //======================================

    public override IEnumerator play(GameObject obj)
    {
        if (BlockAllIcon.Instance == null)
        {
            Debug.LogError("NOT CREATE BlockAllIcon.Instance !!!!!!");
        }
        BlockAllIcon.Instance.block(true);

        SE.play();
        BGMStop.stop();

        if (isStopBGM)
        {
            EventPlayer.Instance.StartCoroutine(CommonSndPlayer.Instance.stopDefault(eAudio.BGM));
        }

        // Only RGB comes from FadeColor; the fade's current alpha is kept.
        Fade.setColor(new Color(FadeColor.r, FadeColor.g, FadeColor.b, Fade.getColor().a));
        // 設定のColorで上書き
        yield return EventPlayer.Instance.StartCoroutine(Fade.startFadeOut(FadeParam.Default_FadeDurationTime));

        if (isStopBGM)
        {
            while (CommonSndPlayer.Instance.isPlaying(eAudio.BGM))
            {
                yield return null;
            }
        }

        string next_scene = Scene.getSceneName(NextScene);
        // The banner step is skipped when no banner instance exists.
        if(SideBanner.Instance)
        {
            //各マイページ,ストーリーセレクト,ショップ,ミステリーセレクトではバナーを非表示
            if(NextScene == eSceneSetter.Title
            || NextScene == eSceneSetter.DataSelect
            || NextScene == eSceneSetter.Shop
            || NextScene == eSceneSetter.MysterySelect)
            {
                SideBanner.Instance.setActive(false);
            }
            
            else
            {
                SideBanner.Instance.setActive(true);
            }
        }
        
        // Not awaited, so the step ends while the load may still be pending.
        EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.reserveLoadLevel(next_scene));

        BlockAllIcon.Instance.block(false);
    }
}

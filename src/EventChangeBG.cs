/*
 * Swaps the material on a target renderer, optionally behind a screen fade. OriginarFadeParam lets
 * a step override the default fade time. Start finds the cameras, waiting for SpotConfig setup in
 * the Spot state. play blocks input and suspends talk resources, then fades out and hides a
 * visible RenderBG. It assigns BG and fades in, then re-renders and reshows that background on the
 * TalkEvent layer. Finally it restores input and the blocker's position.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OriginarFadeParam
{
    public bool UseThisFadeTime = false;
    public float FadeTime = FadeParam.Default_FadeDurationTime;

    //============================

    public float getFadeTime()
    {
        // Falls back to the shared default unless UseThisFadeTime is set, so setting FadeTime
        // alone has no effect.
        return UseThisFadeTime ? FadeTime : FadeParam.Default_FadeDurationTime;
    }
}

[AddComponentMenu("MR/Event/Change/BG")]
public class EventChangeBG : EventItemBase
{
    public GameObject Target;
    public bool UseCache = false;
    public bool IsFadeIn = true;
    public bool IsFadeOut = true;
    /// <summary>
    /// Inside this class the name FadeParam resolves to this field, so FadeParam.getFadeTime() in
    /// play reads the per-step setting.
    /// </summary>
    public OriginarFadeParam FadeParam = new OriginarFadeParam();
    public Material BG;
    public Color FadeColor = new Color(0.0f, 0.0f, 0.0f);
    private Camera orthoCamera_;
    private Camera mainCamera_;

    //===========================================

    private IEnumerator Start()
    {
        if (MainStateMng.getState() == eMainState.Spot)
        {
            while (!SpotConfig.isFinishSetup())
            {
                yield return null;
            }
            orthoCamera_ = SpotConfig.getOrthoCamera();
            mainCamera_ = SpotConfig.getMainCamera();
        }
        else
        {
            // Outside the Spot state only the ortho camera is looked up, so mainCamera_ stays null
            // when passed to RenderBG.
            orthoCamera_ = GameObject.Find("OrthoCamera").GetComponent<Camera>();
        }
    }


    public override IEnumerator play(GameObject obj)
    {
        // resetPos moves the blocker, so its position is saved here and restored at the end of
        // play.
        Vector3 prevPos = BlockAllIcon.Instance.transform.position;
        // 開始
        BlockAllIcon.Instance.resetPos();
        BlockAllIcon.Instance.block(true);
        TalkResources.Instance.setSuspend(true);
        float duration = FadeParam.getFadeTime();

        // Fadeをかける
        if (IsFadeIn || IsFadeOut)
        {
            // Only the RGB channels are replaced; the current alpha is kept so the fade continues
            // from its present opacity.
            Fade.setColor(new Color(FadeColor.r, FadeColor.g, FadeColor.b, Fade.getColor().a));
        }

        if (IsFadeOut)
        {
            yield return EventPlayer.Instance.StartCoroutine(Fade.startFadeOut(duration));
        }

        // 背景遷移
        bool isShowedRenderBG = RenderBG.Instance.isShow();
        if (isShowedRenderBG)
        {
            RenderBG.Instance.hiddenBG(orthoCamera_, mainCamera_);
        }
        // 描画をTalkEventに切り替え
        getTarget().renderer.material = BG;
        if (IsFadeIn)
        {
            yield return EventPlayer.Instance.StartCoroutine(Fade.startFadeIn(duration));
        }

        if (isShowedRenderBG)
        {
            // TalkEvent終了後はLayerを切り替えて背景表示
            yield return EventPlayer.Instance.StartCoroutine(RenderBG.Instance.renderBG(RenderLayer.eLayer.TalkEvent, orthoCamera_, mainCamera_));
            RenderBG.Instance.showBG(orthoCamera_, mainCamera_);
        }

        TalkResources.Instance.setSuspend(false);
        BlockAllIcon.Instance.block(false);
        BlockAllIcon.Instance.transform.position = prevPos;
    }

    private GameObject getTarget()
    {
        GameObject target = Target;
        if (UseCache)
        {
            target = Target.GetComponent<MainStartCache>().getCacheObj();
        }
        return target;
    }

}

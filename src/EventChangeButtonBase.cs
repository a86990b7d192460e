/*
 * Shared helpers for event steps that change buttons. They cover input blocking through
 * BlockAllIcon, the step sound and acquiring the Mask singleton. They also enable, disable, hide
 * or restate the UIButtons on an object and its children. BGMStopEvent stops the BGM when IsStop
 * is set and a flag applies.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BGMStopEvent
{
    public FlagParam[] Flags;
    public bool IsStop = false;
    public bool IsFade = true;

    //===================================

    public void stop()
    {
        if (IsStop)
        {
            // Flags must be non-null whenever IsStop is true.
            foreach (FlagParam f in Flags)
            {
                if (f.isApply())
                {
                    // Started once for each flag whose isApply returns true, and never awaited.
                    EventPlayer.Instance.StartCoroutine(CommonSndPlayer.Instance.stop(eAudio.BGM, IsFade, 1.0f, 0.0f, 2.0f, false));
                }
            }
        }
    }
}

public abstract class EventChangeButtonBase : EventItemBase
{
    protected Mask mask_;

    public SESetting SE = new SESetting();
    public BGMStopEvent BGMStop = new BGMStopEvent();
    public Color FadeColor = new Color(0.0f, 0.0f, 0.0f);

    //===========================================

    /// <summary>
    /// 全クリックブロック
    /// </summary>
    protected void blockAllIcon(bool enable)
    {
        if (BlockAllIcon.Instance == null)
        {
            Debug.LogError("NOT CREATE BlockAllIcon.Instance !!!!!!");
        }
        BlockAllIcon.Instance.block(enable);
    }

    /// <summary>
    /// SEの再生
    /// </summary>
    protected void playSE()
    {
        SE.play();
    }

    /// <summary>
    /// Maskを取得
    /// </summary>
    protected IEnumerator getMask()
    {
        // Polls once per frame until Mask.Instance exists, so a caller that yields on this
        // coroutine has mask_ set afterwards.
        mask_ = Mask.Instance;
        if (mask_ == null)
        {
            while (mask_ == null)
            {
                mask_ = Mask.Instance;
                yield return null;
            }
        }
    }

    /// <summary>
    /// UIButtonのEnableを有効に
    /// </summary>
    protected void setEnableButtons(GameObject res_object)
    {
        // Passing true includes inactive children, which lets hidden buttons be found and shown
        // again.
        Transform[] trans_list = res_object.GetComponentsInChildren<Transform>(true);
        foreach (Transform trans in trans_list)
        {
            // Each transform's object and its subtree is activated, then every UIButton on that
            // transform is re-enabled.
            trans.gameObject.SetActiveRecursively(true);
            UIButton[] buttons = trans.GetComponents<UIButton>();
            foreach (UIButton b in buttons)
            {
                b.controlIsEnabled = true;
            }
        }
    }

    /// <summary>
    /// UIButtonのEnableを無効に
    /// </summary>
    protected void setDisableButtons(GameObject res_object, bool hidden)
    {
        // Only active children are returned here, so objects that are already hidden are skipped.
        Transform[] trans_list = res_object.GetComponentsInChildren<Transform>();
        foreach (Transform trans in trans_list)
        {
            UIButton[] buttons = trans.GetComponents<UIButton>();

            foreach (UIButton b in buttons)
            {
                b.controlIsEnabled = false;
            }
            if (hidden)
            {
                // Deactivation comes after the buttons are disabled, so they end both disabled and
                // hidden.
                trans.gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Sets NORMAL or DISABLED on every UIButton under res_object that is active. It changes
    /// neither activation nor controlIsEnabled.
    /// </summary>
    protected void setActiveBttons(GameObject res_object, bool active)
    {
        Transform[] trans_list = res_object.GetComponentsInChildren<Transform>();
        foreach (Transform trans in trans_list)
        {
            UIButton[] buttons = trans.GetComponents<UIButton>();

            foreach (UIButton b in buttons)
            {
                if (active)
                {
                    b.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                }
                else
                {
                    b.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                }
            }
        }
    }

    /// <summary>
    /// Like setActiveBttons, but only for the UIButton on res_object itself, which must have one.
    /// </summary>
    protected void setActiveBtton(GameObject res_object, bool active)
    {
        UIButton button = res_object.GetComponent<UIButton>();

        if (active)
        {
            button.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        }
        else
        {
            button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
    }
}

/*
 * Left or right arrow button that steps an OperateFilm list one item back or forward and shows the
 * position as a fraction. Each instance is paired with the opposite arrow through LinkObj:
 * reaching an end disables this button, and leaving an end re-enables the partner. Start waits for
 * the film's own setup before reading its index range, sets the initial enabled state and ends
 * with letgo.
 */
using UnityEngine;
using System.Collections;

public class ECBScroll : MainObjBase
{
    public eButton Button = eButton.Left;
    public GameObject TargetList;
    public GameObject LinkObj;
    public DrawNumberFraction CurrentNumberText;
    public SESetting SE = new SESetting();
    private OperateFilm film_;
    private ECBScroll linkBtn_;
    private bool isEnable_ = true;

    public enum eButton
    { 
        Left,
        Right,
    }

    /// <summary>
    /// Disables the button when the film already sits at this button's end.
    /// </summary>
    public override void headSetup()
    {
        setEnable(!isDaedEnd());
    }

    void Awake()
    {
        pleaseWait();
    }

    IEnumerator Start()
    {
        if (TargetList == null)
        {
            Debug.LogError("TargetList NULL " + name);
        }
        film_ = TargetList.GetComponent<OperateFilm>();
        if (film_ == null)
        {
            Debug.LogError("SCFilm Component NULL " + name);
        }

        // The film's index range is only valid after its own Start has finished, so this waits for
        // it.
        while (!film_.isFinishSetup())
        {
            yield return null;
        }

        if (LinkObj == null)
        {
            Debug.LogError("LinkObj NULL " + name);
        }
        linkBtn_ = LinkObj.GetComponent<ECBScroll>();
        if (linkBtn_ == null)
        {
            Debug.LogError("ECBScroll Component NULL " + name);
        }

        if (CurrentNumberText == null)
        {
            Debug.LogError("CurrentNumberText is Null " + name);
        }
        CurrentNumberText.CurrentNumerator = film_.getItemIdx();
        int max = film_.getItemMax();
        // Keeps polling while the film reports a maximum of 0 before using it as the denominator.
        while (max == 0)
        {
            yield return null;
            max = film_.getItemMax();
        }
        CurrentNumberText.Denominator = max;
        CurrentNumberText.draw();

        yield return null;  // DrawNumberFractionのStart処理待ち

        // The left arrow starts disabled at the first item, the right one at the last; e.g. with
        // minimum 1 and index 1 the left arrow is off.
        if (Button == eButton.Left)
        {
            if (film_.getItemIdx() == film_.getItemMin())
            {
                setEnable(false);
            }
        }
        else
        {
            if (film_.getItemIdx() == film_.getItemMax())
            {
                setEnable(false);
            }
        }

        letgo();

        yield break;
    }
    public override IEnumerator play(GameObject obj)
    {
        // Presses are ignored while a scroll runs, so the index cannot move twice before the
        // caption fade finishes.
        if (isFinishSetup() && isEnable_ && !film_.isScroll())
        {
            // Icons stay blocked for the whole scroll and are released only after the counter is
            // redrawn.
            BlockAllIcon.Instance.block(true);
            SE.play();

            if (Button == eButton.Left)
            {
                yield return EventPlayer.Instance.StartCoroutine(film_.prevItem());

                // Stepping back from the last item re-enables the right arrow; reaching the first
                // item disables this one. With two items one step does both.
                if (film_.getItemIdx() == film_.getItemMax() - 1)
                {
                    linkBtn_.setEnable(true);
                }
                if (film_.getItemIdx() == film_.getItemMin())
                {
                    setEnable(false);
                }
            }
            else
            {
                yield return EventPlayer.Instance.StartCoroutine(film_.nextItem());

                // Stepping forward from the first item re-enables the left arrow; reaching the
                // last disables this one. With two items one step does both.
                if (film_.getItemIdx() == film_.getItemMax())
                {
                    setEnable(false);
                }
                if (film_.getItemIdx() == film_.getItemMin() + 1)
                {
                    linkBtn_.setEnable(true);
                }
            }

            // The counter shows the raw film index, which starts at 1, e.g. 3 / 5.
            CurrentNumberText.CurrentNumerator = film_.getItemIdx();
            CurrentNumberText.draw();

            BlockAllIcon.Instance.block(false);
        }
    }

    /// <summary>
    /// The same end test Start uses, in this button's direction.
    /// </summary>
    public bool isDaedEnd()
    {
        if (Button == eButton.Left)
        {
            if (film_.getItemIdx() == film_.getItemMin())
            {
                return true;
            }
        }
        else
        {
            if (film_.getItemIdx() == film_.getItemMax())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Keeps isEnable_ and the UIButton state in step; play checks isEnable_, not the button state.
    /// </summary>
    public void setEnable(bool en)
    {
        isEnable_ = en;
        if (isEnable_)
        {
            GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.NORMAL);
        }
        else
        {
            GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
    }
}

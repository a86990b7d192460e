/*
 * Steps a UIScrollList one item at a time and shows a caption for the current item, looked up from
 * the item's name. Start waits for the list, computes the index range and shows the first item;
 * nextItem and prevItem clamp the index and run changeItem, which scrolls, fades the caption out,
 * swaps its text halfway and fades it back in. isScroll reports true for the whole animation, and
 * the arrow buttons read the range through the getters.
 */
using UnityEngine;
using System.Collections;

public class OperateFilm : MainObjBase
{
    private const int SPACE = 1;
    private int itemIdx_;
    private int itemMax_;
    private int itemMin_;
    public float ScrollTime = 0.5f;
    public UIScrollList List;
    private bool isScroll_;
    private SpriteText sprite_;

    // Use this for initialization
    void Awake()
    {
        pleaseWait();
        // Indices below 1 are never selected, and Start puts the top at Length - 2, so the first
        // and last list entries are never the current item.
        itemMin_ = 1;
        itemIdx_ = itemMin_;
        sprite_ = GetComponentInChildren<SpriteText>();
        if (sprite_ == null)
        {
            Debug.LogError("Child SpriteText NULL " + name);
            return;
        }
    }
    IEnumerator Start()
    {
        while (List == null)
        {
            yield return null;
        }

        // 無駄にタッチ判定されないように
        List.touchScroll = false;

        // E.g. 7 scene items give a maximum index of 5, so indices 1 to 5 can be selected.
        itemMax_ = List.sceneItems.Length - 1 - 1;  // スクロール底にいるときのIdx

        // ScrollToItem needs the item to exist, so this waits for the list to create it.
        while (List.GetItem(itemMin_) == null)
        {
            yield return null;
        }
        List.ScrollToItem(itemMin_, 0.01f);
        yield return new WaitForSeconds(0.01f);

        GameObject item = List.GetItem(itemMin_).gameObject;
        int msgID = MsgIDConv.getFilmMsgID(item.name);
        TextAsset fontAsset = null;
        Material mat = null;
        string msg = MessageResource.Instance.getMessage(msgID, ref fontAsset, ref mat);
        sprite_.SetFont(fontAsset, mat);
        sprite_.Text = msg;

        letgo();
    }
    public IEnumerator nextItem()
    {
        // Increments then clamps, so at the maximum the index stays put but changeItem still runs.
        itemIdx_ = (++itemIdx_ > itemMax_) ? itemMax_ : itemIdx_;

        yield return EventPlayer.Instance.StartCoroutine(changeItem());
    }

    public IEnumerator prevItem()
    {
        itemIdx_ = (--itemIdx_ < itemMin_) ? itemMin_ : itemIdx_;

        yield return EventPlayer.Instance.StartCoroutine(changeItem());
    }

    public int getItemIdx()
    {
        return itemIdx_;
    }
    public int getItemMax()
    {
        return itemMax_;
    }
    public int getItemMin()
    {
        return itemMin_;
    }
    public bool isScroll()
    {
        return isScroll_;
    }
    public IUIListObject getNowItem()
    {
        return List.GetItem(itemIdx_);
    }

    private IEnumerator changeItem()
    {
        isScroll_ = true;
        float startTime = Time.time;

        List.ScrollToItem(itemIdx_, ScrollTime);

        // Text Out
        StartCoroutine(fade(1.0f, 0.0f, ScrollTime / 2.0f));

        // The text is swapped only after half the scroll time; e.g. with ScrollTime 0.5 the swap
        // comes after 0.25 s, once the fade-out is done.
        while (Time.time - startTime <= ScrollTime / 2.0f)
        {
            yield return null;
        }

        GameObject item = List.GetItem(itemIdx_).gameObject;

        int msgID = MsgIDConv.getFilmMsgID(item.name);
        TextAsset fontAsset = null;
        Material mat = null;
        sprite_.Text = MessageResource.Instance.getMessage(msgID, ref fontAsset, ref mat);

        // Text In
        StartCoroutine(fade(0.0f, 1.0f, ScrollTime / 2.0f));

        while (Time.time - startTime <= ScrollTime)
        {
            yield return null;
        }

        // Cleared only after the full ScrollTime, which is when ECBScroll accepts the next press.
        isScroll_ = false;

        yield break;
    }

    private IEnumerator fade(float from, float to, float time)
    {
        yield return EventPlayer.Instance.StartCoroutine(OperateSpriteText.AlphaFade(sprite_, from, to, time));

        yield break;
    }
}

/*
 * Sets up one case entry in a selection list from the save data of the selected slot: its texts,
 * and its appear, in-progress, solved, NEW, lock and rank icons. Awake takes the case ID from the
 * last three characters of the GameObject name and finds child objects by name; onStart then fills
 * the texts and decides visibility, and LateUpdate keeps the icons in step with the flags and save
 * data afterwards. A case appears once every case in TermsClearMysters is cleared, and a case
 * listed in the payment info stays locked until the same condition holds. Other code drives the
 * clear and rank animations through the public coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MysterySetting : MainObjBase
{
    /// <summary>
    /// IDs of cases that must all be cleared in the current slot before this one appears or
    /// unlocks; an empty array makes the condition true at once.
    /// </summary>
    public int[] TermsClearMysters;
    public MessageResourceSetter Resource;
    public bool IsShowRank = true;    // 評価ランクを表示するか

    /// <summary>
    /// Child SpriteText names mapped to fixed message IDs; onStart sets every child whose name
    /// matches a key.
    /// </summary>
    private Dictionary<string, int> MessageDic_ = new Dictionary<string, int>
    {
       {"client", 3021},
       {"standard", 3001},
       {"situation3", 3003}
    };

    private int mysteryID_ = -1;
    private SpriteText[] spriteText_ = new SpriteText[(int)eText.Max];
    private GameObject playingObj_;
    private GameObject lockObj_;
    private SaveMysteryEnvData envData_;
    private SaveDataMediator mediator = null;
    private MessageResource msgResource_;
    private GameObject solutionObj_;
    private bool isAppear_;
    private bool isSolution_;
    private bool isPlaying_;
    private bool isNewAppear_;
    private bool isNewIcon_ = true;
    /// <summary>
    /// Starts true, so only a case found in the payment info can become locked, and only in
    /// onStart.
    /// </summary>
    private bool bUnLock_ = true;   // 有料コンテンツ用のロック状態

    private GameObject newIcon_;

    public enum eAnime
    { 
        RankIn,
        RankOut,
    }

    private enum eText
    { 
        Title,
        File,
        PlayTime,
        Client,

        Max,
    }


    // Ranking関連
    private GameObject[] rankIcons_ = new GameObject[(int)eRank.Max];

    void Awake()
    {
        pleaseWait();

        // The name must end in three digits; e.g. "mystery_005" gives ID 4, while a shorter name
        // or non-digits throw here.
        string searched = gameObject.name;
        searched = searched.Substring(searched.Length - 3, 3);
        mysteryID_ = int.Parse(searched) - 1;

        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            GameObject obj = transform.GetChild(i).gameObject;

            switch (obj.name)
            {
                case "title":           spriteText_[(int)eText.Title] = obj.GetComponent<SpriteText>();
                    break;
                case "file":            spriteText_[(int)eText.File] = obj.GetComponent<SpriteText>();
                    break;
                case "number03":        spriteText_[(int)eText.PlayTime] = obj.GetComponent<SpriteText>();
                    break;
                case "client_name":     spriteText_[(int)eText.Client] = obj.GetComponent<SpriteText>();
                    break;
                case "situation2":      solutionObj_ = obj;
                    break;
                case "situation3":      playingObj_ = obj;
                    break;
                case "new_case":        newIcon_ = obj;
                    break;
                case "lock":            lockObj_ = obj;
                    break;
                // Rank icons are stored at the eRank value minus one; playRankAnimation and
                // showRank use the same offset.
                case "rank_c":          rankIcons_[(int)eRank.C - 1] = obj;
                    break;
                case "rank_b":          rankIcons_[(int)eRank.B - 1] = obj;
                    break;
                case "rank_a":          rankIcons_[(int)eRank.A - 1] = obj;
                    break;
                case "rank_aa":         rankIcons_[(int)eRank.AA - 1] = obj;
                    break;
            }
        }
    }
    public override IEnumerator onStart()
    {
        msgResource_ = MessageResource.Instance;
        Resource.setResource();

        TextAsset font = null;
        Material mat = null;
        string msg = string.Empty;

        //メッセージセット
        setMessage(spriteText_[(int)eText.Title], 2000);
        setMessage(spriteText_[(int)eText.File], 1000);
        setMessage(spriteText_[(int)eText.PlayTime], 6000);
        setMessage(spriteText_[(int)eText.Client], 3220);

        // Start時最初のフォント設定
        SpriteText[] spriteTexts = GetComponentsInChildren<SpriteText>(true);
        // Includes inactive children, so hidden labels also get their message and font.
        foreach (SpriteText st in spriteTexts)
        {
            foreach (string key in MessageDic_.Keys)
            {
                if (st.gameObject.name == key)
                {
                    font = null;
                    mat = null;
                    msg = msgResource_.getMessage(MessageDic_[key], ref font, ref mat);
                    st.SetFont(font, mat);
                    st.Text = msg;
                }
            }
        }

        mediator = SaveDataMediator.Instance;

        int slot = mediator.getSelectSaveSlot();
        envData_ = mediator.getMysteryEnvData(mysteryID_, slot);
        Debug.Log(mediator.isPlayable(mysteryID_).ToString());
        // A case with no save data for this slot, or one the mediator reports as not playable, is
        // hidden entirely below.
        bool bPlayable = (envData_ != null && mediator.isPlayable(mysteryID_));  // 解禁済みかどうか
        bool appear = true;
        isNewAppear_ = false;
        // A playable case not yet marked as appeared appears now only if its clear conditions
        // hold, and is then counted as newly appeared for this run.
        if (bPlayable && !envData_.IsAppear)
        {
            appear = isCompleteTermsClearMysterys(mediator, slot);
            if (appear) { isNewAppear_ = true; }   // 今回出現したmysteryリスト
        }

        // 解除条件が外されていたらアプリ起動時に解除 + 表示
        if (isPaymentMystery() && bPlayable && envData_.IsAppear)
        {
            bUnLock_ = isCompleteTermsClearMysterys(mediator, slot);
            if (!envData_.IsUnLock && bUnLock_)
            {
                envData_.setUnLockFlg(bUnLock_);       // アプリ起動聞いた初回だけレアページアイコン解放
                isNewAppear_ = true;
            }

        }

        // 解禁済みかどうか
        if (!bPlayable)
        {   // 非表示状態へ
            // A hidden case still saves its appear flag as false; playing and solved are set only
            // in memory.
            setAppear(false, true);
            setPlaying(false, false);
            setSolution(false, false);
        }
        else
        {   // 表示状態へ
            // Saves the appear decision; in-progress and solved come from the save data without
            // writing back.
            setAppear(appear, true);
            setPlaying(envData_.IsPlaying, false);
            setSolution(envData_.IsClear, false);

            if (envData_.IsOncePlayed || envData_.IsClear || envData_.IsPlaying)
            {
                // プレイ済みならNEWアイコンを表示しない
                isNewIcon_ = false;
            }

            // 解決済みアイコンは、ランキング表示アニメが挟み込まれる可能性があるので遅延させる
            setShowSolutionObj(envData_.IsClear && !envData_.IsNewClear);
            showLockObj(!bUnLock_);
        }
        // NEW stays visible unless a playable case has been played, cleared or is in progress.
        newIcon_.SetActiveRecursively(isNewIcon_);

        playingObj_.SetActiveRecursively(isPlaying_);
        spriteText_[(int)eText.Title].gameObject.SetActiveRecursively(true);

        letgo();

        yield break;
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Searches every payment entry's playable IDs and returns true on the first match.
    /// </summary>
    private bool isPaymentMystery()
    {
        int paymentNum = Global.Instance.getPaymentInfoNum();
        for (int i = 0; i < paymentNum; i++)
        {
            int[] ids = Global.Instance.getPaymentInfo(i).PlayableMysteryIDs;
            foreach (int id in ids)
            {
                if (id == mysteryID_)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private void showLockObj(bool bShow)
    {
        lockObj_.SetActiveRecursively(bShow);
    }

    public bool isLock()
    {
        return !bUnLock_;
    }

    // 出現条件が整っているかどうか
    private bool isCompleteTermsClearMysterys(SaveDataMediator mediator, int slot)
    {
        // Stops at the first required case that has no save data or is not cleared; e.g. with
        // terms {0, 2} and case 2 uncleared the result is false.
        foreach (int id in TermsClearMysters)
        {
            SaveMysteryEnvData saveMysteryEnvData = mediator.getMysteryEnvData(id, slot);
            if (saveMysteryEnvData == null)
            {   // 該当ミステリーのセーブデータがない場合は解決ビットを加味したチェックにはならない
                return false;
            }
            if (!saveMysteryEnvData.IsClear)
            {   // 解決フラグ
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Runs every frame after setup to follow changes made elsewhere, such as setPlaying or a fresh
    /// clear; each icon is toggled only when its active state differs from the wanted one.
    /// </summary>
    void LateUpdate()
    {
        if (isFinishSetup() && envData_ != null)
        {
            // 進行中判定が変わったらアニメーションに通知
            if (playingObj_.gameObject.active != isPlaying_)
            {
                playingObj_.SetActiveRecursively(isPlaying_);
            }
            if (newIcon_.gameObject.active != isNewIcon_)
            {
                newIcon_.SetActiveRecursively(isNewIcon_);
            }

            // 解決アイコン表示
            bool isShow = envData_.IsClear && !envData_.IsNewClear;
            if (isShow != solutionObj_.gameObject.active)
            {
                setShowSolutionObj(isShow);
            }

            // ロック状態
            if (!bUnLock_ != lockObj_.active)
            {
                showLockObj(!bUnLock_);
            }
        }
    }

    private void setMessage(SpriteText sprite, int offset)
    {
        // The message ID is the base plus the case number; e.g. case ID 4 with base 2000 gives
        // 2005.
        int msgID = offset + mysteryID_ + 1;
        Material fontMat = null;
        TextAsset fontAsset = null;
        string msg = msgResource_.getMessage(msgID, ref fontAsset, ref fontMat);
        sprite.SetFont(fontAsset, fontMat);
        sprite.Text = msg;
    }

    // NEW出現して反映したかどうか
    public bool isNewAppear()
    {
        return isNewAppear_;
    }

    // MysteryIDを返す
    public int getMysteryID()
    {
        return mysteryID_;
    }

    // ミステリーが解決済みかどうか設定する
    public void setSolution(bool flg, bool isSave)
    {
        // With isSave set the flag is also written to this case's save data when it exists;
        // otherwise only the in-memory flag changes.
        isSolution_ = flg;
        if (isSave && envData_ != null)
        {
            envData_.setClearFlg(flg);
        }
    }

    // ミステリーが解決済みかどうかを判定する
    public bool isSolution()
    {
        return isSolution_;
    }

    // ミステリーが出現したかどうか設定する
    public void setAppear(bool flg, bool isSave)
    {
        isAppear_ = flg;
        if (isSave && envData_ != null)
        {
            envData_.setAppearFlg(flg);
        }
    }

    // ミステリーが出現したかどうか
    public bool isAppear()
    {
        return isAppear_;
    }

    // ミステリーが進行中かどうか設定する
    public void setPlaying(bool flg, bool isSave)
    {
        isPlaying_ = flg;
        if (isSave && envData_ != null)
        {
            envData_.setPlayingFlg(flg);
        }
    }

    // ミステリーが進行中かどうか
    public bool isPlaying()
    {
        return isPlaying_;
    }

    // 券に「解決」アイコンを表示/非表示する
    public void setShowSolutionObj(bool isShow)
    {
        solutionObj_.SetActiveRecursively(isShow);
    }

    // クリアアニメーション再生
    public IEnumerator playClearAnimation()
    {
        // Shows the solved icon before playing clear_in, then returns once that clip stops.
        solutionObj_.SetActiveRecursively(true);
        solutionObj_.animation.Play("clear_in");

        while (solutionObj_.animation.IsPlaying("clear_in"))
        {
            yield return null;
        }
    }

    public IEnumerator playRankAnimation(eAnime animeType, eRank rank)
    {
        // Noneの場合はアニメしない
        if (rank == eRank.None) { yield break; }

        // None returns early above because the icon index is the rank value minus one.
        GameObject target = rankIcons_[(int)rank - 1];

        target.SetActiveRecursively(true);
        if (animeType == eAnime.RankIn)
        {
            target.animation.Play("rank_in");
        }
        else
        {
            target.animation.Play("rank_out");
        }

        // 本来次のアニメが始まるまで最大0.8sほど時間的な空白があるので強制空白で武力ッと再生しているように見せる
        yield return new WaitForSeconds(1.0f);

        // Waits at least one second in all, then until every clip on the icon has stopped.
        while (target.animation.isPlaying)
        {
            yield return null;
        }

        // Only the out animation hides the icon afterwards; the in animation leaves it shown.
        if (animeType == eAnime.RankOut)
        {
            target.SetActiveRecursively(false);
        }
    }

    // 再生中のアニメがあるかどうか
    public bool isPlayingClearAnime()
    {
        return solutionObj_.animation.isPlaying;
    }

    private bool judgeShowRank()
    {
        bool bShowRank = false;

        // A rank is shown only for a case cleared before this visit that has a previous rank, with
        // IsShowRank set.
        if (envData_.IsClear && IsShowRank && !envData_.IsNewClear && envData_.PrevRank != eRank.None)
        {
            bShowRank = true;
        }
        return bShowRank;
    }

    public void showRank(eRank rank, bool bShow)
    {
        // Uses the same rank-minus-one index as playRankAnimation, without its None check.
        rankIcons_[(int)rank - 1].SetActiveRecursively(bShow);
    }
}

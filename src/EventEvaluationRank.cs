/*
 * Shows the clear rank for a correct-answer rate, which setCollectPercent must set before play.
 * play picks AA, A, B or C from three thresholds and updates the previous and current rank in the
 * current mystery save data. It activates the rank object, plays its animation to the end and
 * waits RankCommentAppearTime. It then plays the matching comment animation. Awake maps each rank
 * to its objects and hides them all.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventEvaluationRank : EventItemBase
{
    public GameObject RankAA_Obj;
    public GameObject RankA_Obj;
    public GameObject RankB_Obj;
    public GameObject RankC_Obj;
    public GameObject RankAA_CommentObj;
    public GameObject RankA_CommentObj;
    public GameObject RankB_CommentObj;
    public GameObject RankC_CommentObj;
    public SESetting RankSE;
    public SESetting RankCommentSE;

    /// <summary>
    /// Checked from AA downward with &gt;=, so a rate gets the first rank whose line it reaches.
    /// </summary>
    public float RankAALine = 1f;
    public float RankALine = 0.9f;
    public float RankBLine = 0.7f;

    /// <summary>
    /// ランクオブジェクトの演出終了から
    /// コメントオブジェクトが表示されるまでの時間開始
    /// </summary>
    public float RankCommentAppearTime = 0.5f;

    private Dictionary<eRank, GameObject> rankObjDic = new Dictionary<eRank, GameObject>();
    private Dictionary<eRank, GameObject> rankCommentObjDic = new Dictionary<eRank, GameObject>();
    private float collectPercent_;

    //==============================================

    // Use this for initialization
    void Awake()
    {
        rankObjDic[eRank.AA] = RankAA_Obj;
        rankObjDic[eRank.A] = RankA_Obj;
        rankObjDic[eRank.B] = RankB_Obj;
        rankObjDic[eRank.C] = RankC_Obj;
        rankCommentObjDic[eRank.AA] = RankAA_CommentObj;
        rankCommentObjDic[eRank.A] = RankA_CommentObj;
        rankCommentObjDic[eRank.B] = RankB_CommentObj;
        rankCommentObjDic[eRank.C] = RankC_CommentObj;

        hiddenAll();
    }
    //================================================================

    public void setCollectPercent(float percent)
    {
        collectPercent_ = percent;
    }

    /// <summary>
    /// ランクオブジェクトを全て非表示
    /// </summary>
    private void hiddenAll()
    {
        foreach (eRank rank in rankObjDic.Keys)
        {
            rankObjDic[rank].SetActiveRecursively(false);
        }

        foreach (eRank rank in rankCommentObjDic.Keys)
        {
            rankCommentObjDic[rank].SetActiveRecursively(false);
        }
    }

    public override IEnumerator play(GameObject obj)
    {
        // 正答率からランク判定
        eRank rank = eRank.C;
        // With the default lines, 0.95 fails 1 but reaches 0.9, giving A; 0.6 reaches none and
        // stays C.
        if (collectPercent_ >= RankAALine)
        {
            rank = eRank.AA;
        }
        else if (collectPercent_ >= RankALine)
        {
            rank = eRank.A;
        }
        else if (collectPercent_ >= RankBLine)
        {
            rank = eRank.B;
        }
        else
        {
            rank = eRank.C;
        }

        //前回のランク取得。

        SaveMysteryEnvData envData = SaveDataMediator.Instance.getCurrentMysteryEnvData();
        // 今回のほうが大きければ記録
        if (envData.PrevRank < rank)
        {
            // Relies on eRank ordering for the < test. When the new rank beats the stored previous
            // rank, the current rank is saved as previous before it is overwritten below.
            envData.setPrevRank(envData.Rank, false);
        }

        // 今回のランク記録
        envData.setRank(rank, false);

        //ランクオブジェクト再生
        RankSE.play();
        rankObjDic[rank].SetActiveRecursively(true);
        // The rank and comment objects need an Animation with clips named clear_rank and
        // clear_comment. The loops that follow poll each frame until the clip stops.
        rankObjDic[rank].animation.Play("clear_rank");
        while (rankObjDic[rank].animation.isPlaying)
        {
            yield return 0;
        }
        yield return new WaitForSeconds(RankCommentAppearTime);

        //コメントオブジェクト再生
        RankCommentSE.play();
        rankCommentObjDic[rank].SetActiveRecursively(true);
        rankCommentObjDic[rank].animation.Play("clear_comment");
        while (rankCommentObjDic[rank].animation.isPlaying)
        {
            yield return 0;
        }

    }

}

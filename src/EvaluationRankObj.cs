/*
 * Shows rank display objects on demand. Awake maps each RankType to its assigned object and hides
 * them all. A caller picks a rank with setForcus and later reveals it with showForcusObj. If
 * setForcus has not run, the default rank C is shown. hiddenAll deactivates every mapped object
 * and its children.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvaluationRankObj : MonoBehaviour
{
    public GameObject RankS_Obj;
    public GameObject RankA_Obj;
    public GameObject RankB_Obj;
    public GameObject RankC_Obj;

    /// <summary>
    /// Filled in Awake, so showForcusObj and hiddenAll depend on Awake having run. An unassigned
    /// inspector field leaves its entry null.
    /// </summary>
    private Dictionary<RankType, GameObject> rankObjDic = new Dictionary<RankType, GameObject>();

    private RankType forcusRank;

    /// <summary>
    /// Declared lowest first, so C is the default value of forcusRank.
    /// </summary>
    public enum RankType
    {
        C,
        B,
        A,
        S,
    }

    //==============================


    // Use this for initialization
    void Awake()
    {
        rankObjDic[RankType.S] = RankS_Obj;
        rankObjDic[RankType.A] = RankA_Obj;
        rankObjDic[RankType.B] = RankB_Obj;
        rankObjDic[RankType.C] = RankC_Obj;

        hiddenAll();
    }

    //=========================================

    /// <summary>
    /// フォーカスするオブジェクトを設定
    /// </summary>
    public void setForcus(RankType type)
    {
        forcusRank = type;
    }

    /// <summary>
    /// 対象のオブジェクトを表示
    /// </summary>
    public void showForcusObj()
    {
        rankObjDic[forcusRank].SetActiveRecursively(true);
    }

    /// <summary>
    /// 全て非表示
    /// </summary>
    public void hiddenAll()
    {
        foreach (RankType type in rankObjDic.Keys)
        {
            rankObjDic[type].SetActiveRecursively(false);
        }
    }
}

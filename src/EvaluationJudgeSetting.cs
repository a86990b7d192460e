/*
 * Picks the evaluation event for the current mystery from its save data and passes the result on
 * to the evaluation and rank objects. Start waits for SaveDataMediator and loads the mystery's
 * save-data scene additively when no current data exists. It then computes the collection ratio
 * and whether the owned card count equals MaxCardNum. Next it walks a fixed order of thresholds to
 * pick a code from Events[0] before the first clear or from Events[1] after it. Finally it hands
 * the data back through resetCurrentMsteryData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EventUtility;

/**
 * <summary>評価に使用するイベント郡</summary>
 */
[System.Serializable]
public class EvaluationEventCodes
{
  /// <summary>
  /// Each field holds the event code for one result band that Start can choose; NoMach_EventCode is
  /// the fallback when no band matches.
  /// </summary>
  public string CollectPercent100_SearchNum100_EventCode;
  public string CollectPercent95_EventCode;
  public string CollectPercentUnmeasurable_EventCode;
  public string CollectPercentUnder30_EventCode;
  public string SearchNum100_EventCode;
  public string CollectPercent80_EventCode;
  public string NoMach_EventCode;
}

/**
 * <summary>
 * <para>評価シーンで呼びこむ計算クラス</para>
 * <para>メインシーンの状態から評価シーン結果に当て込む値の割り出しを行う</para>
 * </summary>
 */
[AddComponentMenu("MR/Evaluation/JudgeSetting")]
public class EvaluationJudgeSetting : MonoBehaviour
{
  // 0:1度目 1:それ以外
  public EvaluationEventCodes[] Events = new EvaluationEventCodes[2];

  public int MinCardNum;                        ///<summary>最低入手数</summary>
  /// <summary>
  /// Compared for equality with the owned card count; only an exact match counts as a full search.
  /// </summary>
  public int MaxCardNum;                        ///<summary>最大入手数</summary>
  public MainStartCache EvaluationSettingObj;   ///<summary>評価制御クラス</summary>
  public MainStartCache RankEventObj;           ///<summary>評価設定クラス</summary>
  ///<summary>評価判定クラス</summary>
  private EvaluationJudgment judgment 
    = new EvaluationJudgment();
  ///<summary>評価設定クラス参照</summary>
  private EvaluationSetting evalutaionSet_;

  /**
   * <summary>初期化処理</summary>
   * <returns>なし</returns>
   */
  IEnumerator Start()
  {
    // Without the evaluation object there is nowhere to write the result, so the coroutine stops
    // before touching any save data.
    if(EvaluationSettingObj && EvaluationSettingObj.getCacheObj())
    {
      // 評価設定取得
      evalutaionSet_ = EvaluationSettingObj.getCacheObj().GetComponent<EvaluationSetting>();
    }
    else
    {
      yield break;
    }
    // セットアップ完了待ち
    while(SaveDataMediator.Instance == null)
    {
      yield return null;
    }
    // データが必要なのでとっておく
    SaveDataMediator saveData = SaveDataMediator.Instance;

    SaveMysteryData data = saveData.getCurrentMysteryData();

    // セーブデータが取れなかった時は謎設定シーンをロードして取得する
    while(data == null)
    {
      // When there is no current mystery data, the selected mystery's save-data scene is loaded
      // additively. The coroutine then waits for the data to appear and finish its setup, and for
      // a SaveMysteryDataSetter to report that it is set up.
      yield return Application.LoadLevelAdditiveAsync(Scene.getMainSceneName( saveData.getCurrentSelectMysteryID(), eMainScenes.SaveData));

      data = SaveDataMediator.Instance.getCurrentMysteryData();

      while(data == null)
      {
        yield return null;
        data = saveData.getCurrentMysteryData();
      }

      while(!data.isEndSetup())
      {
        yield return null;
      }
      SaveMysteryDataSetter setter =
        FindObjectOfType(typeof(SaveMysteryDataSetter)) as SaveMysteryDataSetter;
      while(!setter.isSetup())
      {
        yield return null;
      }
    }

    // 取得確率
    float collect_percent = 
      judgment.getCollectPercent(data.CollectNum, data.AnswerNum, true);
    
    // 容疑者個数
    bool bMaxSearch = (data.getOwningCard() == MaxCardNum);

    Debug.Log("FirstClearEvent = " + (!saveData.getCurrentMysteryEnvData().IsClear));
    // IsClear false means this is the first clear, which uses Events[0]; every later clear uses
    // Events[1].
    EvaluationEventCodes event_codes 
      = saveData.getCurrentMysteryEnvData().IsClear ? Events[1] : Events[0];
    // 代入しておいて下から判定
    string event_code = event_codes.NoMach_EventCode;

    // 上から当てはまる奴見つけに行くだけね
    if(collect_percent >= 1.0f && bMaxSearch)
    {
      // The checks run top to bottom and the first match wins: 1.0 without a full search falls to
      // the 95 percent code, -1 gets the unmeasurable code even with a full search, 0.5 with a
      // full search gets the search code, 0.85 without one gets the 80 percent code, and 0.5
      // without one keeps the no-match code.
      event_code = event_codes.CollectPercent100_SearchNum100_EventCode;
    }
    else if(collect_percent >= 0.95f)
    {
      event_code = event_codes.CollectPercent95_EventCode;
    }
    else if(collect_percent < 0.0f)
    {
      event_code = event_codes.CollectPercentUnmeasurable_EventCode;
    }
    else if(collect_percent < 0.3f)
    {
      event_code = event_codes.CollectPercentUnder30_EventCode;
    }
    else if(bMaxSearch)
    {
      event_code = event_codes.SearchNum100_EventCode;
    }
    else if(collect_percent >= 0.8f)
    {
      event_code = event_codes.CollectPercent80_EventCode;
    }

    // 最終結果評価に値を詰める
    evalutaionSet_.setupTypeParam(
        collect_percent,
        data.getOwningCard(),
        MaxCardNum,
        data.Pro2Collect,
        event_code);

    // ランク判定にも取得確率を渡す
    if(RankEventObj && RankEventObj.getCacheObj())
    {
      // The rank object receives the same ratio, including -1 when it cannot be measured.
      RankEventObj.getCacheObj().GetComponent<EventEvaluationRank>().setCollectPercent(collect_percent);
    }

    // セットアップ用に持ってきたデータを返しておく(クリア状態が書き変わったりしてるかもしれないので)
    saveData.resetCurrentMsteryData();
  }

#region Debug_Function

  // ゲームオブジェクト名からシーン番号を取り出してイベントコードを設定する
  [ContextMenu("Do Something")]
  private void createxNNEventCode()
  {
    // The three characters starting at index 5 of the object's name are parsed as the scene number
    // and written back with three digits, so 12 gives codes such as ev012_eva_s_01; the method
    // runs from the component's context menu in the inspector.
    int sceneNum = int.Parse(gameObject.name.Substring(5, 3));
    Debug.Log(sceneNum);
    Events[0].CollectPercent100_SearchNum100_EventCode = "ev" + sceneNum.ToString("D3") +"_eva_s_01";
    Events[0].CollectPercent95_EventCode = "ev" + sceneNum.ToString("D3") +"_eva_s_02";
    Events[0].CollectPercentUnmeasurable_EventCode = "ev" + sceneNum.ToString("D3") +"_eva_s_03";
    Events[0].CollectPercentUnder30_EventCode = "ev" + sceneNum.ToString("D3") +"_eva_s_04";
    Events[0].SearchNum100_EventCode = "ev" + sceneNum.ToString("D3") +"_eva_a_01";
    Events[0].CollectPercent80_EventCode = "ev" + sceneNum.ToString("D3") +"_eva_a_02";
    Events[0].NoMach_EventCode = "ev" + sceneNum.ToString("D3") +"_eva_a_03";

    // Events[1] continues the same suffix sequence where Events[0] stopped.
    Events[1].CollectPercent100_SearchNum100_EventCode = "ev" + sceneNum.ToString("D3") +"_eva_a_04";
    Events[1].CollectPercent95_EventCode = "ev" + sceneNum.ToString("D3") +"_eva_b_01";
    Events[1].CollectPercentUnmeasurable_EventCode = "ev" + sceneNum.ToString("D3") +"_eva_b_02";
    Events[1].CollectPercentUnder30_EventCode = "ev" + sceneNum.ToString("D3") +"_eva_b_03";
    Events[1].SearchNum100_EventCode = "ev" + sceneNum.ToString("D3") +"_eva_b_04";
    Events[1].CollectPercent80_EventCode = "ev" + sceneNum.ToString("D3") +"_eva_c_01";
    Events[1].NoMach_EventCode = "ev" + sceneNum.ToString("D3") +"_eva_c_02";
  }
  
#endregion
}

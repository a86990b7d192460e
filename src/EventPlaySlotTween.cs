/*
 * Event item that plays named iTweenEvent animations on save slots, either on the selected slot or
 * on all other slots. It collects the target slots and starts the sound sequence alongside. It
 * then plays every matching tween in each slot, and can wait until no slot has an iTween still
 * running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EventUtility;


/**
 * <summary>EZのTween用のイベントアイテム(スロットデータ用)</summary>
 */
public class EventPlaySlotTween : EventItemBase
{
  public SaveSlotSetting[] Slots;       ///<summary>セーブスロット設定クラス郡</summary>
  public bool IsSelect = true;          ///<summary>選択中スロットが対象</summary>
  ///<summary>呼び出すイベント名(EZスクリプト)</summary>
  public string[] EventNames;
  public bool WaitEvent = true;         ///<summary>指定したiTweenが終了するまで待機</summary>
  public SEData[] SEDatas;              ///<summary>使用するSE(null場合は使用無し)</summary>
  ///<summary>セーブデータ制御クラス</summary>
  private SaveDataMediator saveData_;
  ///<summary>イベント対象スロット</summary>
  private List<SaveSlotSetting> playObjList_ = 
    new List<SaveSlotSetting>();

  /**
   * <summary>初期化処理</summary>
   */
  void Start()
  {
    // 破棄されないシングルトン
    // 「＝null」で初期化してもインスタンスは変更されないので注意
    saveData_ = SaveDataMediator.Instance;
  }

  /**
   * <summary>
   * <para>イベントを実際に処理する</para>
   * </summary>
   * <param name="obj">イベント情報</param>
   * <returns>なし</returns>
   */
  public override IEnumerator play(GameObject obj)
  {
    playObjList_.Clear();

    // With IsSelect only the first slot matching the selected number is taken; without it every
    // slot with a different number is taken.
    foreach(SaveSlotSetting slot in Slots)
    {
      if(IsSelect)
      {
        if(slot.SlotNo == saveData_.getSelectSaveSlot())
        {
          playObjList_.Add(slot);
          break;
        }
      }
      else
      {
        if(slot.SlotNo != saveData_.getSelectSaveSlot())
        {
          playObjList_.Add(slot);
        }
      }
    }

    // The sounds run alongside the tweens and are not waited on, so the event can finish before
    // the last sound plays.
    StartCoroutine(playSE());

    foreach(SaveSlotSetting slot in playObjList_)
    {
      iTweenEvent[] itweens =
        slot.GetComponentsInChildren<iTweenEvent>(true);
      foreach(iTweenEvent itween in itweens)
      {
        string trgName = itween.tweenName;
        foreach(string eveName in EventNames)
        {
          // A tween is played once for each entry in EventNames that matches its name.
          if(trgName == eveName)
          {
            itween.Play();
            Debug.Log("Play iTweenEvent : " + eveName);
          }
        }
      }
    }

    if(WaitEvent)
    {
      foreach(SaveSlotSetting slot in playObjList_)
      {
        // The wait for a slot ends once none of its active children carries an iTween component.
        while(slot.GetComponentInChildren<iTween>() != null)
        {
          yield return null;
        }
      }
    }
  }

  // 効果音を鳴らす
  private IEnumerator playSE()
  {
    if(SEDatas != null)
    {
      foreach(SEData data in SEDatas)
      {
        // Delays are waited one after another, so PlayTime values of 0.2 and 0.5 play the second
        // sound 0.7 seconds after the start.
        yield return new WaitForSeconds(data.PlayTime);
        data.SE.play();
      }
    }
  }
}

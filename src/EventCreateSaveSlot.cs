/*
 * Event item that prepares the currently selected save slot. An unused slot is marked used, its
 * game data is reset, and the mysteries of every purchased payment item are flagged to appear.
 * Whether the slot was new or not, the save date is written and the play-time count is started.
 */
using UnityEngine;
using System.Collections;
using EventUtility;

/**
 * <summary>イベントアイテム:スロットデータ生成を行います</summary>
 */
public class EventCreateSaveSlot : EventItemBase
{

  ///<summary>
  ///<para>セーブデータ操作クラス</para>
  ///<para>シーン切り替え時にStart()にて取得し、以降は利用可能</para>
  ///</summary>
  private SaveDataMediator saveData_;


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
    if(!saveData_.getCurrentSlotData().isUse())
    {
      // The slot is marked used before its data is reset, and the appear flags are set only after
      // the reset coroutine has finished.
      saveData_.getCurrentSlotData().saveUseFlag(true);
      yield return EventPlayer.Instance.StartCoroutine(saveData_.getCurrentSlotData().getGameData().resetSaveData());
      
      // お試し版購入済みだったらフラグ立てるとこからやる
      SavePaymentData paymentData = saveData_.getPaymentData();
      int paymentNum = Global.Instance.getPaymentInfoNum();
      for(int i=0; i < paymentNum; ++i)
      {
        // Each payment index the player has bought unlocks every mystery ID listed for it; indices
        // that were not bought are skipped.
        if(paymentData.isBuy(i))
        {
          int[] mysteryIDs = Global.Instance.getPaymentInfo(i).PlayableMysteryIDs;
          foreach(int id in mysteryIDs)
          {
            saveData_.getCurrentSlotData().getMysteryEnvData(id).setAppearFlg(true);
          }
        }
      }
    }
    saveData_.getCurrentSlotData().getGameData().saveDate();
    saveData_.countStartPlayTime();

    yield break;
  }
}

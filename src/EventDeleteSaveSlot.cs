/*
 * Event item that deletes the selected save slot's data and refreshes that slot's display. It then
 * shows a system message while the window is moved to SystemWindowPosY, and puts the window back
 * afterwards.
 */
using UnityEngine;
using System.Collections;
using EventUtility;

/**
 * <summary>スロットデータを削除するイベントアイテム</summary>
 */
public class EventDeleteSaveSlot : EventItemBase
{
  public SaveSlotSetting[] Slots;    ///<summary>セーブスロット設定クラス郡</summary>
  ///<summary>システムウィンドウ制御クラス</summary>
  private SystemWindow sysWindow_;
  ///<summary>セーブデータ制御クラス</summary>
  private SaveDataMediator saveData_;
  public float SystemWindowPosY = 300; ///<summary>システムウィンドウのY座標</summary>

  /**
   * <summary>初期化処理</summary>
   * <returns>なし</returns>
   */
  void Start()
  {
    // 破棄されないシングルトン
    // 「＝null」で初期化してもインスタンスは変更されないので注意
    saveData_ = SaveDataMediator.Instance;
    sysWindow_ = SystemWindow.Instance;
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
    // Deletion comes before setup, so the slot's display is rebuilt from the data as it stands
    // after the delete.
    saveData_.getCurrentSlotData().deleteSaveData();

    foreach(SaveSlotSetting slot in Slots)
    {
      if(slot.SlotNo == saveData_.getSelectSaveSlot()) {
        // Only the first slot whose number equals the selected slot is refreshed.
        slot.setup();
        break;
      }
    }

    // システムウィンドウの位置を戻す必要があるのでとっておく(他シーンに影響しないように一応ね)
    Vector3 prevPos = sysWindow_.transform.position;                                // 保持
    sysWindow_.transform.position = new Vector3(prevPos.x, SystemWindowPosY, prevPos.z); // 変更
    yield return EventPlayer.Instance.StartCoroutine(sysWindow_.draw(7203)); // 描画
    // The position is restored only after the draw coroutine finishes, so the message appears at
    // the moved height and the window is back where it was for whatever runs next.
    sysWindow_.transform.position = prevPos;                                        // 戻す
  }
}

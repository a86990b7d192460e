using UnityEngine;
using EventUtility;

/**
 * <summary>シーン【スロット選択】サブメニュー(あのフワっとした箱)への表示設定</summary>
 */
public class SlotSelectMenuSetting : MonoBehaviour
{
  ///<summary>サブメニューにある削除ボタン</summary>
  private UIButton deleteBtn_;
  ///<summary>サブメニューにあるメッセージボックス</summary>
  private SpriteText text_;
  ///<summary>セーブデータ制御クラス</summary>
  private SaveDataMediator saveData_;
  ///<summary>メッセージリソース制御クラス</summary>
  private MessageResource msgRes_;
  ///<summary>初期化完了フラグ</summary>
  private bool isSetuped_ = false;

  /// <summary>
  /// Dependencies may not exist yet in Awake, so setup is retried from LateUpdate and OnEnable
  /// until isSetup succeeds.
  /// </summary>
  void Awake()
  {
    setup();
  }

  void LateUpdate()
  {
    if(isSetuped_)
    {
      // 削除可能か状態を設定しているが、同時にMAX側の値が変わるときがあるので、
      // 連続して値を取得して設定している(見た目でわかるならここで設定してないかも)
      bool isUse = saveData_.getCurrentSlotData().isUse();
      // The state is checked every frame because the current slot can become unused while the menu
      // is open; the button is disabled for an unused slot and enabled again for a used one.
      if(!isUse)
      {
        deleteBtn_.SetControlState(UIButton.CONTROL_STATE.DISABLED);
      }
      else if(deleteBtn_.controlState == UIButton.CONTROL_STATE.DISABLED)
      {
        deleteBtn_.SetControlState(UIButton.CONTROL_STATE.NORMAL);
      }
    }
    else
    {
      setup();
    }
  }

  void OnEnable()
  {
    if(!isSetuped_)
    {
      setup();
    }
    else
    {
      TextAsset use_font = null;
      Material use_mat = null;
      bool isUse = saveData_.getCurrentSlotData().isUse();
      // The message follows the slot state: 7205 for a used slot, 7206 for an empty one.
      string message = msgRes_.getMessage( isUse ? 7205 : 7206, ref use_font, ref use_mat);
      text_.SetFont(use_font, use_mat);
      text_.Text = message;
    }
  }

  /**
   * <summary>初期化設定</summary>
   * <returns>なし</returns>
   */
  private void setup()
  {
    saveData_ = SaveDataMediator.Instance;
    msgRes_ = MessageResource.Instance;
    // The child names "select_menu_04" and "text" are required; FindChild returns null for a
    // missing one and GetComponent then throws.
    deleteBtn_ = transform.FindChild("select_menu_04").GetComponent<UIButton>();
    text_ = transform.FindChild("text").GetComponent<SpriteText>();
    isSetuped_ = isSetup();
  }
  
  /**
   * <summary>初期化がされているか</summary>
   * <returns>判定結果</returns>
   */
  private bool isSetup()
  {
    if( saveData_    != null &&
        msgRes_      != null &&
        deleteBtn_   != null &&
        text_        != null)
    {
      return true;
    }
    return false;
  }
}

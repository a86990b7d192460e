/*
 * Event item for the credit scene's page buttons. Playing it only plays a touch sound while icons
 * are blocked, and Start disables a Prev button because the credits begin on the first page.
 */
using UnityEngine;
using System.Collections;
using EventUtility;

///<summary>
///ページ送りを行うイベントアイテム(クレジットシーン用)
///</summary>
public class EventChangePage : EventItemBase
{
  public eBtnType ButtonType;  ///<summary>使用するボタンのタイプ(進む・戻る)</summary>
  public CreditSetting Credit; ///<summary>ページ送り制御を行うCreditSettingの取得</summary>
  public EventChangePage LinkButton; ///<summary>紐付けボタンのイベントチップ参照(戻ると進むの切り替え用)</summary>
  private UIButton button_;
  private SESetting touchSE_ = new SESetting(true, eSE.SE_003_Dicede);

  void Awake()
  {
    button_ = GetComponent<UIButton>();
  }

  void Start()
  {
    // 戻るボタンだったら開始時は戻れないので、ボタンを押せないようにしておく
    if(ButtonType == eBtnType.Prev)
    {
      // A Prev button starts disabled; setControlState is public so that it can be enabled again.
      setControlState(false);
    }
  }

  // イベントを実際に処理する
  public override IEnumerator play(GameObject obj)
  {
    BlockAllIcon.Instance.block(true);

    touchSE_.play();

    BlockAllIcon.Instance.block(false);
    yield break;
  }

  /**
   * <summary>ボタンの活性・非活性を設定します。</summary>
   * <param name="active">true活性/false非活性</param>
   * <returns>なし</returns>
   */
  public void setControlState(bool active)
  {
    if(active)
    {
      // NORMAL lets the button be pressed, and DISABLED stops it from being pressed.
      button_.SetControlState(UIButton.CONTROL_STATE.NORMAL);
    }
    else
    {
      button_.SetControlState(UIButton.CONTROL_STATE.DISABLED);
    }
  }

  public enum eBtnType
  {
    Next,
    Prev,
  }
}

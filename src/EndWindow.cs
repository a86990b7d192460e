/*
 * Keeps a single quit-confirmation window alive across scene loads and toggles it with the Escape
 * key. Awake makes the first instance the singleton and destroys later copies. Start waits for
 * MessageResource, its common messages and EventPlayer, then wires the yes and no buttons, the
 * belt sheet and the prompt text found under the window child, and hides the window. While the
 * window is shown the game is paused through Time.timeScale. Other code can swap the button
 * delegates, queue events on either button's stack, or replace the message.
 */
using UnityEngine;
using System.Collections;
using EventUtility;

/**
 * <summary>終了確認画面制御クラス</summary>
 * <para>なんと破棄されません(シーンを跨いで存在)</para>
 */
public class EndWindow : MonoBehaviour
{
  ///<summary>ボタンの種類</summary>
  public enum eBtnType{ Yes, No, Max, };

  /// <summary>
  /// Set by the first EndWindow to wake; every later copy destroys its own GameObject, so Instance
  /// keeps pointing at the first one.
  /// </summary>
  private static EndWindow instance_; //!<自クラスのインスタンス。シングルトン用に使用する。

///<summary>ボタンにユーザーが指定したイベントが移ったときの移動後の表示位置</summary>
public Vector3 BlockPos = new Vector3(0, 0f, -192f);
  ///<summary>表示用窓ごと(全体)</summary>
  private GameObject windowObj = null;
  ///<summary>メッセージリソース制御クラス(File)</summary>
  private MessageResource msgResource_;
  ///<summary>スプライトテキスト制御クラス</summary>
  private SpriteText spriteText_;
  ///<summary>表示用シートオブジェ</summary>
  private GameObject sheetObj_;
  ///<summary>初期化済み設定(bool)</summary>
  private bool isStarted_ = false;
  ///<summary>はいボタン制御クラス</summary>
  private UIButton yesBtn_;
  ///<summary>いいえボタン制御クラス</summary>
  private UIButton noBtn_;
  //!<移動前のブロックの位置。
  private Vector3 prevBlockPos_ = new Vector3(0f, 0f, 0f);
  //!<クリックイベントスタック
  private EventAutoPlayStack[] stackEvents_ = new EventAutoPlayStack[(int)eBtnType.Max];

  /**
   * <summary>インスタンスを返す</summary>
   * <returns>インスタンス</returns>
   */
  public static EndWindow Instance
  {
    get
    {
      return instance_;
    }
  }

  /**
   * <summary>立ち上がり処理</summary>
   * <returns>なし</returns>
   */
  void Awake()
  {
    isStarted_ = false;
    if (instance_ == null)
    {
      instance_ = this;
      spriteText_ = gameObject.transform.FindChild("window/text").GetComponent<SpriteText>();
      // This component survives new scene loads, which is why any copy placed in a later scene has
      // to remove itself.
      DontDestroyOnLoad(this);
    }
    else
    {
      Destroy(gameObject);
    }
  }

  /**
   * <summary>初期化処理</summary>
   * <returns>なし</returns>
   */
  IEnumerator Start()
  {
    msgResource_ = MessageResource.Instance;
    // MessageResource is polled each frame until it exists, then its common messages until they
    // are loaded, then EventPlayer until it exists; the buttons and text are set up only after all
    // three are ready.
    while (msgResource_ == null)
    {
      msgResource_ = MessageResource.Instance;
      yield return null;
    }
    while(msgResource_.commonMessageResource == null)
    {
      yield return null;
    }
    while(EventPlayer.Instance == null)
    {
      yield return null;
    }

    windowObj = gameObject.transform.FindChild("window").gameObject;

    // オブジェクト参照作成
    for (int i = 0; i < windowObj.transform.childCount; ++i)
    {
      Transform trans = windowObj.transform.GetChild(i);
      switch (trans.name)
      {
        case "yes":
          yesBtn_ = trans.GetComponent<UIButton>();
          // Both buttons start out handled by endWindowButtons; resetDelegate later hands them to
          // EventPlayer's touch handler instead.
          yesBtn_.SetValueChangedDelegate(endWindowButtons);
          stackEvents_[(int)eBtnType.Yes] = trans.GetComponent<EventAutoPlayStack>();
          break;
        case "no":
          noBtn_ = trans.GetComponent<UIButton>();
          noBtn_.SetValueChangedDelegate(endWindowButtons);
          stackEvents_[(int)eBtnType.No] = trans.GetComponent<EventAutoPlayStack>();
          break;
        case "belt":
          sheetObj_ = trans.gameObject;
          break;
        case "text":
          TextAsset use_font = null;
          Material use_mat = null;
          SpriteText spriteText = trans.GetComponent<SpriteText>();
          // The prompt comes from message 40, together with the font and material the resource
          // returns for that message.
          string message = msgResource_.getMessage( 40, ref use_font, ref use_mat);
          spriteText.text = message;
          spriteText.SetFont(use_font, use_mat);
          break;
      }
    }

    isStarted_ = true;
    // Hiding the window at the end of setup also sets Time.timeScale back to 1.
    setActive(false);
  }

  /**
   * <summary>毎フレーム更新処理</summary>
   * <returns>なし</returns>
   */
  void Update()
  {
    // windowObj is assigned only in Start, so nothing happens here until setup has finished.
    if(windowObj == null) {return;}
    // ブロックがあったら開かない
    if(BlockAllIcon.Instance.gameObject.active && BlockAllIcon.Instance.gameObject.transform.localPosition.z < -275f)
    {
      // ブロックあったら閉じるだけにする
      if(windowObj.active)
      {
        // While the blocker object is active and its local z is below -275, Escape is ignored and
        // an open window is closed.
        setActive(false);
      }
    }
    else
    {
      // escキー押したらウィンドウを閉じるかどうか確認する
      if (Input.GetKeyDown(KeyCode.Escape))
      {
        // Escape opens the window when it is hidden and closes it when it is shown.
        setActive(!windowObj.active);
      }
    }
  }

  /**
   * <summary>終了ウィンドウが初期化済みか</summary>
   * <returns>true:設定済み/false:未設定</returns>
   */
  public bool isStarted()
  {
    return isStarted_;
  }

  /**
   * <summary>表示用シートの表示/非表示の設定</summary>
   * <param name="isActive">表示状態</param>
   * <returns>なし</returns>
   */
  public void setSheetActive(bool isActive)
  {
    sheetObj_.SetActiveRecursively(isActive);
  }

  /**
   * <summary>終了確認画面の表示/非表示を設定</summary>
   * <param name="flg">表示状態</param>
   * <returns>なし</returns>
   */
  public void setActive(bool flg)
  {
    if(windowObj == null) {
      Debug.Log("End Window Object was null pointer.");
      return; 
    }
    // Requesting the state the window already has only logs a warning; the window is still set and
    // the time scale is still rewritten.
    if(windowObj.active == flg)
    {
      Debug.LogWarning("Already setActive Flg is " + flg);
    }
    windowObj.SetActiveRecursively(flg);
    if(flg)
    {
      // A time scale of 0 halts scaled-time updates such as WaitForSeconds while the window is
      // open; hiding always restores 1, not any scale that was in effect before opening.
      Time.timeScale = 0;
    }
    else
    {
      Time.timeScale = 1;
    }
  }

  /**
    終了確認画面の表示状態を返します。
    引数：なし
    戻り値：true表示中/false非表示
  */
  public bool isEndWindowOpen()
  {
    // This reads windowObj directly, so Start must have run first.
    return windowObj.active;
  }

  public void clearEvent()
  {
    for(int i=0; i < (int)eBtnType.Max; ++i)
    {
      // Clears the EventAutoPlayStack components that Start took from the yes and no children.
      stackEvents_[i].clear();
    }
  }

  public void setEvent(GameObject[] yesEvents, GameObject[] noEvents)
  {
    // Both stacks are cleared first, so events queued earlier on either button are replaced.
    clearEvent();
    stackEvents_[(int)eBtnType.Yes].pushEvents(yesEvents);
    stackEvents_[(int)eBtnType.No].pushEvents(noEvents);
  }

  public void setEvent(eBtnType type, GameObject[] events)
  {
    // Only the given button's stack is replaced; the other button keeps its events.
    stackEvents_[(int)type].clear();
    stackEvents_[(int)type].pushEvents(events);
  }

  /**
   * <summary>変更前dブロック位置特定</summary>
   * @param[in] pos ブロック位置
   * @return なし
   */
  public void setPrevBlockPos(Vector3 pos)
  {
    // The position is only stored here so that callers can read it back through getPrevBlockPos.
    prevBlockPos_ = pos;
  }

  /**
   * <summary>変更前のブロック位置特定</summary>
   * @param なし
   * @return 変更前のブロック位置
   */
  public Vector3 getPrevBlockPos()
  {
    return prevBlockPos_;
  }

  /**
   * <summary>メッセージIDをもとにメッセージを設定する</summary>
   * <param name="msgID">メッセージID</param>
   * <returns>なし</returns>
   */
  public void setMessage(int msgID)
  {
    TextAsset use_font = null;
    Material use_mat = null;
    // Works like the prompt setup in Start but takes any message ID, and draws into the text
    // component found in Awake.
    string message = msgResource_.getMessage(msgID, ref use_font, ref use_mat);
    spriteText_.SetFont(use_font, use_mat);
    spriteText_.Text = message;
  }

  /**
   * <summary>テキストを直接設定する(システムファイル以外でも使用可能)</summary>
   * <param name="msg">メッセージ</param>
   * <param name="font">使用フォント</param>
   * <param name="mat">使用マテリアル</param>
   * <returns>なし</returns>
   */
  public void setMessage(string msg, TextAsset font, Material mat)
  {
    spriteText_.SetFont(font, mat);
    spriteText_.Text = msg;
  }

  /**
   * <summary>イベントスタックが起動してるかどうか</summary>
   * <returns>true:起動中/false:停止中</returns>
   */
  public bool isPlayingStackEvent()
  {
    // Returns true as soon as either button's stack reports a playing event.
    if(stackEvents_[(int)eBtnType.Yes].isPlayingEvent())
    {
      return true;
    }
    if(stackEvents_[(int)eBtnType.No].isPlayingEvent()) 
    {
      return true;
    }
    return false;
  }

  public void setDelegate(EZValueChangedDelegate yes, EZValueChangedDelegate no)
  {
    // Replaces whatever handler each button had, including endWindowButtons from Start.
    yesBtn_.SetValueChangedDelegate(yes);
    noBtn_.SetValueChangedDelegate(no);
  }

  public void resetDelegate()
  {
    // Hands both buttons to EventPlayer's touch handler, not back to endWindowButtons.
    yesBtn_.SetValueChangedDelegate(EventPlayer.Instance.callTouchEvent);
    noBtn_.SetValueChangedDelegate(EventPlayer.Instance.callTouchEvent);
  }

  /**
   * <summary>【はい】【いいえ】ボタンのイベント</summary>
   * <returns>なし</returns>
   */
  public void endWindowButtons(IUIObject obj)
  {
    // The button is identified by its GameObject name, so the children must stay named yes and no.
    switch(obj.name)
    {
      case "yes" : Application.Quit(); break;
      case "no"  : 
        CommonSndPlayer.Instance.playSEDefault(eSE.SE_004_Return, eSEAudio.OneShot1);
        // Closing through setActive also resets Time.timeScale to 1.
        setActive(false); 
        break;
      default : break;
    }
  }
}

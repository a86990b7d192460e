/*
 * Shows one save slot's summary on the slot select screen and selects that slot when played. Awake
 * collects the child text fields by name and the completion icons by their numbered names. Start
 * waits for SaveDataMediator setup and for Global, and then setup fills the display from the save
 * data; OnEnable repeats this whenever the object is shown again after setup. An unused slot shows
 * only the new-game text. A used slot shows its save date and time, its play time, the number of
 * cleared mysteries and which completion icons have been earned.
 */
using UnityEngine;
using System.Collections;
using EventUtility;
using System.Collections.Generic;

/**
 * <summary>
 * <para>イベントアイテム：スロットデータ設定用</para>
 * <para>このスロット選択や、メニュー用の設定を行う</para>
 * </summary>
 */
public class SaveSlotSetting : EventItemBase
{
  /// <summary>
  /// <para>テキストタイプ。配列Index用</para>
  /// <para>Max はMax数</para>
  /// </summary>
  private enum eTextType
  {
    /// <summary>
    /// The values index texts_, so Max has to stay last to size the array.
    /// </summary>
    Date,
    Time,
    PlayTimeWord,
    PlayTime,
    ClearNumWord,
    ClearNum,
    NewGame,
    Max
  }

  private const int FileNoMsgID = 7001;           // メニューIDの先頭
  private const int NewGameMsgID = 7202;          // はじめから遊ぶ
  private const int PlayTimeMsgID = 7209;            // ゲームプレイ時間
  private const int ClearNumMsgID = 7210;            // 事件クリア数/事件数

  ///<summary>スロット番号(ID)</summary>
  public int SlotNo;
  ///<summary>データボタン</summary>
  public UIButton DataIcon;

  ///<summary>コンプリートアイコンボタン郡</summary>
  private Dictionary<int, UIButton> CompleteIcons = 
    new Dictionary<int, UIButton>();
  ///<summary>セーブスロットを選択したときのSE</summary>
  public SESetting SelectSE = new SESetting(true, eSE.SE_003_Dicede);
  ///<summary>スロットを選択した後に再生するイベント</summary>
  public EventItemBase SelectEvent;

  ///<summary>各テキスト欄</summary>
  private SpriteText[] texts_ = new SpriteText[(int)eTextType.Max];
  ///<summary>メッセージリソース</summary>
  private MessageResource msgRes_;
  ///<summary>セーブデータ制御クラス</summary>
  private SaveDataMediator saveData_;
  ///<summary>グローバルデータオブジェ</summary>
  private Global glo_;
  ///<summary>初期化完了フラグ</summary>
  private bool isSetuped_ = false;

  /**
   * <summary>立ち上がり処理</summary>
   * <returns>なし</returns>
   */
  void Awake()
  {
    isSetuped_ = false;
    for(int i=0; i < transform.childCount; ++i)
    {
      SpriteText text = transform.GetChild(i).GetComponent<SpriteText>();
      // Children with a SpriteText are matched by exact name; a text whose name is not listed is
      // left out, and its entry in texts_ stays null.
      if(text)
      {
        switch(text.name)
        {
          case "date":       texts_[(int)eTextType.Date]        = text; break;
          case "time":       texts_[(int)eTextType.Time]        = text; break;
          case "play_text":  texts_[(int)eTextType.PlayTimeWord] = text; break;
          case "play_time":  texts_[(int)eTextType.PlayTime]    = text; break;
          case "clear_text": texts_[(int)eTextType.ClearNumWord]   = text; break;
          case "clear_count":  texts_[(int)eTextType.ClearNum]      = text; break;
          case "newgame_text": texts_[(int)eTextType.NewGame]     = text; break;
        }
      }
      else
      {
        UIButton btn = transform.GetChild(i).GetComponent<UIButton>();
        // Any other child counts as a completion icon when its UIButton name contains
        // complete_icon; the two characters after that prefix are parsed as the icon number, so
        // complete_icon03 is stored under 3.
        if(btn && btn.name.Contains("complete_icon"))
        {
          int prefixLen = "complete_icon".Length;
          int number = int.Parse(btn.name.Substring(prefixLen, 2));
          CompleteIcons[number] = btn;
        }
      }
    }
  }

  /**
   * <summary>初期化処理</summary>
   * <returns>なし</returns>
   */
  IEnumerator Start()
  {
    msgRes_ = MessageResource.Instance;
    // 破棄されないシングルトン
    // 「＝null」で初期化してもインスタンスは変更されないので注意
    saveData_ = SaveDataMediator.Instance;
    // setup reads both the save data and Global, so Start waits for both before filling the
    // display and setting isSetuped_.
    while(!saveData_.isEndSetup()){
      yield return null;
    }
    glo_ = Global.Instance;
    while(glo_==null)
    {
      yield return null;
      glo_ = Global.Instance;
    }
    setup();
    isSetuped_ = true;
  }

  /**
   * <summary>表示更新時に使用する</summary>
   * <returns>なし</returns>
   */
  void OnEnable()
  {
    // Before Start has completed there is nothing to read yet, so the first fill is left to Start.
    if(!isSetuped_) { return; }
    setup();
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
    // Icons stay blocked until SelectEvent has finished, and the selected slot number is stored
    // before that event runs.
    BlockAllIcon.Instance.block(true);
    SelectSE.play();
    saveData_.setSelectSaveSlot(SlotNo);
    yield return EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.callPlayEvent(gameObject, SelectEvent));
    BlockAllIcon.Instance.block(false);
  }
  
  /**
   * <summary>
   * <para>セーブデータから読み出して表示を設定する</para>
   * </summary>
   * <returns>なし</returns>
   */
  public void setup()
  {
    // An unused slot hides every info field, shows the new-game message, hides all completion
    // icons and disables DataIcon.
    if(!saveData_.isUseSlot(SlotNo))
    {
      setActive(eTextType.Date, false);
      setActive(eTextType.Time, false);
      setActive(eTextType.PlayTimeWord, false);
      setActive(eTextType.PlayTime, false);
      setActive(eTextType.ClearNum, false);
      setActive(eTextType.ClearNumWord, false);

      setActive(eTextType.NewGame, true);
      setMessage(eTextType.NewGame, NewGameMsgID);
      foreach(int id in CompleteIcons.Keys)
      {
        UIButton icon = CompleteIcons[id];
        icon.gameObject.SetActiveRecursively(false);
      }

      DataIcon.SetControlState(UIButton.CONTROL_STATE.DISABLED);
    }
    else
    {
      setActive(eTextType.NewGame, false);

      TextAsset use_font = null;
      Material use_mat = null;

        // The date and time strings replace only the text and keep the font already on each field;
        // hour and minute are joined by message 7207, and none of these numbers are padded.
        SaveDateData date= saveData_.getGameData(SlotNo).getDateData();
        setMessage(eTextType.Date ,  "[#000000]" + date.getYear() +"/"
                                  + date.getMonth() +"/"
                                  + date.getDay()  );
  
      string hourSeparator = msgRes_.getMessage(7207, ref use_font, ref use_mat);
      setMessage(eTextType.Time, "[#000000]" + date.getHour() +hourSeparator+ date.getMinute());

      DataIcon.SetControlState(UIButton.CONTROL_STATE.ACTIVE);

      string playTimeMsg = msgRes_.getMessage(PlayTimeMsgID, ref use_font, ref use_mat);
      setMessage(eTextType.PlayTimeWord, playTimeMsg);

      SavePlayTime playTime = saveData_.getGameData(SlotNo).getPlayTime();
      int hour = playTime.getHour();
      int min  = playTime.getMinute(); 
      // Play time is capped for display: 1200 hours 30 minutes shows as 999 and 59, while 5 hours
      // 7 minutes becomes 005 and 07 through the D3 and D2 formats.
      if(hour >= 1000)
      { 
        hour = 999;
        min  = 59; 
      } 
      setMessage(eTextType.PlayTime, "[#000000]" + hour.ToString("D3") + hourSeparator + min.ToString("D2"));

      #region クリア状態取得

      // Holds only cleared mysteries; a key that is missing counts as not cleared.
      Dictionary<int,bool>  cleared = new Dictionary<int,bool>();
      // clear_cnt counts exactly the keys that cleared receives.
      int clear_cnt = 0;
      List<int> mysteriesKeys = new List<int>();

      // The key list is filled for this slot number, and each key's environment data decides
      // whether that mystery counts as cleared.
      saveData_.getMysteryEnvDataKeys(ref mysteriesKeys, SlotNo);
      foreach(int key in mysteriesKeys)
      {
        if(saveData_.getMysteryEnvData(key, SlotNo).IsClear)
        {
          cleared[key] = true;
          clear_cnt++;
        }

      }

      #endregion

      #region　クリア数設定
      // クリア回数取得
      // 万が一現環境でクリアできない目が出たら注意ね
      string clearNumMsg = msgRes_.getMessage( ClearNumMsgID, ref use_font, ref use_mat);
      setMessage(eTextType.ClearNumWord, clearNumMsg);
      // The count is written with at least two digits: 3 shows as 03, and 120 as 120.
      setMessage(eTextType.ClearNum, "[#000000]" + clear_cnt.ToString("D2"));
      #endregion
      
      #region　コンプリートアイコン状況
      foreach(int iconNo in CompleteIcons.Keys)
      {
        // isCleared starts true, so an icon whose info lists no mystery IDs counts as earned.
        bool isCleared = true;

        CompleteInfo info = glo_.getCompleteInfo(iconNo);
        // An icon number with no complete info is skipped with a warning and keeps whatever
        // visibility and state it already had.
        if(info == null)
        {
          Debug.LogWarning("Invalid Value Number !! [" + CompleteIcons[iconNo].name + "]");
          continue;
        }

        foreach(int mystery in info.MysteryIDs)
        {
          // Any listed mystery missing from cleared ends the check with the icon not earned.
          if(cleared.ContainsKey(mystery))
          {
            if(!cleared[mystery])
            {
              isCleared = false;
              break;
            }
          }
          else
          {
            isCleared = false;
            break;
          }
        }

        // この時までにコンプリートアイコン郡自体は見えるようにしない方が良いな、最初のセーブデータ読み出し時に登らなくなる
        CompleteIcons[iconNo].gameObject.SetActiveRecursively(true);
        // Every icon that has info is shown; an earned icon is set ACTIVE and the others DISABLED.
        if(isCleared)
        {
          CompleteIcons[iconNo].SetControlState(UIButton.CONTROL_STATE.ACTIVE);
        }
        else
        {
          CompleteIcons[iconNo].SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
      }

      #endregion
    }
  }

  /**
   * <summary>
   * <para>テキスト欄の表示切り替えを行う</para>
   * </summary>
   * <param name="textType">テキスト欄</param>
   * <param name="isActive">表示切り替え</param>
   * <returns>なし</returns>
   */
  private void setActive(eTextType textType, bool isActive)
  {
    // This indexes texts_ directly, so every field used must have been found in Awake.
    texts_[(int)textType].gameObject.SetActiveRecursively(isActive);
  }

  /**
   * <summary>
   * <para>メッセージ設定(システムファイル)</para>
   * <para>文字列に変換して渡す</para>
   * </summary>
   * <param name="textType">テキスト欄</param>
   * <param name="messageID">指定メッセージID</param>
   * <returns>なし</returns>
   */
  private void setMessage(eTextType textType, int messageID)
  {
    TextAsset use_font = null;
    Material use_mat = null;
    // The message resource supplies the font and material along with the text, and both are
    // applied before the text is set.
    string message = msgRes_.getMessage(messageID, ref use_font, ref use_mat);
    texts_[(int)textType].SetFont(use_font, use_mat);
    texts_[(int)textType].Text = message;
  }

  /**
   * <summary>
   * <para>メッセージ設定(ゲームファイル)</para>
   * <para>フォントの設定は行わない(使用前に設定済みである必要あり)</para>
   * </summary>
   * <param name="textType">テキスト欄</param>
   * <param name="message">ゲームメッセージ</param>
   * <returns>なし</returns>
   */
  private void setMessage(eTextType textType, string message)
  {
    // Only the text changes; the field's font must already be set.
    texts_[(int)textType].Text = message;
  }
}

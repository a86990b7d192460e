/*
 * Runs the credits as a timed slideshow. Awake indexes the child pages of Pages by the number
 * after "page" in their names and hides every page but page 1. Start waits for the scene's fade-in
 * and for the BGM length to be reported, splits that length into a per-page interval, and then
 * runs the update coroutine. That coroutine waits one interval at a time and calls nextPage to
 * cross-fade to the following page. When the last page has had its full interval and no other
 * event has taken over, Start plays the ChangeScene event to leave the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EventUtility;

///<summary>
///クレジットシーン用設定処理
///</summary>
public class CreditSetting : MonoBehaviour
{
  public GameObject Pages;                  ///<summary>ページズオブジェクト</summary>
  public EventChangeScene ChangeScene;      ///<summary>シーン遷移用イベントアイテム</summary>
  private CreditScene credit_;              ///<summary>クレジットシーン制御クラス</summary>
  private int pageMax_;                     ///<summary>ページ数</summary>
  /// <summary>
  /// Pages are numbered from 1, so this starts on the page Awake leaves visible, and nextPage
  /// raises it by one per transition.
  /// </summary>
  private int nowPage_ = 1;                 ///<summary>現在ページ数</summary>
  private UIButton  btn_;                   ///<summary>シーン遷移用ボタン</summary>
  private float changeTime_;                ///<summary>ページ変更時間</summary>
  private bool isFinish_ = false;           ///<summary>ページ送りの終了フラグ</summary>
  private Dictionary<int, GameObject> pageDic_ = new Dictionary<int, GameObject>();///<summary>各ページオブジェクト格納Dic</summary>

  ///<summary>
  ///<para>起動時に呼び出される関数。</para>
  ///<para>クレジットに使用するオブジェクトを取得格納</para>
  ///</summary>
  void Awake()
  {
    pageMax_ = Pages.transform.GetChildCount();
    for(int i = 0; i < pageMax_; ++i)
    {
      GameObject obj = Pages.transform.GetChild(i).gameObject;
      // The page number is the rest of the child's name after "page", so a child named page3 is
      // stored under key 3; pages are keyed by name, not by their order under Pages.
      int pageNum = int.Parse(obj.name.Substring("page".Length));
      pageDic_[pageNum] = obj;
      if(pageNum != 1)
      {
        obj.SetActiveRecursively(false);
      }
    }
    btn_ = ChangeScene.GetComponent<UIButton>();
  }

  ///<summary>
  ///<para>初期化時に呼び出される関数。</para>
  ///<para>ページ送りを開始する</para>
  ///</summary>
  IEnumerator Start()
  {
    credit_ = GetComponent<CreditScene>();

    // Fadeインのためにそれを待つ
    while(!credit_.isFinishStart())
    {
      yield return null;
    }

    // Fadeが終了してから時間をとったほうが、FadeIn中にページ送りが進むよりは自然
    while(CommonSndPlayer.Instance.getPlayingBGMTime() == 0)
    {
      yield return null;
      Debug.Log( CommonSndPlayer.Instance.getPlayingBGMTime());
    }

    // ページ送り開始
    float length = CommonSndPlayer.Instance.getPlayingBGMTime();
    // One second per page is taken off for fading before the rest is split evenly; a 60-second
    // track with 5 pages gives 55 seconds of display time and an interval of 11 seconds.
    float fadeSumTime = 1f * pageMax_;
    float time = length - fadeSumTime;
    changeTime_ = time / pageMax_;
    Debug.Log("TotalTime : " + length + "\n"
            + "FadeTime  : " + fadeSumTime + "\n"
            + "PageTotalTime  : " + time + "\n"
            + "PageChangeTime : " + changeTime_);

    // The coroutine is started by name so that the StopCoroutine("update") in OnDestroy can stop
    // it; StopCoroutine with a string only affects coroutines started through the string overload.
    yield return StartCoroutine("update");

    // Only a run that reaches the last page sets isFinish_; if update stopped because another
    // event was playing or a next scene was reserved, the automatic scene change is skipped.
    if(isFinish_ && !EventPlayer.Instance.isPlaying() && !EventPlayer.Instance.isReserveNextScene())
    {
      ChangeScene.SE.isPlaySE = false;
      // The button's touch handler is removed while the scene-change event runs and is added back
      // afterwards, the same pairing nextPage uses around a page change.
      setButtonDelegate(true);
      yield return EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.callPlayEvent(gameObject, ChangeScene));
      setButtonDelegate(false);
    }
  }

  ///<summary>
  ///<para>破棄時に呼び出される関数</para>
  ///<para>各コルーチンを確実に破棄</para>
  ///</summary>
  void OnDestroy()
  {
    StopCoroutine("update");
  }

  ///<summary>
  ///<para>更新関数</para>
  ///<para>ページ送りのためページ数やそれに伴う透過処理のために使用</para>
  ///</summary>
  private IEnumerator update()
  {
    while(true)
    {
      // The interval is waited before every check, so the last page also stays up for a full
      // interval before the loop ends.
      yield return new WaitForSeconds(changeTime_);
      if(nowPage_ == pageMax_)
      {
        isFinish_ = true;
        break;
      }

      // ページ送りの時に専用のイベントを発生させるイベントが入ってたらここで止める
      if(EventPlayer.Instance.isPlaying() || EventPlayer.Instance.isReserveNextScene())
      {
        break;
      }

      // ここで透過処理とページ送りを入れる
      yield return StartCoroutine(nextPage());
    }
  }

  ///<summary>
  ///<para>指定したページを次のページに送る</para>
  ///</summary>
  private IEnumerator nextPage()
  {
    // Icons stay blocked and the button handler stays removed through the whole fade-out, swap and
    // fade-in, and both are restored only after the fade-in has finished.
    BlockAllIcon.Instance.block(true);

    // ボタンのポップさせないために削除
    setButtonDelegate(true);

    // 透過処理
    yield return EventPlayer.Instance.StartCoroutine(Fade.startFadeOut(FadeParam.Default_FadeDurationTime));
    // The current page is hidden and the next one shown only after the fade-out completes, so the
    // swap happens behind the fade; pageDic_ needs a key for every number from 1 to the page count
    // for these lookups.
    pageDic_[nowPage_].SetActiveRecursively(false);
    nowPage_++;
    pageDic_[nowPage_].SetActiveRecursively(true);
    yield return EventPlayer.Instance.StartCoroutine(Fade.startFadeIn(FadeParam.Default_FadeDurationTime));

    // ボタンの追加
    setButtonDelegate(false);

    BlockAllIcon.Instance.block(false);
  }

  ///<summary>
  ///<para>ボタンのイベントをまとめてやると死ぬので関数に</para>
  ///</summary>
  private void setButtonDelegate(bool isRemove)
  {
    // true removes EventPlayer's touch handler from the button and false adds it again; within
    // this class the calls always come as a remove followed later by an add.
    if(isRemove)
    {
      btn_.RemoveValueChangedDelegate(EventPlayer.Instance.callTouchEvent);
    }
    else
    {
      btn_.AddValueChangedDelegate(EventPlayer.Instance.callTouchEvent);
    }
  }
}

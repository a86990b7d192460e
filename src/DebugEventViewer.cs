/*
 * Indexes a serialized tree of mysteries, categories and events, then replays one chosen event
 * with its save state prepared. The first Awake that finds the Global and MysteryIDConverter
 * singletons takes the tree from EventViewItem and builds a lookup of its events. A caller picks
 * an EventInfo with setCurrentItem, then runs setup to reset the current mystery on save slot 0,
 * saveSetup to clear and seed that mystery's save data, and play to fade in and fire the event
 * object found by name. All of this state is static, so the tree, lookup and selection outlive
 * scene loads and component instances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// イベント閲覧用デバッグクラス
/// </summary>
public class DebugEventViewer : MonoBehaviour
{
	/// <summary>
	/// デバッグ動作中？
	/// </summary>
	public static bool IsPlayEventViewer = false;

	/// <summary>
	/// Selected event; setup, saveSetup, play and isPlayAutoEvent all read its members, so
	/// setCurrentItem must run before any of them.
	/// </summary>
	private static EventInfo currentItem_ = null;
	/// <summary>
	/// While this is non-null, later Awake calls keep it and skip rebuilding the lookup, so only
	/// the first viewer's EventViewItem tree is used.
	/// </summary>
	private static DirectoryRoot Root = null;
	/// <summary>
	/// Filled only in Awake with composite Name:Category:MysteryID keys; for a repeated key the
	/// first event in tree order is kept.
	/// </summary>
	private static Dictionary<string, EventInfo> eventInfoDic_ = new Dictionary<string, EventInfo>();

	/// <summary>
	/// デバッグアイテムのリスト
	/// </summary>
	public DebugEventViewItem EventViewItem;

	/// <summary>
	/// カレントの事件ID
	/// </summary>
	public static int CurrentMysteryID = -1;
	/// <summary>
	/// カレントのカテゴリーID
	/// </summary>
	public static int CurrentCategoryID = -1;
	/// <summary>
	/// スクロールバーの位置
	/// </summary>
	public static Vector2 CurrentScrollPos = Vector2.zero;
	/// <summary>
	/// カレントのイベントID
	/// </summary>
	public static int CurrentEventID = -1;

	/// <summary>
	/// If either singleton is missing, Root stays null, so a later Awake can still build the tree.
	/// </summary>
	private void Awake()
	{
		if (Global.Instance == null)
		{
			Debug.LogWarning("Global Instance NULL");
			return;
		}

		if (MysteryIDConverter.Instance == null)
		{
			Debug.LogWarning("MysteryIDConverter Instance NULL");
			return;
		}

		if (Root == null)
		{
			Root = EventViewItem.RootDirectoryInfo;

			foreach (DirectoryMystery mystery in Root.Mysterys)
			{
				foreach (DirectoryCategory category in mystery.Categorys)
				{
					foreach (EventInfo info in category.Events)
					{
						// The key is Name, then Category, then MysteryID, parted by ':', e.g. "talk"
						// with category 2 in mystery 5 gives "talk:2:5".
						string key = info.Name + ":" + info.Category.ToString() + ":" + info.MysteryID.ToString();
						// A second event with the same name, category and mystery is logged and
						// dropped instead of overwriting the first.
						if (eventInfoDic_.ContainsKey(key))
						{
							Debug.LogWarning("同事件同カテゴリ内に同じ名前のイベントがあります。 : " + info.Name);
							continue;
						}
						eventInfoDic_[key] = info;
					}
				}
			}
		}
	}

	/// <summary>
	/// Keeps Root.Mysterys in ascending FileNo order, assuming it already is: the mystery goes
	/// before the first entry with a larger FileNo, or at the end. With FileNos 1, 3, 7, a new 5
	/// lands between 3 and 7; an existing FileNo returns without change. Root must be set, and
	/// eventInfoDic_ is not touched.
	/// </summary>
	private static void insertMystery(DirectoryMystery mystery)
	{
		bool isInsert = false;
		for (int i = 0; i < Root.Mysterys.Count; ++i)
		{
			if (Root.Mysterys[i].FileNo == mystery.FileNo)
				return;
			if (Root.Mysterys[i].FileNo > mystery.FileNo)
			{
				Root.Mysterys.Insert(i, mystery);
				isInsert = true;
				break;
			}
		}
		if (!isInsert)
		{
			Root.Mysterys.Add(mystery);
		}
	}

	/// <summary>
	/// ルートディレクトリを返す
	/// </summary>
	/// <returns>デバッグイベント用のルートディレクトリ</returns>
	public static DirectoryRoot getRootDirectory()
	{
		return Root;
	}

	/// <summary>
	/// カレントのイベントが自動イベントかどうか
	/// </summary>
	/// <returns></returns>
	public static bool isPlayAutoEvent()
	{
		return currentItem_.IsAutoEvent;
	}

	/// <summary>
	/// 現在のイベント情報をセット
	/// </summary>
	/// <param name="item">イベント情報</param>
	public static void setCurrentItem(EventInfo item)
	{
		currentItem_ = item;
	}

	/// <summary>
	/// 現在のイベント情報を取得
	/// </summary>
	/// <returns>イベント情報</returns>
	public static EventInfo getCurrentItem()
	{
		return currentItem_;
	}
	/// <summary>
	/// セットアップ
	/// </summary>
	public static void setup()
	{
		// Resets the current mystery data, forces save slot 0 and stores the event's MysteryID as
		// the selected mystery in that slot's game data.
		SaveDataMediator saveData = SaveDataMediator.Instance;
		saveData.resetCurrentMsteryData();
		saveData.setSelectSaveSlot(0);
		SaveGameData gameData = saveData.getCurrentGameData();
		gameData.saveSelectMysteryID(currentItem_.MysteryID);
		Debug.Log("EventViewer Setup : " + currentItem_.MysteryID);
	}

	/// <summary>
	/// セーブデータのセットアップ
	/// </summary>
	/// <returns></returns>
	public static IEnumerator saveSetup()
	{
		Debug.Log("EventViewer SaveData Setup");
		SaveDataMediator saveData = SaveDataMediator.Instance;
		SaveGameData gameData = saveData.getCurrentGameData();
		SaveMysteryEnvData envData = saveData.getCurrentMysteryEnvData();
		SaveMysteryData mysteryData = saveData.getCurrentMysteryData();

		//セーブクリアして
		yield return EventPlayer.Instance.StartCoroutine( mysteryData.resetSaveData() );

		//設定項目をセットアップ
		envData.setAppearFlg(true);
		// These values are written only after resetSaveData has finished, so the reset cannot
		// clear them.
		envData.setPlayingFlg(true);
		envData.setArriveQuestionFlg(!currentItem_.IsSerchCriminalMode);
		mysteryData.setSubID(currentItem_.SpotNumber);
		mysteryData.setDirtyFlg(true);
		// getMainState turns the viewer scene into the start state; Epilogue comes out as Invalid.
		mysteryData.setStartState(getMainState(currentItem_.Scene));
		MainStateMng.setSerchCriminalMode(currentItem_.IsSerchCriminalMode);
		envData.setArriveQuestionFlg(!currentItem_.IsSerchCriminalMode);

		if (currentItem_.FlagIDs != null)
		{
			foreach (int id in currentItem_.FlagIDs)
			{
				mysteryData.setFlag(id, true);
			}
		}

		if (currentItem_.GlobalFlagIDs != null)
		{
			SaveGlobalFlagData gflgData = gameData.getGlobalFlag();
			foreach (int id in currentItem_.GlobalFlagIDs)
			{
				gflgData.setFlag(id,true);
			}
			gameData.saveGlobalFlag();
		}

		if( currentItem_.CardNames != null )
		{
			foreach (string card in currentItem_.CardNames)
			{
				mysteryData.getCardData(card).setOwning(true);
			}
		}

		// Each talker scene not yet loaded is loaded additively and awaited before being
		// registered with TalkResources, so scenes load one at a time and repeat runs skip ones
		// already present.
		foreach( string scene_name in currentItem_.LoadTalkerNames )
		{
			if( !TalkResources.Instance.isLoadedTalkerScene( scene_name ) )
			{
				Debug.Log( "Load " + scene_name + " Scene " );
				yield return Application.LoadLevelAdditiveAsync( scene_name );
				TalkResources.Instance.addSetupTalkerScene( scene_name );
			}
		}
	}

	/// <summary>
	/// イベントの実行
	/// </summary>
	/// <returns></returns>
	public static IEnumerator play()
	{
		//いきなりイベントメインシーンをセットするとおかしいことになるので
		//フェードイン開始
		yield return EventPlayer.Instance.StartCoroutine( Fade.startFadeIn(FadeParam.Default_FadeDurationTime) );

		//戻り時にタイトルへ
		if( currentItem_.IsAutoReturn )
		{
			// With IsAutoReturn, every MainStateChange under the start state's top object,
			// inactive ones included, gets an EventChangeScene added to its object and is then
			// destroyed.
			GameObject topObj = GameObject.Find(  MainStateMng.getTopObjName( getMainState( currentItem_.Scene ) ) );

			//ステート移行を参照しているスクリプトを変更する
			MainStateChange[] stateChanges = topObj.GetComponentsInChildren<MainStateChange>( true );
			foreach( MainStateChange stateChange in stateChanges )
			{
				stateChange.gameObject.AddComponent<EventChangeScene>();
				GameObject.Destroy( stateChange );
			}
			// This search finds both the components just added and any that were already there, so
			// all of them lead to Title.
			EventChangeScene[] changeEvents = topObj.GetComponentsInChildren<EventChangeScene>( true );
			foreach( EventChangeScene eventScene in changeEvents )
			{
				eventScene.NextScene = eSceneSetter.Title;
			}
		}

		//イベントシーンに移行して再生するパターン
		if( !currentItem_.IsAutoEvent )
		{
			//イベント毎のイベントルートオブジェクト
			string rootObjName = getRootObjectName( currentItem_.EventName );
			// Auto events stop after the fade and return rewiring; others are found by splitting
			// EventName at the first slash into a root object name and a child name. A missing
			// root or child logs a warning and ends the coroutine without playing.
			GameObject rootObj = GameObject.Find( rootObjName );
			if( rootObj == null )
			{
				Debug.LogWarning( "Event Root Object NULL : " + rootObjName );
				yield break;
			}

			//子オブジェクトを探して
			string eventObjName = getEventObjectName( currentItem_.EventName );
			Transform eventObj = rootObj.transform.FindChild( eventObjName );
			if( eventObj == null )
			{
				Debug.LogWarning( "Event Event Object NULL : " + eventObjName );
				yield break;
			}

			//イベントを発動する
			EventItemBase eventItem = eventObj.GetComponent<EventItemBase>();

			//会話コードを強制的に上書きしてやる
			if( currentItem_.EventCode != null && currentItem_.EventCode.Length > 0 )
			{
				// A non-empty EventCode replaces the talk code on the CallTalkEvent of the same
				// child before the event is played.
				CallTalkEvent talkEvent = eventObj.GetComponent<CallTalkEvent>();
				talkEvent.EventCode = currentItem_.EventCode;
			}

			yield return EventPlayer.Instance.StartCoroutine( EventPlayer.Instance.callPlayEvent( null , eventItem ) );
		}
	}

	/// <summary>
	/// シーン遷移
	/// </summary>
	/// <param name="scene">遷移先のシーン</param>
	/// <returns></returns>
	public static IEnumerator changeScene( eSceneSetter scene )
	{
		// The fade-out runs between block(true) and block(false), with the fade colour first set
		// to black at zero alpha. The scene load is only started through reserveLoadLevel and not
		// awaited, so block(false) follows as soon as it has been started.
		if( BlockAllIcon.Instance == null )
		{
			Debug.LogError( "NOT CREATE BlockAllIcon.Instance !!!!!!" );
		}

		BlockAllIcon.Instance.block( true );
		{	//消える前に真っ暗にしておく
			Fade.setColor( new Color( 0.0f , 0.0f , 0.0f , 0.0f ) );
			yield return EventPlayer.Instance.StartCoroutine( Fade.startFadeOut(FadeParam.Default_FadeDurationTime) );
		}
		string next_scene = Scene.getSceneName(scene);
		if( SideBanner.Instance )
		{
			SideBanner.Instance.setActive(true);
		}
		//シーン読み込みを予約して
		EventPlayer.Instance.StartCoroutine( EventPlayer.Instance.reserveLoadLevel( next_scene ) );
		BlockAllIcon.Instance.block(false);

	}

	/// <summary>
	/// ビューワーのシーンからMainStateを取得
	/// </summary>
	/// <param name="scene"></param>
	/// <returns></returns>
	public static eMainState getMainState( eViewerScene scene )
	{
		// Each viewer scene except Epilogue has a case; Epilogue logs a warning and returns
		// Invalid. isMainScene is false for exactly that value, which getScene maps instead.
		switch (scene )
		{
		case eViewerScene.Battle:		return eMainState.Battle;
		case eViewerScene.Info:			return eMainState.Info;
		case eViewerScene.Outline:		return eMainState.Outline;
		case eViewerScene.Spot:			return eMainState.Spot;
		case eViewerScene.Question:		return eMainState.Question;
		case eViewerScene.Prolougue:	return eMainState.Prolougue;
		case eViewerScene.Prolougue2:	return eMainState.Prolougue2;
		}
		Debug.LogWarning("Invalid MainState : " + scene );
		return eMainState.Invalid;
	}

	/// <summary>
	/// ビューワーのシーンからSceneSetterクラスに定義されているシーンへ変換
	/// </summary>
	/// <param name="scene">ビューワー内のシーン</param>
	/// <returns></returns>
	public static eSceneSetter getScene( eViewerScene scene )
	{
		// Epilogue is the only mapped value; anything else warns and falls back to Title.
		switch( scene )
		{
		case eViewerScene.Epilogue:
			return eSceneSetter.EpilogueTop;
		}
		Debug.LogWarning("Invalid ViewerScene : " + scene );
		return eSceneSetter.Title;
	}

	/// <summary>
	/// メインシーンかどうか?
	/// </summary>
	/// <param name="scene"></param>
	/// <returns></returns>
	public static bool isMainScene( eViewerScene scene )
	{
		switch( scene )
		{
		case eViewerScene.Epilogue:
			return false;
		}
		return true;
	}
	/// <summary>
	/// イベント情報を取得
	/// </summary>
	/// <param name="eventName">イベント名</param>
	/// <returns>イベント情報</returns>
	public static EventInfo getEventInfo(string eventName)
	{
		// Looks up the composite key built in Awake, not a bare event name; a miss logs a warning
		// and returns null.
		if (!eventInfoDic_.ContainsKey(eventName))
		{
			Debug.LogWarning("Not Contains Event : " + eventName);
			return null;
		}

		return eventInfoDic_[eventName];
	}

	/// <summary>
	/// イベント名からそのイベントを含むアクティブ状態のオブジェクト名を取得
	/// </summary>
	/// <param name="eventName">シーン名/オブジェクト名</param>
	/// <returns></returns>
	public static string getRootObjectName( string eventName )
	{
		// Keeps the text before the first slash, so "town/shop" gives "town"; without a slash, or
		// with one at index 0, the input comes back unchanged.
		string result = eventName;
		int index = eventName.IndexOf("/");
		if( index > 0 )
		{
			result = eventName.Substring( 0 , index );
		}
		return result;
	}
	/// <summary>
	/// シーン/オブジェクト名からシーン名を切り捨てる
	/// </summary>
	/// <param name="eventName">シーン名/オブジェクト名</param>
	/// <returns></returns>
	public static string getEventObjectName( string eventName )
	{
		// Keeps the text after the first slash, so "a/b/c" gives "b/c"; without a slash, or with a
		// leading one, the input comes back unchanged.
		string result = eventName;
		int index = eventName.IndexOf("/");
		if( index > 0 )
		{
			result = eventName.Substring( index + 1 );
		}
		return result;
	}
	/// <summary>
	/// ディレクトリルート
	/// </summary>
	[System.Serializable()]
	public class DirectoryRoot
	{
		/// <summary>
		/// 事件ディレクトリ
		/// </summary>
		public List<DirectoryMystery> Mysterys = new List<DirectoryMystery>();
	}

	/// <summary>
	/// 事件ディレクトリ
	/// </summary>
	[System.Serializable()]
	public class DirectoryMystery
	{
		/// <summary>
		/// ファイルナンバー
		/// </summary>
		public int FileNo;
		/// <summary>
		/// 事件名
		/// </summary>
		public string Name = string.Empty;
		/// <summary>
		/// 事件ID
		/// </summary>
		public int MysteryID;
		/// <summary>
		/// カテゴリ配列
		/// </summary>
		public List<DirectoryCategory> Categorys = new List<DirectoryCategory>();
	}

	/// <summary>
	/// カテゴリごとのディレクトリ
	/// </summary>
	[System.Serializable()]
	public class DirectoryCategory
	{
		/// <summary>
		/// カテゴリID
		/// </summary>
		public int CategoryID;
		/// <summary>
		/// カテゴリ名
		/// </summary>
		public string Name = string.Empty;
		/// <summary>
		/// イベント配列
		/// </summary>
		public List<EventInfo> Events = new List<EventInfo>();
	}

	/// <summary>
	/// イベント情報
	/// </summary>
	[System.Serializable()]
	public class EventInfo
	{
		/// <summary>
		/// イベント名
		/// </summary>
		public string Name;
		/// <summary>
		/// 何の事件か
		/// </summary>
		public int MysteryID;
		/// <summary>
		/// カテゴリ
		/// </summary>
		public int Category;
		/// <summary>
		/// シーン/オブジェクト名
		/// </summary>
		public string EventName;
		/// <summary>
		/// スタート状態
		/// </summary>
		public eViewerScene Scene;
		/// <summary>
		/// センサーを押したり値が変わったりではなく
		/// 自動で起こるイベントか
		/// </summary>
		public bool IsAutoEvent;
		/// <summary>
		/// 会話を強制的に上書きする
		/// </summary>
		public string EventCode;
		/// <summary>
		/// 戻りのメニュー選択でタイトルに戻るようにする？
		/// </summary>
		public bool IsAutoReturn;
		/// <summary>
		/// Question画面のときに推理モードで開始するか
		/// </summary>
		public bool IsSerchCriminalMode = false;
		/// <summary>
		/// Spot画面の時の現場番号
		/// </summary>
		public int SpotNumber;
		/// <summary>
		/// ビューワー実行にセットアップするオブジェクトが多いので
		/// どうしても状態が必要なフラグのみ設定させる
		/// </summary>
		public List<int> FlagIDs = new List<int>();
		/// <summary>
		/// Flagはミステリごとだが、グローバルフラグもある
		/// </summary>
		public List<int> GlobalFlagIDs = new List<int>();
		/// <summary>
		/// この事件で取得できるカード
		/// </summary>
		public List<string> CardNames = new List<string>();
		/// <summary>
		/// テーブルに表示されているイベントなど
		/// 使用するタイミングでトーカーが表示されていない可能性がほとんどなので
		/// 読み込ませる
		/// </summary>
		public List<string> LoadTalkerNames = new List<string>();
	}

	/// <summary>
	/// このツールを起動した時にどのシーンから開始するか
	/// </summary>
	public enum eViewerScene
	{
		/// <summary>
		/// getMainState maps every value here except Epilogue, which only getScene handles.
		/// </summary>
		Prolougue,//プロローグ
		Prolougue2,//プロローグ2
		Question,//推理
		Spot,//現場
		Outline,//アウトライン
		Info,//カード情報
		Battle,//バトル
		Epilogue,//エピローグ
	};
}

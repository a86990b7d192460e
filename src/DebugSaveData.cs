using UnityEngine;

//フラグ設定用パラメータ
[System.Serializable()]
public class DebugFlagParameter
{
	public int ID;
	public bool IsOn;
}
//カードリストの設定用パラメータ
[System.Serializable()]
public class DebugCardParameter
{
	public string Name;
	public bool IsOwning;
}


/// <summary>
/// デバッグ用セーブデータ
/// </summary>
public class DebugSaveData : MonoBehaviour
{
	/// <summary>
	/// このセーブデータの言語
	/// </summary>
	public eLanguage Language;
	/// <summary>
	/// セーブ先のスロットID
	/// </summary>
	public int SelectSlotID;
	/// <summary>
	/// 選択されている事件ID
	/// </summary>
	public int SelectMysteryID;
	/// <summary>
	/// 開始ステータス
	/// </summary>
	public eMainState StartState = eMainState.Invalid;
	/// <summary>
	/// ゲーム内フラグ
	/// </summary>
	public DebugFlagParameter[] GameFlags;
	/// <summary>
	/// ミッションフラグ
	/// </summary>
	public DebugFlagParameter[] MissFlags;
	/// <summary>
	/// 所有カードリスト
	/// </summary>
	public DebugCardParameter[] Card;
	/// <summary>
	/// クリアフラグ
	/// </summary>
	public bool IsClear;
	/// <summary>
	/// ニュークリアフラグ
	/// </summary>
	public bool IsNewClear;
	/// <summary>
	/// 出現フラグ
	/// </summary>
	public bool IsAppear;
	/// <summary>
	/// 再生フラグ
	/// </summary>
	public bool IsPlaying;
	/// <summary>
	/// 推理モード開始フラグ
	/// </summary>
	public bool IsCriminalMode;
	/// <summary>
	/// 開始時のキャラの表情
	/// </summary>
	public TalkParam.eFigureState HeartState;
	/// <summary>
	/// プロローグ2を書いているか？
	/// </summary>
	public bool Pro2Collect;
	/// <summary>
	/// 集めた数
	/// </summary>
	public int CollectNum;
	/// <summary>
	/// 正解した数
	/// </summary>
	public int AnswerNum;
	/// <summary>
	/// 探偵力の減少数
	/// </summary>
	public int DetectiveMinus;
	/// <summary>
	/// 壊した数
	/// </summary>
	public int BreakNum;
	/// <summary>
	/// 寝た回数
	/// </summary>
	public int SleepNum;
	/// <summary>
	/// 連鎖できる件数
	/// </summary>
	public int MaxChainCollectNum;
	/// <summary>
	/// 現在の連続数
	/// </summary>
	public int CurrentChainCollectNum;



	private static DebugSaveData instance_ = null;
	public static DebugSaveData Instance
	{
		get{ return instance_; }
	}

	private void Awake()
	{
		if (DebugMenuFactory.Instance == null)
		{
			// Only logged; the object still registers itself below.
			Debug.LogError("Not DebugBuild!!!!");
		}

		//自分を残す
		if (instance_ == null)
		{
			instance_ = this;
			// The first instance persists across scene loads; any later copy destroys its whole
			// GameObject, not just this component.
			DontDestroyOnLoad(this);
		}
		//残っているものと重複している場合は自分が消える
		else
		{
			GameObject.Destroy(this.gameObject);
		}
	}
}

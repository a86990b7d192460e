/*
@file   DebugEvaluationParam.cs
@brief  評価のデバッグ表示
@date   2012/08/06
*/
using UnityEngine;
using System.Collections;

/*------------------------------------------------------------------------*/
/*!
 * @brief 評価に必要なパラメタの表示クラス
 */
public class DebugEvaluationParam : MonoBehaviour
{
	/// <summary>
	/// Each label part starts with one of these colour tags: red for the heading, orange for child
	/// labels and white for values.
	/// </summary>
	private const string ITEM_NAME_COLOR_TAG		= "[#ff0000]";
	private const string ITEM_CHILD_NAME_COLOR_TAG	= "[#ff8800]";
	private const string ITEM_VALUE_COLOR_TAG		= "[#ffffff]";

	// =========================================================
	// Member Function
	// =========================================================

	private SpriteText Sprite;
	private SaveDataMediator saveMedi_;
	private bool bReload;
	private SaveMysteryData currentMystery;
	/// <summary>
	/// -1 means no mystery's card limits have been loaded yet. Update compares this with the
	/// selected mystery ID to decide when to reload.
	/// </summary>
	private int mysteryID_ = -1;
	private EvaluationJudgment judgment = new EvaluationJudgment();
	/// <summary>
	/// MinCard and MaxCard are written only by reloadCard, from the judge object's setting.
	/// </summary>
	[HideInInspector]
	public int MinCard;
	[HideInInspector]
	public int MaxCard;


	/*----------------------------------------------------*/
	/*!
	 * @brief コンストラクタ
	 * @param		なし
	 * @return		なし
	 */
	public DebugEvaluationParam()
	{
	}

	// ===============================================
	// singleton
	// ===============================================
	private static DebugEvaluationParam instance_ = null;
	public static DebugEvaluationParam Instance
	{
		get
		{
			return instance_;
		}
	}

	/*----------------------------------------------------*/
	/*!
	 * @brief 各オブジェクトの初期化
	 * @param		なし
	 * @return		なし
	 */
	void Awake()
	{
		// Without a debug menu the object destroys itself. Otherwise only the first instance is
		// kept, and it survives scene loads.
		if ( DebugMenuFactory.Instance == null )
		{
			//debugインスタンスが無い場合は、自身を破棄する
			GameObject.Destroy( this.gameObject );
			return;
		}

		if ( instance_ == null ) {
			instance_ = this;
			Sprite = this.GetComponent<SpriteText>();
			if ( Sprite == null ) {
				Debug.LogWarning( "Not Component SpriteText!! [" + this.name + "]" );
			}

			DontDestroyOnLoad( this );
		} else {
            GameObject.Destroy( this.gameObject );
		}
	}

	/*----------------------------------------------------*/
	/*!
	 * @brief 　
	 * @param		なし
	 * @return		なし
	 */
	IEnumerator Start()
	{
		// セーブデータ取得
		saveMedi_ = SaveDataMediator.Instance;
		// Polls once per frame until the save mediator exists. If a mystery is already loaded, it
		// starts a reload and records that ID so Update does not start a second one.
		while ( saveMedi_ == null )
		{
			yield return null;
			saveMedi_ = SaveDataMediator.Instance;
		}
		currentMystery = saveMedi_.getCurrentMysteryData();

		if ( currentMystery != null ) {
			StartCoroutine( reloadCard( saveMedi_.getCurrentSelectMysteryID() ) );
			bReload = true;
			mysteryID_ = saveMedi_.getCurrentSelectMysteryID();
		}
	}

	/*----------------------------------------------------*/
	/*!
	 * @brief 　
	 * @param		なし
	 * @return		なし
	 */
	void Update()
	{
		// Update can run while Start is still waiting for the save mediator; it does nothing then.
		if ( saveMedi_ == null ) {
			return;
		}
		currentMystery = saveMedi_.getCurrentMysteryData();

		// Without a SpriteText nothing is drawn.
		if ( Sprite ) {
			if ( currentMystery != null ) {
				// A change of the selected mystery starts a new reloadCard. While bReload is set,
				// the label shows "Reload" instead of figures whose card limits are out of date.
				if ( mysteryID_ != saveMedi_.getCurrentSelectMysteryID() ) {
					StartCoroutine( reloadCard( saveMedi_.getCurrentSelectMysteryID() ) );
					bReload = true;
				}
				mysteryID_ = saveMedi_.getCurrentSelectMysteryID();
				if ( !bReload ) {

					// The percentage comes from the mystery's collect and answer counts. The other
					// lines repeat the raw counts and the card limits.
					float per = judgment.getCollectPercent( currentMystery.CollectNum, currentMystery.AnswerNum, false );

					string str = string.Empty;
					str += ITEM_NAME_COLOR_TAG + "Collect Percent: " + ITEM_VALUE_COLOR_TAG + per.ToString() + "\n";
					str += ITEM_CHILD_NAME_COLOR_TAG + "  Collect: " + ITEM_VALUE_COLOR_TAG + currentMystery.CollectNum + "\n";
					str += ITEM_CHILD_NAME_COLOR_TAG + "  Answer: " + ITEM_VALUE_COLOR_TAG + currentMystery.AnswerNum + "\n";
					str += "\n";
					str += ITEM_CHILD_NAME_COLOR_TAG + "  MinCard: " + ITEM_VALUE_COLOR_TAG + MinCard + "\n";
					str += ITEM_CHILD_NAME_COLOR_TAG + "  MaxCard: " + ITEM_VALUE_COLOR_TAG + MaxCard + "\n";
					str += ITEM_CHILD_NAME_COLOR_TAG + "  NowCard: " + ITEM_VALUE_COLOR_TAG + currentMystery.getOwningCard() + "\n";
					str += "\n";
					str += ITEM_CHILD_NAME_COLOR_TAG + "  P2Coll: " + ITEM_VALUE_COLOR_TAG + currentMystery.Pro2Collect + "\n";

					Sprite.Text = str;
				} else {
					Sprite.Text = "Reload";
				}

			} else {
				Sprite.Text = "Not Found MysteryData";
			}
		}
	}

	/// <summary>
	/// The ID is zero-based. For example, ID 4 loads scene "judge005" additively and then looks for
	/// object "Judge005". The find is retried each frame until the object appears. After the card
	/// limits are copied, the judge object is destroyed and bReload is cleared.
	/// </summary>
	IEnumerator reloadCard( int new_mystery_id ) {
		// 判定条件再取得
		string judge_scene = "judge" + ( new_mystery_id + 1 ).ToString( "D3" );
        yield return Application.LoadLevelAdditiveAsync( judge_scene );
		string judge_obj = "Judge" + ( new_mystery_id + 1 ).ToString( "D3" );
		GameObject judge = GameObject.Find( judge_obj );
		while ( judge == null ) {
			yield return null;
			judge = GameObject.Find( judge_obj );
		}
		EvaluationJudgeSetting judge_setting = judge.GetComponent<EvaluationJudgeSetting>();
		MinCard = judge_setting.MinCardNum;
		MaxCard = judge_setting.MaxCardNum;
		Destroy( judge );
		bReload = false;
	}

	// テキストサイズを指定
	public void setSpriteCharaSize( float size ) {
		// These two methods use the SpriteText fetched in Awake, so they need that component on
		// the object.
		Sprite.SetCharacterSize( size );
	}

	// テキストサイズを取得
	public float getSpriteCharaSize() {
		return Sprite.characterSize;
	}
}

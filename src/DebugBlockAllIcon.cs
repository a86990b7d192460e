/*
 * @file  DebugBlockAllIcon.cs
 * @brief 入力ブロック状態のデバッグ表示
 *
 * @date	2012/07/18
 */

using UnityEngine;
using System.Collections;

/*------------------------------------------------------------------------*/
/*!
 * @brief ブロックが有効かどうか表示.
 */
public class DebugBlockAllIcon : MonoBehaviour
{
	public enum eCountTypes
	{
		AutoEvent = 0,
		Event,
	}

	// =========================================================
	// Member Function
	// =========================================================

	private SpriteText Sprite;
	/// <summary>
	/// Start sets this once BlockAllIcon.Instance exists. Until then Update draws nothing.
	/// </summary>
	private BlockAllIcon block_;


	/*----------------------------------------------------*/
	/*!
	 * @brief コンストラクタ
	 * @param		なし
	 * @return		なし
	 */
	public DebugBlockAllIcon()
	{
	}

	// ===============================================
	// singleton
	// ===============================================
	private static DebugBlockAllIcon instance_ = null;
	/// <summary>
	/// Holds the first instance that got through Awake. It stays null when no debug menu exists.
	/// </summary>
	public static DebugBlockAllIcon Instance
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
		// Without a debug menu the whole display object is destroyed before the singleton is set.
		if ( DebugMenuFactory.Instance == null )
		{
			//debugインスタンスが無い場合は、自身を破棄する
			GameObject.Destroy( this.gameObject );
			return;
		}

		// Only the first instance is kept and survives scene loads. Any later copy destroys its
		// own GameObject, so one label is on screen at most.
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
		block_ = BlockAllIcon.Instance;
		// Start is a coroutine that polls once per frame, because BlockAllIcon may be created
		// after this display.
		while ( block_ == null )
		{
			yield return null;
			block_ = BlockAllIcon.Instance;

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
		// A destroyed Unity object tests false. If either the block target or the SpriteText is
		// gone, the label stops updating and the speed keys are ignored.
		if ( block_ && Sprite ) 
		{

			string str = string.Empty;
			string count_str = block_.getRefCnt();

			if ( block_.isBlocked() == true ) {
				str = "Blocking " + count_str;
			} else {
				str = "NoBlock " + count_str;
			}
		
			// When blocked, a second line shows the blocker's z position and the orange colour tag
			// is put in front of the whole text. When not blocked, no colour tag is added.
			if ( block_.isBlocked() == true ) {
				str += ( "\nBlockPosZ ["+ block_.transform.position.z.ToString() );
				str += "]";
				str = str.Insert( 0, "[#ff8800]" );
			}

			Sprite.Text = str;

            // 速度操作
            if (Input.GetKeyDown(KeyCode.Z))
            {
                // Z runs time at 99x and turns talk auto-send on. X gives 3x and C gives normal
                // speed, and both turn auto-send off.
                Time.timeScale = 99f;
                TalkSetting.Instance.DebugTalkAutoSend = true;
            }
            else if (Input.GetKeyDown(KeyCode.X))
            {
                Time.timeScale = 3f;
                TalkSetting.Instance.DebugTalkAutoSend = false;
            }
            else if (Input.GetKeyDown(KeyCode.C))
            {
                Time.timeScale = 1f;
                TalkSetting.Instance.DebugTalkAutoSend = false;
            }
		}
	}

	/*----------------------------------------------------*/
	/*!
	 * @brief 　
	 * @param		なし
	 * @return		なし
	 */
	void getDrawLine( ref string out_str, string words, int count, bool eof ) {
		
		// This appends one coloured status line to out_str. For example, words "A: " with count 0
		// and eof false gives "[#ffffff]A: Idling\n", and count 3 gives "[#ff8800]A: Executing
		// 3\n".
		string str;
		if ( count == 0 ) {
			str = "Idling";
		} else {
			str = "Executing " + count.ToString();
		}
		
		str = words + str;
		
		if ( ! eof ) {
			str += "\n";
		}
		
		if ( count == 0 ) {
			str = str.Insert( 0, "[#ffffff]" );
		} else {
			str = str.Insert( 0, "[#ff8800]" );
		}
		
		out_str += str;
	}

}

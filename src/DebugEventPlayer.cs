/*
@file   DebugEventPlayer.cs
@brief  イベント進行デバッグ表示
@date   2012/08/08
*/
using UnityEngine;
using System.Collections;

/*------------------------------------------------------------------------*/
/*!
 * @brief イベント進行状況の表示クラス
 */
public class DebugEventPlayer : MonoBehaviour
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
	/// Start sets this once EventPlayer.Instance exists. Until then Update draws nothing.
	/// </summary>
	private EventPlayer player_;


	/*----------------------------------------------------*/
	/*!
	 * @brief コンストラクタ
	 * @param		なし
	 * @return		なし
	 */
	public DebugEventPlayer()
	{
	}

	// ===============================================
	// singleton
	// ===============================================
	private static DebugEventPlayer instance_ = null;
	public static DebugEventPlayer Instance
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
		// Without a debug menu the whole object is destroyed before the singleton is set.
		if ( DebugMenuFactory.Instance == null )
		{
			//debugインスタンスが無い場合は、自身を破棄する
			GameObject.Destroy( this.gameObject );
			return;
		}

		// Only the first instance is kept and persists across scene loads. Any later copy destroys
		// its own GameObject.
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
		player_ = EventPlayer.Instance;
		// Polls once per frame, because EventPlayer may be created after this display.
		while ( player_ == null )
		{
			yield return null;
			player_ = EventPlayer.Instance;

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
		// Builds two lines, auto events first and then event items. The second line passes eof
		// true, so the text has no trailing newline.
		if ( player_ && Sprite ) 
		{
			string str = string.Empty;
			getDrawLine( ref str, "AutoEvent : ", player_.getPlayAutoEventNum(), false );
			getDrawLine( ref str, "EventItem : ", player_.getPlayEventNum(), true );

			Sprite.Text = str;
		}
	}

	/*----------------------------------------------------*/
	/*!
	 * @brief 　
	 * @param		なし
	 * @return		なし
	 */
	void getDrawLine( ref string out_str, string words, int count, bool eof )
	{
				
		// For example, count 0 gives "[#ffffff]AutoEvent : Idling". Any count other than zero,
		// such as 2, gives orange "Executing 2". A newline is added unless eof is set.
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

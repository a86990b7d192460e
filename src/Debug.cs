/*!
 * @file   Debug.cs
 * @brief  デバッグログクラス
 */

/*------------------------------------------------------------------------*/
/*!
 * @brief デバッグメニューが有効な時のみ出力するデバッグクラス
 */
public static class Debug
{
	/*----------------------------------------------------*/
	/*!
	 * @brief 出力が有効かどうか
	 * @return bool true = 有効
	 */
	static bool isValid()
	{
		// Every public member below checks this first, so Break, Log, LogWarning and LogError all
		// do nothing unless a debug menu exists.
		return isDebugBuild;
	}

	//! デバッグメニューが存在すればデバッグビルド扱い
	public static bool isDebugBuild
	{
		get
		{
			// A debug build here means only that DebugMenuFactory.Instance is non-null at the
			// moment of the call. It is read again on every call, so output can switch on or off
			// while the game runs.
			return DebugMenuFactory.Instance != null;
		}
	}

	public static void Break()
	{
		if ( !isValid() ) {
			return;
		}
		UnityEngine.Debug.Break();
	}

	/// <summary>
	/// These overloads pass their arguments unchanged to UnityEngine.Debug. This class sits in the
	/// global namespace, so an unqualified Debug in these files resolves here before the type
	/// imported by the UnityEngine using.
	/// </summary>
	public static void Log( object message, UnityEngine.Object context )
	{
		if ( !isValid() ) {
			return;
		}
		UnityEngine.Debug.Log( message, context );
	}

	public static void Log( object message )
	{
		if ( !isValid() ) {
			return;
		}
		UnityEngine.Debug.Log( message );
	}

	public static void LogError( object message, UnityEngine.Object context )
	{
		if ( !isValid() ) {
			return;
		}
		UnityEngine.Debug.LogError( message, context );
	}

	public static void LogError( object message )
	{
		if ( !isValid() ) {
			return;
		}
		UnityEngine.Debug.LogError( message );
	}

	public static void LogWarning( object message, UnityEngine.Object context )
	{
		if ( !isValid() ) {
			return;
		}
		UnityEngine.Debug.LogWarning( message, context );
	}

	public static void LogWarning( object message )
	{
		if ( !isValid() ) {
			return;
		}
		UnityEngine.Debug.LogWarning( message );
	}
}

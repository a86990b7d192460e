/*!
 * @file   FlashUIScreenからParam切り分け
 * @brief  フラッシュチューニングクラス
 *
 * @date   2012/06/26
 */
using UnityEngine;

/*------------------------------------------------------------------------*/
/*!
 * @brief フラッシュチューニングクラス
 */
public class FlashParam	{

	/// <summary>
	/// Seconds; one full flash lasts in + wait + out = 0.5 + 0.5 + 0.2 = 1.2 s.
	/// </summary>
	public const float Default_FlashInTime	= 0.5f;		//!<フラッシュインする時間デフォルト値
	public const float Default_FlashWaitTime = 0.5f;		//!<フラッシュ時の間のウエイトデフォルト値
	public const float Default_FlashOutTime	= 0.2f;		//!<フラッシュからアウトする時間デフォルト値

}

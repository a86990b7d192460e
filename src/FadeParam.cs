/*!
 * @file   FadeParam.cs
 * @brief  フェードチューニングクラス
 *
 * @date   2011/10/31
 */
using UnityEngine;

/*------------------------------------------------------------------------*/
/*!
 * @brief フェードチューニングクラス
 */
public class FadeParam	{

	/// <summary>
	/// Time in seconds for each fade in or out.
	/// </summary>
	public const float Default_FadeDurationTime	= 0.5f;		//!<デフォルトのフェードインアウト時間デフォルト値

}

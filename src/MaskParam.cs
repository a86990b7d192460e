/*!
 * @file   MaskUIScreenからParam切り分け
 * @brief  マスクチューニングクラス
 *
 * @date   2012/06/25
 */
using UnityEngine;

/*------------------------------------------------------------------------*/
/*!
 * @brief マスクチューニングクラス
 */
public class MaskParam	{

    /// <summary>
    /// Seconds; much shorter than the 0.5 s screen fade.
    /// </summary>
    public const float Default_FadeDurationTime = 0.15f;        //!<デフォルトのフェードインアウト時間デフォルト値

	/// <summary>
	/// Invalid is 0, so the default value of this enum is Invalid: no mask change.
	/// </summary>
	public enum eSettingType {
		Invalid = 0,
		On,
		Off,
	}
}

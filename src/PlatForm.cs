/* @file   Platform.cs
 * @brief  プラットフォーム管理実装ファイル
 *
 * @date   2011/06/09
 */
using UnityEngine;

/*------------------------------------------------------------------------*/
/*!
 * @brief プラットフォームクラス
 */
public class PlatForm
{
	// 解像度の比率
	public enum eAspectRate
	{
		Rate_3_2 = 0,
		Rate_4_3,
		Rate_16_9
	} 	
	/*----------------------------------------------------*/
	/*!
	 * @brief リソースが 320 * 480 かどうか判定
	 * @return bool 常に false
	 */
	public static bool	isResolution320_480(){

		// This resolution is never reported, so code that branches on it always takes the other
		// path.
		return false;
	}
	
	/*----------------------------------------------------*/
	/*!
	 * @brief iPad用のリソースかどうか判定
	 * @return bool true: iPad , false : iPad以外
	 */
	public static bool	is_iPadDevice(){

		return SystemInfo.deviceModel.Contains( "iPad" );
	}

	/*----------------------------------------------------*/
	/*!
	 * @brief デバイス別のリソース名アスペクト比率を取得する
	 * @return eAspectRate 常に Rate_3_2
	 */
	public static eAspectRate getDeviceRate()
	{
        // Every device reports 3:2; the 4:3 and 16:9 entries are never returned here.
        return eAspectRate.Rate_3_2;
	}
}

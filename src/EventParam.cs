/* @file   EventParam.cs
 * @brief  イベントパラメータファイル
 *
 * @date   2011/06/04
 */
using UnityEngine;

/*------------------------------------------------------------------------*/
/*! 
 * @brief イベントパラメータクラス
 */
public class EventParam {

	//! イベントフラグ登録数
	public const int FlagNum = 1024;

	/*----------------------------------------------------*/
	/*!
	 * @brief EventParamのコンストラクタ
	 * @param		なし
	 * @return		なし
	 */
	public EventParam() {

	}
}

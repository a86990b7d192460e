/* @file   QuestionParam.cs
 * @brief  質問パラメータクラスファイル
 *
 * @date   2011/09/2
 */

/*------------------------------------------------------------------------*/
/*! 
 * @brief 質問パラメータクラス
 */
public class QuestionParam
{
	//! 質問レベルの最大数
	public const int LevelMax = 2;

	/*----------------------------------------------------*/
	/*!
	 * @brief QuestionParamのコンストラクタ
	 * @param		なし
	 * @return		なし
	 */
	public QuestionParam()
	{

	}
}

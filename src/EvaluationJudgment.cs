/*
 * Turns collected and total answer counts into the ratio the evaluation uses.
 */
using UnityEngine;

/**
 * <summary>評価用クラス</summary>
 */
public class EvaluationJudgment
{
  public EvaluationJudgment() {}

  /**
   * <summary>取得状況(取れているか/総数)の%を取得する</summary>
   * <param name="collect_num">取得数</param>
   * <param name="answer_num">総数</param>
   * <param name="output_debug">出力するかデバッグ</param>
   * <returns>計算結果(指定%→ -1～2)</returns>
   */
  public float getCollectPercent(int collect_num, int answer_num, bool output_debug)
  {
    if(output_debug)
    {
      Debug.Log("COLLECT_PERCENT collect_num " + collect_num + " answer_num " + answer_num);
    }
    // A total of 255 or more is returned as -1, which the evaluation treats as unmeasurable.
    if(answer_num >= byte.MaxValue)
    {
      // 解答数がなかったらそれは検索して見つけるべきで無いので、判定外にする
      // そのため-1を返して判定しないようにします。
      return -1.0f;
    }
    // A total of 0 counts as 1, so the result is the collected count itself; 3 of 4 gives 0.75.
    if(answer_num == 0) { answer_num++; }
    return (float)collect_num / answer_num;
  }
}

/*!
 * @file   Bitmap.cs
 * @brief  ビットマップクラス
 *
 * @date   2011/10/14
 */
using UnityEngine;

/*------------------------------------------------------------------------*/
/*!
 * @brief ビットマップクラス
 */
public class Bitmap {
	//! ビット数
	public const int BIT_NUM = 32;

    /// <summary>
    /// Holds all 32 flags in one int; bit 31 is the sign bit, so setting it makes getValue()
    /// negative.
    /// </summary>
    int bitmap_;

/*----------------------------------------------------*/
/*!
 * @brief ビットマップクラスこんすとらくた
 * @param		なし
 * @return		なし
 */
    public Bitmap() {

    }

    /*----------------------------------------------------*/
    /*!
     * @brief ビットマップの値を取得する関数 .
     * @param		なし
     * @return		int ビットマップの値
     */
    public int getValue()
    {
        return bitmap_;
    }

    /*----------------------------------------------------*/
    /*!
     * @brief ビットマップの値を設定する関数
     * @param		value	ビットマップの値
     * @return		なし
     */
    public void setValue(int value)
    {
        bitmap_ = value;
    }

    /*----------------------------------------------------*/
    /*!
     * @brief ビットの値を取得する関数
     * @param		bit		ビット位置(範囲:0〜31)
     * @return		bool	true = 有効、false = 無効
     */
    public bool getFlg(int bit)
    {
        // 数値チェック
        if(bit < 0 || BIT_NUM <= bit){
            // Out-of-range bits read as false rather than throwing, so callers cannot tell a
            // cleared flag from a bad index.
            Debug.LogWarning("Invalid Parameter bit [ " + bit + " ]");
            return false;
        }
        // ビットチェック
        if ((bitmap_ & (1 << bit)) != 0) {
            return true;
        }
        return false;
    }

    /*----------------------------------------------------*/
    /*!
     * @brief ビットの値を設定する関数
     * @param		bit		ビット位置(範囲:0〜31)
     * @param		en		true = 有効、false = 無効
     * @return		なし
     */
    public void setFlg(int bit, bool en)
    {
        // 数値チェック
        if(bit < 0 || BIT_NUM <= bit){
            Debug.LogWarning("Invalid Parameter bit [ " + bit + " ]");
            return;
        }

        if (en)
        {
            bitmap_ |= (1 << bit);
        }
        else
        {
            bitmap_ &= ~(1 << bit);
        }
    }

    /*----------------------------------------------------*/
    /*!
     * @brief ビットの値をまとめて取得する関数
     * @param		bit ビット位置
     * @param		useBit 使用ビット数
     * @return		int 取得した値
     */
    public int getValue(int bit, int useBit)
    {
        int val = 0;
        for (int i = 0; i < useBit; i++) {
            // Bits past 31 read as false, so a field running off the end is silently truncated;
            // e.g. bit 30 with useBit 4 returns at most 3.
            if (getFlg(bit + i)) {
                // Bit i of the field lands at bit i of the result; e.g. flags 5 and 7 set, bit 5,
                // useBit 3 gives 1 + 4 = 5.
                val += (1 << i);
            }
        }
        return val;
    }

    /*----------------------------------------------------*/
    /*!
     * @brief ビットの値を設定する関数
     * @param   val     一括で変更したい値
     * @param   bit     ビット位置
     * @param   useBit  使用ビット数
     * @return	なし
     */
    public void setValue(int val, int bit, int useBit)
    {
        for (int i = 0; i < useBit; i++)
        {
            // Clears the whole field first, so val 0 leaves it all zero and higher bits of an
            // earlier value never survive.
            setFlg(bit + i, false);
        }
        if (val != 0)
        {
            for (int i = 0; i < useBit; i++)
            {
                setFlg(bit + i, false);
            }
            for (int i = 0; i < useBit; i++)
            {
                // Writes the lowest useBit bits of val, least significant first; e.g. val 6 into
                // bit 8 with useBit 3 sets flags 9 and 10. Bits of val above useBit are dropped.
                setFlg(bit + i, val % 2 != 0);
                val = val / 2;
                // With a negative val, C# remainder and division keep the value non-positive, so
                // only the odd/even test of the low bits applies.
                if (val < 0)
                {
                    break;
                }
            }
        }
    }
}

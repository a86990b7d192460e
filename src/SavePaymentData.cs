using UnityEngine;

/// <summary>
/// Which of the 32 store products are bought, one bit each under the key "PD".
/// </summary>
public class SavePaymentData
{
	Bitmap bitmap_ = new Bitmap();
	
	public void load()
	{
		bitmap_.setValue( PlayerPrefs.GetInt(SaveDataStrings.PaymentDataPrefixName) );
	}
	
	public bool isBuy(int index)
	{
		return bitmap_.getFlg(index);
	}
	
	public void saveBuy(int index, bool flg)
	{
		bitmap_.setFlg(index, flg);
		PlayerPrefs.SetInt(SaveDataStrings.PaymentDataPrefixName, bitmap_.getValue());
	}
	
	public void resetSaveData()
	{
		bitmap_.setValue(0);
		PlayerPrefs.SetInt(SaveDataStrings.PaymentDataPrefixName, bitmap_.getValue());
	}
}

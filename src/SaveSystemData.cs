/*
 * Holds the game-wide values that sit outside any save slot. initialize reads the volumes and the
 * first-boot flag from PlayerPrefs and loads the payment data. Each save method sets the in-memory
 * field and its PlayerPrefs key together, so the two stay in step. The selected slot lives only in
 * memory.
 */
using System;
using UnityEngine;

/// <summary>
/// Data of the whole game rather than of a slot: options, first boot, purchases and the selected
/// slot (kept for the run only).
/// </summary>
[Serializable]
public class SaveSystemData
{
	public class OptionData
	{
		public float BGMVolume;
		public float SEVolume;
	}
	
	public int InitSelectMysteryID;
	
	/// <summary>
	/// Left out of serialization, since PlayerPrefs holds these values.
	/// </summary>
	[NonSerialized]
	public OptionData Option = new OptionData();
	[NonSerialized]
	public bool FinishFirstBoot;
	
	public void initialize()
	{
		Option.BGMVolume	= PlayerPrefs.GetFloat(SaveDataStrings.BGMVoluemString, DefaultVolume);
		Option.SEVolume		= PlayerPrefs.GetFloat(SaveDataStrings.SEVolumeString, DefaultVolume);
		// A missing key reads as 0, so a first run gives false.
		FinishFirstBoot		= PlayerPrefs.GetInt(SaveDataStrings.FinishFirstBoot) != 0;
		paymentData_.load();
	}
	
	public void resetSaveData()
	{
		// Resetting goes through the save methods, so PlayerPrefs is overwritten along with the
		// fields.
		saveBGMVolume(DefaultVolume);
		saveSEVolume(DefaultVolume);
		saveFinishFirstBoot(false);
		paymentData_.resetSaveData();
	}
	
	public SavePaymentData getPaymentData()
	{
		return paymentData_;
	}
	
	public int getSelectSaveSlot()
	{
		return selectSaveSlot_;
	}
	
	public void setSelectSaveSlot(int slot)
	{
		selectSaveSlot_ = slot;
	}
	
	public void saveBGMVolume(float volume)
	{
		Option.BGMVolume = volume;
		PlayerPrefs.SetFloat(SaveDataStrings.BGMVoluemString, volume);
	}
	
	public void saveSEVolume(float volume)
	{
		Option.SEVolume = volume;
		PlayerPrefs.SetFloat(SaveDataStrings.SEVolumeString, volume);
	}
	
	public void saveFinishFirstBoot(bool flg)
	{
		FinishFirstBoot = flg;
		PlayerPrefs.SetInt(SaveDataStrings.FinishFirstBoot, flg ? 1 : 0);
	}
	
	
	//----------internal----------
	const float DefaultVolume = 1.0f;
	
	int				selectSaveSlot_;
	SavePaymentData	paymentData_ = new SavePaymentData();
}

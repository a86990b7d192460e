using UnityEngine;

using System;
using System.Security.Cryptography;

/// <summary>
/// PlayerPrefs key names. Per-slot keys append the slot as three digits, so slot 2 of "Year" is
/// "Year002"; renaming a key orphans existing saves.
/// </summary>
public class SaveDataStrings 
{
	//-----------セーブデータ系統 ここから

	public const string verName = "ver";				//key is String.  value is int.
	/// <summary>
	/// Present once first-time reset has run; absent means slots are reset instead of loaded.
	/// </summary>
	public const string Initialized = "Initialized";	//key is String.  value is int.
	
	/// <summary>
	/// Last release number whose update events played; compared with the mediator's ReleaseVersion.
	/// </summary>
	public const string ReleaseVersion = "RV";		//key is String.  value is int.

	
	
	public const string FinishFirstBoot = "FFB";		//key is String.  value is int.
	
	public const string BGMVoluemString = "BGMVolume";
	public const string SEVolumeString = "SEVolume";
	
	
	/// <summary>
	/// Slot use key, e.g. "SU001" for slot 1.
	/// </summary>
	const string SlotUsePrefixName = "SU";		//key is String.  value is int. (to key add Slot Idx)
	

	const string SelectMysteryIDString = "LastSelectMystery";//key is String.  value is int.
	
	const string SaveYearString		= "Year";//key is String.  value is int.
	const string SaveMonthString	= "Month";//key is String.  value is int.
	const string SaveDayString		= "Day";//key is String.  value is int.
	const string SaveHourString		= "Hour";//key is String.  value is int.
	const string SaveMinuteString	= "Minute";//key is String.  value is int.
	
		
	const string SavePlayHourString		= "PHour";//key is String.  value is int.
	const string SavePlayMinuteString	= "PMinute";//key is String.  value is int.
	const string SavePlaySecondString	= "PSecond";//key is String.  value is int.

	
	/// <summary>
	/// Prefix for flag keys with flag id and slot appended.
	/// </summary>
	public const string FlagPrefixName = "F";	//key is String. value is int. 
												// (to key add FlagID and Slot Idx)
												//	 Flagは１６個(key+0 ~ key+16, key+16以降は別データ16個 累計で64個を超えたら、次のデータを参照するあたり等）使える->( FlagPrefixName + 16つ目単位 + slot )
												//   value is flag bitmap. must be power of 2
	
	
	public const string MysteryDataPrefixName = "MD";	//key is String. value is int. 
														// (to key add MysteryID and Slot Idx)
														//   value is play num.
	
	public const string Evaluation1MysteryDataPrefixName = "EMD1";	//key is String. value is float. 
														// (to key add MysteryID and Slot Idx)

	public const string Evaluation2MysteryDataPrefixName = "EMD2";	//key is String. value is float. 
														// (to key add MysteryID and Slot Idx)

	
	public const string AnsFlagPrefixName = "AF";		//key is String.  value is int. (bit is QuestionAnsData Bit)
														// (to key add MysteryID and Slot Idx and QuestionID)

	public const string MarkerParamIDPrefixName = "MPID";//key is String.  value is int. (bit is marker id)
														// (to key add MysteryID and Slot Idx)

	public const string LastMarkerParamIDPrefixName = "LMPID";//key is String.  value is int. (bit is marker id)
														// (to key add MysteryID and Slot Idx)


	public const string MarkerLookFlgPrefixName = "MLF";//key is String.  value is int. (bit is marker bit)
														// (to key add MysteryID and Slot Idx and MarkerID)

	public const string MissFlagPrefixName = "MF";		//key is String.  value is int. (bit is miss flag)
														// (to key add MysteryID and Slot Idx)

	public static string PaymentDataPrefixName = "PD";// for Payment prefix
													//   to key add PaymentID 
	public static string PaymentDataAes = "PD_Aes";// for Payment prefix

	/// <summary>
	/// Global flag keys add a five-digit index and the slot: index 3, slot 1 gives "GF00003001".
	/// </summary>
	public const string GlobalFlagPrefixName = "GF";	//key is String. value is int. 
														//globalflag
	
	
	public const string MysteryEnvDataPrefixName = "MDE";//key is String.  value is int. (bit is mystery bit)
														// (to key add MysteryID and Slot Idx)

	//-----------セーブデータ系統 ここまで
	
	
	
	public static string getSlotUseSaveKey(int slot)
	{
		return SlotUsePrefixName + slot.ToString("D3");
	}
	
	public static string getSelectMysteryIDString(int slot)
	{
		return SelectMysteryIDString + slot.ToString("D3");
	}
	
	
	
	
	public static string getSaveYearString(int slot)
	{
		return SaveYearString + slot.ToString("D3");
	}
	public static string getSaveMonthString(int slot)
	{
		return SaveMonthString + slot.ToString("D3");
	}
	public static string getSaveDayString(int slot)
	{
		return SaveDayString + slot.ToString("D3");
	}
	public static string getSaveHourString(int slot)
	{
		return SaveHourString + slot.ToString("D3");
	}
	public static string getSaveMinuteString(int slot)
	{
		return SaveMinuteString + slot.ToString("D3");
	}
	
	
	
	
	public static string getPlayTimeHourString(int slot)
	{
		return SavePlayHourString + slot.ToString("D3");
	}
	public static string getPlayTimeMinuteString(int slot)
	{
		return SavePlayMinuteString + slot.ToString("D3");
	}
	public static string getPlayTimeSecondString(int slot)
	{
		return SavePlaySecondString + slot.ToString("D3");
	}
	
	
	/// <summary>
	/// Returns a fixed folder name, not a full path.
	/// </summary>
	public static string getAssetBundlePath()
	{
		return "Documents";
	}
}

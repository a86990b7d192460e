/*
 * Keeps a slot's total play time as hours, minutes and seconds, each in its own PlayerPrefs key;
 * save adds a TimeSpan to the totals and writes all three.
 */
using System;
using UnityEngine;

[Serializable]
public class SavePlayTime 
{
	int		hour_	= 0;
	int		minute_	= 0;
	int		second_	= 0;
	
	/// <summary>
	/// Keys never written read back as 0.
	/// </summary>
	public void load(int slot)
	{
		hour_ = PlayerPrefs.GetInt( SaveDataStrings.getPlayTimeHourString(slot) );
		
		minute_ = PlayerPrefs.GetInt( SaveDataStrings.getPlayTimeMinuteString(slot) );
		
		second_ = PlayerPrefs.GetInt( SaveDataStrings.getPlayTimeSecondString(slot) );
	}

	public void save(TimeSpan ts, int slot)
	{
		int minute = ts.Minutes % 60;
		int second = ts.Seconds % 60;
		Debug.Log("Add PlayTime !! -> Hour [" + ts.Hours + "] Minute [" + minute + "] Second [" + second + "]");
		// Seconds carry into minutes before the minute part is added. For example, totals of
		// 0:59:50 plus 15 seconds become 60 minutes 5 seconds, then 1:00:05 after the minute carry
		// below.
		second_ += second;
		if(second_ > 59){
			minute_ += second_/60;
			second_ = second_%60;
		}
		minute_ += minute;
		if(minute_ > 59){
			hour_ += minute_/60;
			minute_ = minute_%60;
		}
		// The hour total has no carry and grows without limit.
		hour_ += ts.Hours;
		
		Debug.Log("Total PlayTime !! -> Hour [" + hour_ + "] Minute [" + minute_ + "] Second [" + second_ + "]");
		

		PlayerPrefs.SetInt(SaveDataStrings.getPlayTimeHourString(slot), hour_);
		PlayerPrefs.SetInt(SaveDataStrings.getPlayTimeMinuteString(slot), minute_);
		PlayerPrefs.SetInt(SaveDataStrings.getPlayTimeSecondString(slot), second_);
	}
	
	public void resetSaveData(int slot)
	{
		hour_ = 0;
		minute_ =0;
		second_ = 0;

		PlayerPrefs.SetInt(SaveDataStrings.getPlayTimeHourString(slot), hour_);
		PlayerPrefs.SetInt(SaveDataStrings.getPlayTimeMinuteString(slot), minute_);
		PlayerPrefs.SetInt(SaveDataStrings.getPlayTimeSecondString(slot), second_);
	}
	

	public int getHour()
	{
		return hour_;
	}
	public int getMinute()
	{
		return minute_;
	}
	public int getSecond()
	{
		return second_;
	}

	/// <summary>
	/// Overwrites the totals and keys directly, with no range checks or carry.
	/// </summary>
	public void dbgForceSave(int slot, int hour, int minute, int second)
	{
		hour_	= hour;
		minute_	= minute;
		second_	= second;

		PlayerPrefs.SetInt(SaveDataStrings.getPlayTimeHourString(slot), hour_);
		PlayerPrefs.SetInt(SaveDataStrings.getPlayTimeMinuteString(slot), minute_);
		PlayerPrefs.SetInt(SaveDataStrings.getPlayTimeSecondString(slot), second_);
	}
}

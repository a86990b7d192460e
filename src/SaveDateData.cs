/*
 * Holds a slot's last save date and time as strings, loaded from or written straight to five
 * per-slot PlayerPrefs keys.
 */
using UnityEngine;
using System;

[Serializable]
public class SaveDateData
{
	private string year_;
	private string month_;
	private string day_;
	private string hour_;
	private string minute_;
	
	public SaveDateData()
	{
		// The fields stay empty until load or saveDate runs; load also returns empty strings for
		// keys never written.
		year_	= string.Empty;
		month_	= string.Empty;
		day_	= string.Empty;
		hour_	= string.Empty;
		minute_	= string.Empty;
	}
	
	public void load(int slot)
	{
		year_	= PlayerPrefs.GetString( SaveDataStrings.getSaveYearString(slot) );
		month_	= PlayerPrefs.GetString( SaveDataStrings.getSaveMonthString(slot) );
		day_	= PlayerPrefs.GetString( SaveDataStrings.getSaveDayString(slot) );
		hour_	= PlayerPrefs.GetString( SaveDataStrings.getSaveHourString(slot) );
		minute_	= PlayerPrefs.GetString( SaveDataStrings.getSaveMinuteString(slot) );
	}
	
	public void saveDate(DateTime date, int slot)
	{
		// The year is unpadded while the other parts have two digits, so 9:05 on 3 March gives
		// month "03", hour "09" and minute "05".
		year_	= date.Year.ToString();
		month_	= date.Month.ToString("D2");
		day_	= date.Day.ToString("D2");
		hour_	= date.Hour.ToString("D2");
		minute_	= date.Minute.ToString("D2");
	
		// Each call writes all five keys, overwriting the slot's previous date.
		PlayerPrefs.SetString( SaveDataStrings.getSaveYearString(slot), year_);
		PlayerPrefs.SetString( SaveDataStrings.getSaveMonthString(slot), month_);
		PlayerPrefs.SetString( SaveDataStrings.getSaveDayString(slot), day_);
		PlayerPrefs.SetString( SaveDataStrings.getSaveHourString(slot), hour_);
		PlayerPrefs.SetString( SaveDataStrings.getSaveMinuteString(slot), minute_);
	}
	
	public string getYear()
	{
		return year_;
	}
	public string getMonth()
	{
		return month_;
	}
	public string getDay()
	{
		return day_;
	}
	public string getHour()
	{
		return hour_;
	}
	public string getMinute()
	{
		return minute_;
	}
}

/*
 * Groups one slot's selected mystery ID, last save date, play time and global flags. initialize
 * sets the slot used in every key, so it must run before resetSaveData or load. Those two are
 * coroutines that finish at once, so callers can run them through StartCoroutine.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class SaveGameData
{
	public SaveGameData()
	{
		
	}
	
	public void initialize(int initMysteryID, int slot)
	{
		slot_ = slot;
		
		initSelectMysteryID = initMysteryID;
	}
	
	public IEnumerator resetSaveData()
	{
		// Reset writes the initial mystery ID and zeroed play time at once, while flags are
		// written only where they differ from memory.
		saveSelectMysteryID(initSelectMysteryID);
		playTime_.resetSaveData(slot_);
		flagData_.resetData(slot_);

		yield break;
	}
	
	public IEnumerator load()
	{
		// A slot never written reads back as mystery ID 0.
		selectMysteryID_ = PlayerPrefs.GetInt( SaveDataStrings.getSelectMysteryIDString(slot_) );
		lastSaveDate_.load(slot_);
		playTime_.load(slot_);
		flagData_.load(slot_);
		

		
		yield break;
	}
	
	public void saveDate()
	{
		lastSaveDate_.saveDate(DateTime.Now, slot_);
	}
	
	public void savePlayTime(TimeSpan ts)
	{
		playTime_.save(ts, slot_);
	}
	
	public SaveDateData getDateData()
	{
		return lastSaveDate_;
	}
	
	public SavePlayTime getPlayTime()
	{
		return playTime_;
	}
	
	public void saveSelectMysteryID(int id)
	{
		selectMysteryID_ = id;
		PlayerPrefs.SetInt(SaveDataStrings.getSelectMysteryIDString(slot_), selectMysteryID_);
	}
	
	public int getSelectMysteryID()
	{
		return selectMysteryID_;
	}

	public void saveGlobalFlag()
	{
		flagData_.updateFlagData(slot_);
	}
	public SaveGlobalFlagData getGlobalFlag()
	{
		return flagData_;
	}
	
	
	//----------internal----------
	int selectMysteryID_;
	int initSelectMysteryID;
	SaveDateData	lastSaveDate_	= new SaveDateData();
	SavePlayTime	playTime_		= new SavePlayTime();
	SaveGlobalFlagData	flagData_	= new SaveGlobalFlagData();
	
	int slot_ = -1;
}

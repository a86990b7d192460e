using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One save slot: its use flag, its game data and the status of each mystery it may play.
/// </summary>
public class SaveSlotData
{
	public SaveSlotData(int slot)
	{
		slot_ = slot;
	}
	
	public void initialize(int initMysteryID)
	{
		gameData_.initialize(initMysteryID, slot_);
	}
	
	public void setup()
	{
		isUse_ = PlayerPrefs.GetInt( SaveDataStrings.getSlotUseSaveKey(slot_) ) != 0;
	}
	
	public void resetSaveData()
	{
		saveUseFlag(false);
	}
	
	/// <summary>
	/// The slot becomes unused and every mystery's status is cleared; its game data is reset when
	/// the slot is next created (EventCreateSaveSlot).
	/// </summary>
	public void deleteSaveData()
	{
		saveUseFlag(false);
		foreach(SaveMysteryEnvData data in envDatas_.Values){
			data.resetSaveData();
		}
	}
	
	public SaveGameData getGameData()
	{
		return gameData_;
	}
	
	public bool isUse()
	{
		return isUse_;
	}
	
	public void saveUseFlag(bool flg)
	{
		isUse_ = flg;
		PlayerPrefs.SetInt( SaveDataStrings.getSlotUseSaveKey(slot_), flg ? 1 : 0 );
	}
	
	public SaveMysteryEnvData getMysteryEnvData(int mysteryID)
	{
		SaveMysteryEnvData data;
		envDatas_.TryGetValue(mysteryID, out data);
		return data;
	}
	
	public void getMysteryEnvDataKeys(ref List<int> keys)
	{
		keys.AddRange(envDatas_.Keys);
	}
	
	public void createEnvData(int mysteryID)
	{
		if(!envDatas_.ContainsKey(mysteryID)){
			envDatas_[mysteryID] = new SaveMysteryEnvData(mysteryID, slot_);
		}
	}
	
	public void clearEnvData()
	{
		envDatas_.Clear();
	}
	
	
	//----------internal----------
	int		slot_;
	bool	isUse_;
	SaveGameData	gameData_ = new SaveGameData();
	Dictionary<int, SaveMysteryEnvData>	envDatas_ = new Dictionary<int, SaveMysteryEnvData>();
}

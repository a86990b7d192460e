using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#if !UNITY_WINRT || UNITY_METRO
using System.Security.Cryptography;
#endif

//--------------------------------Save-----------------------------//
public class SaveDataMediator : MonoBehaviour 
{
	public const int SAVE_SLOT_NUM = 3;
	public int 		Version;
	
	public int ReleaseVersion = 2;
	
	//内部管理 -----------------------------
	bool		bEndSetup;
	
	//-----------------------------------Save
	public 		SaveSystemData 	SystemData;
		
	SaveSlotData[]	saveSlots_ = new SaveSlotData[SAVE_SLOT_NUM];
	
	enum eCountPlayTimestate
	{
		NoCount	= 0,
		Counting,
		Pausing,
	}
	
	DateTime			StartPlayTimeDate	= new DateTime();
	eCountPlayTimestate	countPlayTiemState	= eCountPlayTimestate.NoCount;
	
	
	
	
	
	
	// 一時データ系
	bool bMysteryDataSetup;
	SaveMysteryData currentMysteryData;
	//-----------------------------------ゲーム中のみ利用するデータたち ここから

	
	// Singleton instance for this class
	private static SaveDataMediator instance = null;
	// Accessor for the _instance member.
	public static SaveDataMediator Instance
	{
		get { return instance; }
	}
	
	public bool isEndSetup()
	{
		return bEndSetup;
	}

	// Use this for initialization
	void Awake () {
		
		if(saveSlots_.Length != SAVE_SLOT_NUM){
			Debug.LogError("SaveSlot Num Invalid !! : " + saveSlots_.Length);
			return;
		}
		
		if (instance == null) {
			instance = this;
			// Persist instance between scenes.
			DontDestroyOnLoad(this);

			instance.initialize();
			
			
			bool isClear = false;
			if(PlayerPrefs.HasKey(SaveDataStrings.verName)){
				int savedVersion = PlayerPrefs.GetInt( SaveDataStrings.verName );
				
				Debug.Log("SaveVersion = " + savedVersion);
				
				if(Version!=savedVersion){
					Debug.LogWarning("Clear SaveData !!!! VerUp -> " + savedVersion + " to " + Version);
					isClear = true;
				}
			} else {
				isClear = true;
			}
			
			
			if(isClear){
				instance.clearSaveData();
			}
			
			
			StartCoroutine( instance.setup() );
			
		} else {
			Destroy(this.gameObject);
		}

	}
	
	
	void initialize()
	{
		SystemData.initialize();
		for(int i=0; i<SAVE_SLOT_NUM; i++){
			saveSlots_[i] = new SaveSlotData(i);
			saveSlots_[i].initialize(SystemData.InitSelectMysteryID);
		}
	}
	
	public void clearSaveData()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt(SaveDataStrings.verName, Version);
	}
	
	
	public IEnumerator setup()
	{
		bEndSetup = false;
		


		
		while(SaveIcon.Instance == null){
			yield return 0;
		}
		while(!SaveIcon.Instance.IsSetup()){
			yield return 0;
		}
		
		

		for(int i=0; i<SAVE_SLOT_NUM; i++){
			saveSlots_[i].setup();
		}

		
		
		while(EventPlayer.Instance == null){
			yield return null;
		}
		
		
		//いまはGameデータのみ分岐。

		
		if(PlayerPrefs.HasKey(SaveDataStrings.Initialized)){
			// ロード

			for(int i=0; i<SAVE_SLOT_NUM; i++){
				yield return EventPlayer.Instance.StartCoroutine( saveSlots_[i].getGameData().load() );
			}
		} else {
			// 初回開始時の初期化
			
			SystemData.resetSaveData();
			for(int i=0; i<SAVE_SLOT_NUM; i++){
				saveSlots_[i].resetSaveData();
				yield return EventPlayer.Instance.StartCoroutine( saveSlots_[i].getGameData().resetSaveData() );
			}

			PlayerPrefs.SetInt(SaveDataStrings.Initialized, 1);
		}
		
		
		allRecreateEnvData();
		

		
		
		bEndSetup = true;
	}
	
	
	
	public bool isMysteryDataSetup()
	{
		return bMysteryDataSetup;
	}
	
	public SaveMysteryData getCurrentMysteryData()
	{
		if(!bMysteryDataSetup){
			return null;
		}
		return currentMysteryData;
	}
	public void setCurrentMsteryData(SaveMysteryData data)
	{
		if(bMysteryDataSetup){
			Debug.LogWarning("Already Setting currentMysteryData !!");
		}
		
		currentMysteryData = data;
		
		bMysteryDataSetup = true;
	}
	
	public void resetCurrentMsteryData()
	{
		if(!bMysteryDataSetup){
			Debug.LogWarning("Already reset currentMysteryData !!");
		}
		
		currentMysteryData = null;
		
		bMysteryDataSetup = false;
	}
	
	public IEnumerator setupMysteryData(int mystery_id, int slot)
	{
		if(currentMysteryData == null){
			Debug.LogWarning("Not Set CurrentMysteryData");
			yield break;
		}
		
		
		yield return EventPlayer.Instance.StartCoroutine( currentMysteryData.initSaveData(mystery_id, slot) );
	}
	
	// このセーブIDのミステリーはプレイしてOKか
	public bool isPlayable(int mystery_id)
	{
		Global global = Global.Instance;
		
		foreach(int id in global.FreePlayMysteryIDs){
			if(mystery_id == id){
				return true;
			}
		}

		for(int i=0; i<Bitmap.BIT_NUM; i++){
			if(SystemData.getPaymentData().isBuy(i)){
				foreach(int id in global.getPaymentInfo(i).PlayableMysteryIDs){
					if(mystery_id == id){
						return true;
					}
				}
			}
			
		}

		return false;
	}
	
	public void buyMystery(int index)
	{
		Global global = Global.Instance;
		
		if(index>=global.getPaymentInfoNum()){
			Debug.LogWarning("Invalid Index !! [ "+index+" ] ");
			return;
		}
		
		SystemData.getPaymentData().saveBuy(index, true);
		
		foreach(int id in global.getPaymentInfo(index).PlayableMysteryIDs){
			createEnvData(id);
			foreach(SaveSlotData data in saveSlots_){
				data.getMysteryEnvData(id).setAppearFlg(true);
			}
		}
	}
	
	public void sellMystery(int index)
	{
		if(DebugMenuFactory.Instance == null){
			return;
		}
		
		Global global = Global.Instance;

		if(index>=global.getPaymentInfoNum()){
			Debug.LogWarning("Invalid Index !! [ "+index+" ] ");
			return;
		}

		SystemData.getPaymentData().saveBuy(index, false);
		
		allRecreateEnvData();
	}
	
	

	
	public void saveSlotUseFlg(int slot)
	{
		if(CheckSaveSlotIdx(slot)){
			saveSlots_[slot].saveUseFlag(true);
		}
	}

	
	public bool isUseSlot(int slot)
	{
		if(CheckSaveSlotIdx(slot)){
			return saveSlots_[slot].isUse();
		}	
		
		return false;
	}
	
	public void deleteSlot(int slot)
	{
		if(CheckSaveSlotIdx(slot)){
			saveSlots_[slot].deleteSaveData();
		}	
	}
	

	
	
	

	
	public SaveSlotData getCurrentSlotData()
	{
		return saveSlots_[ getSelectSaveSlot() ];
	}
	
	public SaveMysteryEnvData getMysteryEnvData(int mysteryID, int slot)
	{
		if(CheckSaveSlotIdx(slot)){
			return saveSlots_[slot].getMysteryEnvData( mysteryID );
		}	
		return null;
	}
	
	public void getMysteryEnvDataKeys(ref List<int> keys, int slot)
	{
		if(CheckSaveSlotIdx(slot)){
			saveSlots_[slot].getMysteryEnvDataKeys( ref keys );
		}	
	}
	
	
	public int getSelectMysteryID(int slot)
	{
		if(CheckSaveSlotIdx(slot)){
			return saveSlots_[slot].getGameData().getSelectMysteryID();
		}	
		
		return -1;
	}
	
	public int getCurrentSelectMysteryID()
	{
		return saveSlots_[ getSelectSaveSlot() ].getGameData().getSelectMysteryID();
	}

	public SaveGameData getCurrentGameData()
	{
		return saveSlots_[ getSelectSaveSlot() ].getGameData();
	}
	
	public SaveMysteryEnvData getCurrentMysteryEnvData()
	{
		return saveSlots_[ getSelectSaveSlot() ].getMysteryEnvData( getCurrentSelectMysteryID() );
	}
	
	public SaveGameData getGameData(int slot)
	{
		if(CheckSaveSlotIdx(slot)){
			return saveSlots_[slot].getGameData();
		}	
		
		return null;
	}
	
	public int getSelectSaveSlot()
	{
		return SystemData.getSelectSaveSlot();
	}
	
	public void setSelectSaveSlot(int slot)
	{
		SystemData.setSelectSaveSlot(slot);
	}
	
	
	
	
	
	
	public SaveSystemData getSystemData()
	{
		return SystemData;
	}
	
	public SavePaymentData getPaymentData()
	{
		return SystemData.getPaymentData();
	}

	
	
	
	public static bool CheckSaveSlotIdx(int index)
	{
		if(0 > index || index >= SAVE_SLOT_NUM){
			Debug.LogWarning("Over Save Slot Index : " + index);
			return false;
		}
		
		return true;
	}
	
	//ミステリーセーブをもたせる
	void createEnvData(int mystery_id)
	{
		foreach(SaveSlotData data in saveSlots_){
			data.createEnvData( mystery_id );
		}
	}

	void allRecreateEnvData()
	{
		Global global = Global.Instance;
		
		for(int i=0; i<SAVE_SLOT_NUM; i++){
			saveSlots_[i].clearEnvData();
			foreach(int id in global.FreePlayMysteryIDs){
				saveSlots_[i].createEnvData(id);
			}

			for(int j=0; j<Bitmap.BIT_NUM; j++){
				if(SystemData.getPaymentData().isBuy(j)){
					foreach(int id in global.getPaymentInfo(j).PlayableMysteryIDs){
						saveSlots_[i].createEnvData( id );
					}
				}
			}
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		if(pause){

			if(currentMysteryData!=null){
				Debug.Log("Count Sleep");
				currentMysteryData.addSleepNum(1);
				
				
				getCurrentGameData().saveDate();
			}


			eCountPlayTimestate oldState = countPlayTiemState;
			savePlayTime();
			if(oldState == eCountPlayTimestate.Counting){
				Debug.Log("PlayTime is Pause ");
				countPlayTiemState = eCountPlayTimestate.Pausing;
			}
		} else {
			if(countPlayTiemState == eCountPlayTimestate.Pausing){
				Debug.Log("PlayTime is Restart ");
				countStartPlayTime();
			}
		}
		
	}
	
	public int getLocalReleaseVersion()
	{
		return PlayerPrefs.GetInt( SaveDataStrings.ReleaseVersion, 0);	
	}
	
	public bool isReleaseVersionUp()
	{
		int localVersion = getLocalReleaseVersion();
		
		if(ReleaseVersion > localVersion){
			return true;
		} else if(ReleaseVersion < localVersion){
			Debug.LogWarning("ReleaseVersion is Down Numeric!!! Please ReleaseVersion is Up Setting " );
			return false;
		}
		
		return false;
	}
	public void saveReleaseVersion(int version)
	{
		PlayerPrefs.SetInt( SaveDataStrings.ReleaseVersion, version);
	}
	
	
	public void countStartPlayTime()
	{
		StartPlayTimeDate = DateTime.Now;
		
		countPlayTiemState = eCountPlayTimestate.Counting;
	}
	
	//画面に行く直前に再開
	public void recountPlayTime()
	{
		if(countPlayTiemState == eCountPlayTimestate.Counting){
			countStartPlayTime();
		}
	}
	
	public void savePlayTime()
	{
		if(countPlayTiemState != eCountPlayTimestate.Counting){
			return;
		}

		TimeSpan ts = DateTime.Now - StartPlayTimeDate;
		
		Debug.Log("SavePlayTime To Slot[" + getSelectSaveSlot() + "]");
		getCurrentSlotData().getGameData().savePlayTime(ts);
		
		countPlayTiemState = eCountPlayTimestate.NoCount;
	}
}

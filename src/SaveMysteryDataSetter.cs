using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on a mystery's save-data scene, which names the mystery's questions, cards and markers in
/// MysteryData; makes that the current mystery data and loads it for the selected slot.
/// </summary>
public class SaveMysteryDataSetter : MonoBehaviour
{
	public SaveMysteryData MysteryData;
	
	bool isSetup_;
	
	// Use this for initialization
	IEnumerator Start()
	{
		while(SaveDataMediator.Instance == null || !SaveDataMediator.Instance.isEndSetup()){
			yield return null;
		}
		SaveDataMediator mediator = SaveDataMediator.Instance;
		// In a debug build a save-data preset picks the slot and the mystery, and goes over the data.
		DebugSaveData preset = Debug.isDebugBuild ? DebugSaveData.Instance : null;
		if(preset != null){
			mediator.setSelectSaveSlot(preset.SelectSlotID);
			mediator.getCurrentGameData().saveSelectMysteryID(preset.SelectMysteryID);
		}
		
		mediator.setCurrentMsteryData(MysteryData);
		yield return EventPlayer.Instance.StartCoroutine( mediator.setupMysteryData(mediator.getCurrentSelectMysteryID(), mediator.getSelectSaveSlot()) );
		if(preset != null){
			applyDebugSaveData(preset, mediator.getCurrentMysteryEnvData());
		}
		
		isSetup_ = true;
	}
	
	void applyDebugSaveData(DebugSaveData preset, SaveMysteryEnvData env)
	{
		env.setClearFlg(preset.IsClear);
		env.setNewClearFlg(preset.IsNewClear);
		env.setAppearFlg(preset.IsAppear);
		env.setPlayingFlg(preset.IsPlaying);
		MainStateMng.setSerchCriminalMode(preset.IsCriminalMode);
		
		MysteryData.setStartState(preset.StartState);
		MysteryData.setHeartState(preset.HeartState);
		MysteryData.setPro2Collect(preset.Pro2Collect);
		MysteryData.setCollectNum(preset.CollectNum);
		MysteryData.setAnswerNum(preset.AnswerNum);
		MysteryData.setDetectiveMinusNum(preset.DetectiveMinus);
		MysteryData.setBreakNum(preset.BreakNum);
		MysteryData.setSleepNum(preset.SleepNum);
		MysteryData.DBG_setMaxChainCollectNum(preset.MaxChainCollectNum);
		MysteryData.setCurrentChainCollectNum(preset.CurrentChainCollectNum);
		foreach(DebugFlagParameter flag in preset.GameFlags){
			MysteryData.setFlag(flag.ID, flag.IsOn);
		}
		foreach(DebugFlagParameter flag in preset.MissFlags){
			MysteryData.setMissFlag(flag.ID, flag.IsOn);
		}
		foreach(DebugCardParameter card in preset.Card){
			MysteryData.getCardData(card.Name).setOwning(card.IsOwning);
		}
		MysteryData.updateAllData();
	}
	
	public bool isSetup()
	{
		return isSetup_;
	}
}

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
		
		mediator.setCurrentMsteryData(MysteryData);
		yield return EventPlayer.Instance.StartCoroutine( mediator.setupMysteryData(mediator.getCurrentSelectMysteryID(), mediator.getSelectSaveSlot()) );
		
		isSetup_ = true;
	}
	
	public bool isSetup()
	{
		return isSetup_;
	}
}

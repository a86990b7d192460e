/*
 * Once the current mystery data and its questions exist, syncs each saved question's appear flag,
 * lock flag and level with that mystery's TermsChecker, then destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class QuestionSaveDataUpdate : MonoBehaviour 
{
	// Use this for initialization
	IEnumerator Start () 
	{
		SaveDataMediator saveData = SaveDataMediator.Instance;
		
		while(saveData.getCurrentMysteryData() == null){
			yield return null;
		}
		while(saveData.getCurrentMysteryData().Questions == null){
			yield return null;
		}
		
		int mystery_id = saveData.getCurrentSelectMysteryID();
		SaveQuestionData[] datas = saveData.getCurrentMysteryData().Questions;
		
		// For mystery ID 0 this gives "main001_terms_checker": the ID plus one, zero-padded to
		// three digits.
		string strChecker = "main" + (mystery_id + 1).ToString("D3") + "_terms_checker";
		GameObject obj = GameObject.Find(strChecker);
		while(obj == null){
			yield return null;
			obj = GameObject.Find(strChecker);
		}
		
		TermsChecker checker = obj.GetComponent<TermsChecker>();
		
		
		foreach(SaveQuestionData data in datas){
			bool isAppear = checker.isAppearQuestion(data.Name);
			bool isLvUp   = checker.isLvUpQuestion(data.Name, data.Level);

			// The level is raised before the unlock test, so the lock state is judged at the new
			// level.
			if(isLvUp){
				data.setLevel(data.Level + 1);
			}
			bool isLock   = ! checker.isUnLockQuestion(data.Name, data.Level);
			
			// Setters are called only when a value changes.
			if(isAppear!=data.isAppear()){
				data.setAppear(isAppear);
			}
			if(isLock!=data.isLock()){
				data.setLock(isLock);
			}
		}
		
		Destroy(this.gameObject);
	}
}

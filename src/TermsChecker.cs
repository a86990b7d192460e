using UnityEngine;
using System.Collections;

/// <summary>
/// The terms on which a mystery's questions appear, level up and unlock, each a story flag of the
/// current mystery (FlagParam). Sits on the main scene's "mainNNN_terms_checker" object.
/// </summary>
public class TermsChecker : MonoBehaviour
{
	[System.Serializable]
	public class QuestionTerms
	{
		public string		Name;
		// Every appear term must apply.
		public FlagParam[]	AppearTerms;
		// The term at index n takes the question from level n to n + 1.
		public FlagParam[]	LvUpTerms;
		// The term at index n unlocks the question at level n.
		public FlagParam[]	UnLockTerms;
	}
	
	public QuestionTerms[] Questions;
	
	public bool isAppearQuestion(string name)
	{
		QuestionTerms terms = getTerms(name);
		return terms != null && System.Array.TrueForAll(terms.AppearTerms, term => term.isApply());
	}
	
	public bool isLvUpQuestion(string name, int level)
	{
		QuestionTerms terms = getTerms(name);
		return terms != null && level < QuestionParam.LevelMax && level < terms.LvUpTerms.Length
			&& terms.LvUpTerms[level].isApply();
	}
	
	public bool isUnLockQuestion(string name, int level)
	{
		QuestionTerms terms = getTerms(name);
		return terms != null && level < terms.UnLockTerms.Length && terms.UnLockTerms[level].isApply();
	}
	
	//----------------------------------debug----------------------------//
	// Each debug call sets the story flag of the question's term as the term asks and stores it, then
	// updates the question's save data by the same rule as QuestionSaveDataUpdate.
	
	public void debugApearQuestion(string name)
	{
		QuestionTerms terms = getTerms(name);
		if(terms != null){
			foreach(FlagParam term in terms.AppearTerms){
				debugApplyTerm(term);
			}
		}
		getQuestionData(name).setAppear(isAppearQuestion(name));
	}
	
	public void debugUnLockQuestion(string name)
	{
		QuestionTerms terms = getTerms(name);
		SaveQuestionData data = getQuestionData(name);
		if(terms != null && data.Level < terms.UnLockTerms.Length){
			debugApplyTerm(terms.UnLockTerms[data.Level]);
		}
		data.setLock(!isUnLockQuestion(name, data.Level));
	}
	
	public void debugLvUpQuestion(string name)
	{
		QuestionTerms terms = getTerms(name);
		SaveQuestionData data = getQuestionData(name);
		if(terms != null && data.Level < terms.LvUpTerms.Length){
			debugApplyTerm(terms.LvUpTerms[data.Level]);
		}
		if(isLvUpQuestion(name, data.Level)){
			data.setLevel(data.Level + 1);
		}
	}
	
	public void debugAllApearQuestion()
	{
		foreach(QuestionTerms terms in Questions){
			debugApearQuestion(terms.Name);
		}
	}
	
	public void debugAllUnLockQuestion()
	{
		foreach(QuestionTerms terms in Questions){
			debugUnLockQuestion(terms.Name);
		}
	}
	
	public void debugAllLvUpQuestion()
	{
		foreach(QuestionTerms terms in Questions){
			debugLvUpQuestion(terms.Name);
		}
	}
	
	void debugApplyTerm(FlagParam term)
	{
		SaveMysteryData data = SaveDataMediator.Instance.getCurrentMysteryData();
		data.setFlag(term.FlagID, term.IsOn);
		data.updateFlagData();
	}
	
	SaveQuestionData getQuestionData(string name)
	{
		return SaveDataMediator.Instance.getCurrentMysteryData().getQuestionData(name);
	}
	
	QuestionTerms getTerms(string name)
	{
		QuestionTerms terms = System.Array.Find(Questions, question => question.Name == name);
		if(terms == null){
			Debug.LogWarning("Question Terms NULL : " + name);
		}
		return terms;
	}
}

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
	
	QuestionTerms getTerms(string name)
	{
		QuestionTerms terms = System.Array.Find(Questions, question => question.Name == name);
		if(terms == null){
			Debug.LogWarning("Question Terms NULL : " + name);
		}
		return terms;
	}
}

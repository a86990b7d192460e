/*
 * Edits the appear, lock and clear state of the current mystery's questions and drives the scene's
 * TermsChecker to match. Start waits for mystery data and takes its Questions array. It then looks
 * up the checker object by a name built from the selected mystery ID. Without that object isMain_
 * turns false, and execute and draw stay idle.
 */
using System.Collections;
using UnityEngine;

public class DebugMenuQuestion : DebugMenuBase {
	private enum eItem
	{
		Name,
		Appear,
		UnLock,
		Clear,
		LvUp,
		Max,
	}
	private SaveDataMediator saveData_;
	private SaveMysteryData mysteryData_;
	private SaveQuestionData[] questionDatas_;
	private SaveQuestionData questionData_;
	private int index_ = 0;
	private TermsChecker checker_;
	private bool isMain_ = true;
	/// <summary>
	/// Clear state per question index, kept only in this menu and not written to save data.
	/// </summary>
	private bool[] isClear_ = new bool[6];

	// 開始
	private void Awake() {
		for( int i = 0; i < 6; i++ ) {
			isClear_[i] = false;
		}
	}

	// コルーチンを挟んで開始
	IEnumerator	Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Question"));

		saveData_ = SaveDataMediator.Instance;
		if( saveData_ )
		{
			mysteryData_ = saveData_.getCurrentMysteryData();
			while( mysteryData_ == null ) {
				yield return null;
				mysteryData_ = saveData_.getCurrentMysteryData();
			}
			questionDatas_ = mysteryData_.Questions;
			// The first question is selected initially.
			questionData_ = questionDatas_[index_];

			// The name is "main" + (ID + 1) as three digits + "_terms_checker"; for example, ID 4
			// gives "main005_terms_checker".
			string strChecker = "main" + (saveData_.getCurrentSelectMysteryID()+1).ToString("D3") +  "_terms_checker";
			GameObject tmpChecker = GameObject.Find( strChecker );
			if( tmpChecker == null) {
				isMain_ = false;
			} else {
				checker_ = tmpChecker.GetComponent<TermsChecker>();
			}
		}
	}
	
	// 実行
	public override void	execute()
	{
		if ( !isMain_ || saveData_==null || mysteryData_ == null) {
			return;
		}

		// 値の変更
		varyInt( (int)eItem.Name, ref index_, 1, 0, questionDatas_.Length - 1);
		questionData_ = questionDatas_[index_];

		string questionName = questionData_.Name;

		// Clear calls appear, unlock and level up in one step, then shows the question appeared and
		// unlocked while Clear is on.
		if( varyBool((int)eItem.Clear, ref isClear_[index_] )) {
			checker_.debugApearQuestion(questionName);
			checker_.debugUnLockQuestion(questionName);
			checker_.debugLvUpQuestion(questionName);
			questionData_.IsAppear = isClear_[index_];
			questionData_.IsLock = !isClear_[index_];
		}
		// IsAppear and IsLock are bound by reference, so varyBool edits the question data
		// directly; the checker is called only when a change is reported.
		if( varyBool((int)eItem.Appear, ref questionData_.IsAppear ) )
		{
			checker_.debugApearQuestion(questionName);
		}
		if( varyBool((int)eItem.UnLock, ref questionData_.IsLock ) )
		{
			checker_.debugUnLockQuestion(questionName);
		}
		// LvUp is a press-only action with no stored value.
		if( isPressCenterButton((int)eItem.LvUp ) ) {
			checker_.debugLvUpQuestion(questionName);
		} 
	}
	
	// 表示する
	public override void	draw()
	{
		if ( !isMain_ || saveData_ == null || mysteryData_ == null) {
			return;
		}
		drawItem( (int)eItem.Name, questionData_.Name );
		drawItem( (int)eItem.Clear, "Clear     : "+isClear_[index_] );
		drawItem( (int)eItem.Appear, "Appear    : "+questionData_.IsAppear );
		drawItem( (int)eItem.UnLock, "Lock      : "+questionData_.IsLock );
		drawItem( (int)eItem.LvUp, "LvUp"); 
	}
}

/*
 * Debug menu page that makes the current mystery's TermsChecker show, unlock or level up all
 * questions. If no checker object is found, execute and draw do nothing.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuAllQuestion : DebugMenuBase
{
	enum eItem
	{
		AllClear,	//全クリアしている状態にする
		AllAppear,	//カードを全て出現させる
		AllUnLock,	//カードを全て解放させる
		AllLvUp,	//カードを全てLvUPする

		Max
	}

	bool isAllClear_;
	bool isAllAppear_;
	bool isAllUnLock_;

	SaveDataMediator saveData_;

	TermsChecker checker_;
	bool isMain_ = true;

	IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "AllQuestion"));
		saveData_ = SaveDataMediator.Instance;
		if (saveData_)
		{
			// The name uses the selected mystery ID plus one as three digits, so ID 4 looks for
			// "main005_terms_checker".
			string strChecker = "main" + (saveData_.getCurrentSelectMysteryID() + 1).ToString("D3") + "_terms_checker";
			GameObject tmpChecker = GameObject.Find( strChecker );
			if( tmpChecker == null )
			{
                isMain_ = false;
			}else{ 
			    checker_ = tmpChecker.GetComponent<TermsChecker>();
            }
		}
		yield break;
	}

	public override void execute()
	{
        if (!isMain_ || (saveData_ == null) )
		{
			return;
		}

		// AllClear runs all three checker actions and copies its value into the appear and unlock
		// toggles. The checker methods take no argument, so each runs the same way whether a
		// toggle went on or off.
		if (varyBool((int)eItem.AllClear, ref isAllClear_))
		{
			checker_.debugAllApearQuestion();
			checker_.debugAllUnLockQuestion();
			checker_.debugAllLvUpQuestion();
			
			isAllAppear_ = isAllClear_;
			isAllUnLock_ = isAllClear_;
		}
		if (varyBool((int)eItem.AllAppear, ref isAllAppear_))
		{
			checker_.debugAllApearQuestion();
		}
		if (varyBool((int)eItem.AllUnLock, ref isAllUnLock_))
		{
			checker_.debugAllUnLockQuestion();
		}

		if (isPressCenterButton((int)eItem.AllLvUp))
		{//所有しているカードを全てLvUpする
			checker_.debugAllLvUpQuestion();
		}
	}

	public override void draw()
	{
        if (!isMain_ || (saveData_ == null) )
		{	//セーブデータが取れないのは即異常。
			return;
		}

		drawItem((int)eItem.AllClear, "AllClear  : " + isAllClear_);
		drawItem((int)eItem.AllAppear, "AllAppear : " + isAllAppear_);
		drawItem((int)eItem.AllUnLock, "AllUnLock : " + isAllUnLock_);
		drawItem((int)eItem.AllLvUp, "AllLvUp");
	}
}

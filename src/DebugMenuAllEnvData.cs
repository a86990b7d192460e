/*
 * Debug menu page with four buttons, each setting one environment flag (appear, playing, clear,
 * new clear) on every mystery of the save slot selected when the page starts. The slot and its
 * mystery keys are read once in Start, so later slot changes or new entries are not picked up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DebugMenuAllEnvData : DebugMenuBase
{
	enum eItem
	{
		AllAppear,
		AllPlaying,
		AllClear,
		AllNewClear,

		Max
	}

	bool isAllAppear_;
	bool isAllPlaying_;
	bool isAllClear_;
	bool isAllNewClear_;

	SaveDataMediator saveData_;
	int slot_;

	List<int> envDataKeys_ = new List<int>();

	IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "AllEnvData"));
		saveData_ = SaveDataMediator.Instance;
		if (saveData_)
		{
			slot_ = saveData_.getSelectSaveSlot();
			envDataKeys_.Clear();
            saveData_.getMysteryEnvDataKeys( ref envDataKeys_ , slot_ );
		}
		yield break;
	}

	public override void execute()
	{
		if (saveData_ == null)
		{
			return;
		}

		// Each press flips the page's own toggle and writes it to every key; saved values are
		// never read, so the first press sets the flag true on all mysteries and the second sets
		// it false.
		if (isPressCenterButton((int)eItem.AllAppear))
		{
			isAllAppear_ = !isAllAppear_;

			foreach (int key in envDataKeys_)
			{
				saveData_.getMysteryEnvData(key, slot_).setAppearFlg(isAllAppear_);
			}
		}
		if (isPressCenterButton((int)eItem.AllPlaying))
		{
			isAllPlaying_ = !isAllPlaying_;

			foreach (int key in envDataKeys_)
			{
				saveData_.getMysteryEnvData(key, slot_).setPlayingFlg(isAllPlaying_);
			}
		}
		if (isPressCenterButton((int)eItem.AllClear))
		{
			isAllClear_ = !isAllClear_;

			foreach (int key in envDataKeys_)
			{
				saveData_.getMysteryEnvData(key, slot_).setClearFlg(isAllClear_);
			}
		}
		if (isPressCenterButton((int)eItem.AllNewClear))
		{
			isAllNewClear_ = !isAllNewClear_;

			foreach (int key in envDataKeys_)
			{
				saveData_.getMysteryEnvData(key, slot_).setNewClearFlg(isAllNewClear_);
			}
		}
	}

	public override void draw()
	{
		if (saveData_ == null)
		{	//セーブデータが取れないのは即異常。
			return;
		}
		drawItemCenterOnly((int)eItem.AllAppear, "AllAppear  : " + isAllAppear_);
		drawItemCenterOnly((int)eItem.AllPlaying, "AllPlaying : " + isAllPlaying_);
		drawItemCenterOnly((int)eItem.AllClear, "AllClear   : " + isAllClear_);
		drawItemCenterOnly((int)eItem.AllNewClear, "AllNewClear: " + isAllNewClear_);
	}
}

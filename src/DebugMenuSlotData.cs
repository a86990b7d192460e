/*
 * Debug page that edits the selected mystery ID and the play time of the currently selected save
 * slot. Start waits, frame by frame, for the SaveDataMediator singleton, and execute and draw do
 * nothing until it is set. A mystery ID change steps past IDs that have no environment data for
 * the slot and is then saved into that slot's game data. A play time change is written with
 * dbgForceSave, then the mediator recounts play time.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuSlotData : DebugMenuBase
{
	private enum eItem
	{
		SelectMysteryID,
		PlayTime_Hour,
		PlayTime_Minute,
		PlayTime_Second,

		Num,
	};


	private SaveDataMediator mediator;

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Num, "Slot"));
		
		while (SaveDataMediator.Instance == null)
		{
			yield return null;
		}
		mediator = SaveDataMediator.Instance;
	}

	public override void execute()
	{
		if (mediator)
		{
			int slot = mediator.getSelectSaveSlot();

			//選択IDの変更
			{
				//シナリオがプレイ可能なわけでは無いときのみ可能
				//呼ばれるタイミングはDebugMenuMysteryListとかの中で行われるが、
				//本来それ以降に呼ばれる予定だったメディエータ再初期化処理が呼ばれない状態でこのSlotMenuのexecuteが実行されるため、
				//MysteryIDだけ書き換えられてしまう用のチェック
				if (mediator.getCurrentMysteryData() == null)
				{
					int ID = mediator.getCurrentSelectMysteryID();
					int oldID = ID;
					// The direction of the change decides which way empty IDs are skipped, e.g.
					// stepping from 5 to 6 with no data for 6 but data for 7 ends on 7.
					if (varyInt((int)eItem.SelectMysteryID, ref ID, 1, -1, 255))
					{
						//上限or下限値での変更か判断
						if (oldID < ID)
						{
							// Upward skipping wraps with modulo 255, e.g. 254 goes to (254 + 1) %
							// 255 = 0, so skipped IDs stay within 0 to 254.
							while (mediator.getMysteryEnvData(ID, slot) == null)
							{
								//nullならば飛ばす
								ID = (ID + 1) % 255;
							}
						}
						else
						{
							// Downward skipping wraps the other way, e.g. 0 goes to (0 - 1 + 255)
							// % 255 = 254.
							while (mediator.getMysteryEnvData(ID, slot) == null)
							{
								//nullならば飛ばす
								ID = (ID - 1 + 255) % 255;
							}
						}
						mediator.getGameData(slot).saveSelectMysteryID(ID);
					}
				}

			}

			SavePlayTime playTime = mediator.getCurrentGameData().getPlayTime();
			int hour = playTime.getHour();
			int minute = playTime.getMinute();
			int second = playTime.getSecond();
			//時間の変更
			if(varyInt((int)eItem.PlayTime_Hour, ref hour, 1, 0, 9999))
			{
				mediator.getCurrentGameData().getPlayTime().dbgForceSave(slot, hour, minute, second);
				mediator.recountPlayTime();
			}
			else if (varyInt((int)eItem.PlayTime_Minute, ref minute, 1, 0, 59))
			{
				mediator.getCurrentGameData().getPlayTime().dbgForceSave(slot, hour, minute, second);
				mediator.recountPlayTime();
			}
			else if (varyInt((int)eItem.PlayTime_Second, ref second, 1, 0, 59))
			{
				mediator.getCurrentGameData().getPlayTime().dbgForceSave(slot, hour, minute, second);
				mediator.recountPlayTime();
			}
		}
	}

	public override void draw()
	{
		if (mediator)
		{
			drawItem((int)eItem.SelectMysteryID, "Mystery Select ID : " + mediator.getCurrentSelectMysteryID());

			SavePlayTime playTime = mediator.getCurrentGameData().getPlayTime();
			drawItem((int)eItem.PlayTime_Hour, "Play Time Hour   : " + playTime.getHour());

			drawItem((int)eItem.PlayTime_Minute, "Play Time Minute : " + playTime.getMinute());

			drawItem((int)eItem.PlayTime_Second, "Play Time Second : " + playTime.getSecond());
		}

	}
}

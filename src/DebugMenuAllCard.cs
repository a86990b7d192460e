/*
 * Debug menu page with one toggle that sets ownership of every card in the current mystery's save
 * data and on each CardSetting from MainSetting.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuAllCard : DebugMenuBase
{
	enum eItem
	{
		AllOwning,

		Max
	}

	bool isAllOwning_;

	SaveDataMediator saveData_;
	SaveMysteryData mysteryData_;
	SaveCardData[] cardDatas_;
	CardSetting[] cards_;

	IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "AllCard"));
		saveData_ = SaveDataMediator.Instance;
		if (saveData_)
		{
			mysteryData_ = saveData_.getCurrentMysteryData();
			// Polls once per frame until a current mystery exists; execute does nothing until
			// then.
			while (mysteryData_ == null)
			{
				yield return null;
				mysteryData_ = saveData_.getCurrentMysteryData();
			}
			cardDatas_ = mysteryData_.Cards;
			cards_ = MainSetting.getCards();
		}
		yield break;
	}

	public override void execute()
	{
		if ((saveData_ == null) || (mysteryData_ == null))
		{
			return;
		}

		// When varyBool returns true, the new isAllOwning_ goes to every save entry and, if the
		// list exists, every CardSetting.
		if (varyBool((int)eItem.AllOwning, ref isAllOwning_))
		{
			foreach (SaveCardData cardData in cardDatas_)
			{
				cardData.setOwning(isAllOwning_);
			}
			if (cards_ != null)
			{
				foreach (CardSetting card in cards_)
				{
					card.setOwning(isAllOwning_, false);
				}
			}
		}
	}

	public override void draw()
	{
		if (saveData_ == null)
		{	//セーブデータが取れないのは即異常。
			return;
		}
		drawItem((int)eItem.AllOwning, "AllOwning: " + isAllOwning_);
	}
}

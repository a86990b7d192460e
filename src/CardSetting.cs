using UnityEngine;
using System.Collections;

/// <summary>
/// A card of the main scene. Its object is named after its SaveCardData in the current mystery data,
/// which holds its owning flag and levels; a change is stored when asked.
/// </summary>
public class CardSetting : MonoBehaviour
{
	SaveCardData getCardData()
	{
		return SaveDataMediator.Instance.getCurrentMysteryData().getCardData(name);
	}

	public bool isOwning()
	{
		return getCardData().isOwning();
	}

	public void setOwning(bool flg, bool save)
	{
		getCardData().setOwning(flg);
		if (save) {
			getCardData().updateSaveData();
		}
	}

	public int getLv(eCardTextType type)
	{
		return getCardData().getLv(type);
	}

	public void setLv(eCardTextType type, int lv, bool save)
	{
		getCardData().setLv(type, lv);
		if (save) {
			getCardData().updateSaveData();
		}
	}
}

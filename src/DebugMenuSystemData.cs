/*
 * Debug page for system save data: choosing the selected slot, marking it used, deleting it and
 * toggling the first-boot flag. All four actions are checked in order within one execute call.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuSystemData : DebugMenuBase
{
	private enum eItem {
		Slot,
		Save,
		Delete,
		FinishFirstBoot,
		
		Max,
	};

	SaveDataMediator saveData_;

	private IEnumerator	Start () {
		yield return StartCoroutine(onStart((int)eItem.Max, "SystemData"));
		// The instance is read once with no wait; if it is null at that point, execute and draw
		// stay inert.
		saveData_ = SaveDataMediator.Instance;
	}

	public override void	execute () {
		if (saveData_ == null) {
			return ;
		}

		int slot = saveData_.getSelectSaveSlot();
		if(varyInt((int)eItem.Slot, ref slot, 1, 0, 2)){
			saveData_.setSelectSaveSlot(slot);
		}
		
		if(isPressCenterButton((int)eItem.Save)){
			// Holds any slot change made earlier in this frame.
			saveData_.saveSlotUseFlg(slot);
		}
		
		if(isPressCenterButton((int)eItem.Delete)){
			// The selected slot is read again here, so a slot change made earlier in this frame is
			// the one deleted.
			saveData_.deleteSlot(saveData_.getSelectSaveSlot());
		}
		
		if(isPressCenterButton((int)eItem.FinishFirstBoot)){
			// Saves the inverse of the current flag, so each press toggles it.
			saveData_.getSystemData().saveFinishFirstBoot(!saveData_.getSystemData().FinishFirstBoot);
		}
	}

	public override void	draw () {
		if (saveData_ == null) {
			return ;
		}
		int slot = saveData_.getSelectSaveSlot();
		string useLabel = (saveData_.isUseSlot(slot)) ? " : USE " : " : ";
		drawItem( (int)eItem.Slot,  "SelectSlot : " + slot + useLabel);
		drawItemCenterOnly( (int)eItem.Save,  "Save");
		drawItemCenterOnly( (int)eItem.Delete,  "Delete");
		drawItemCenterOnly( (int)eItem.FinishFirstBoot,  "Finish First Boot " + saveData_.getSystemData().FinishFirstBoot);
	}
}

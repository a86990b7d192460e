/*
 * Edits marker flags of the current mystery data. One row chooses which marker parameter ID is
 * active, one picks a flag ID from 0 to 63, and one toggles that flag. Start waits for mystery
 * data, fills keys_ with the marker keys, and points keyIndex_ at the key from
 * getTmpMarkerParamID. isMarkerFlagOn takes only a flag index, so switching markers first calls
 * setMarkerParamID and then re-reads the state.
 */
using System.Collections;
using System.Collections.Generic;

public class DebugMenuMarkerFlagData : DebugMenuBase {
	private enum eItem
	{
		MarkerID,
		FlgID,
		Flg,
		Max,
	}
	private SaveDataMediator saveData_;
	private SaveMysteryData mysteryData_;
	private bool isFlgOn_ = false;
	private int index_ = 0;

	private int key_ =0;
	private int keyIndex_ = 0;

	private List<int> keys_ = new List<int>();

	// コルーチンを挟んで開始
	IEnumerator	Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "MarkerFlag"));

		saveData_ = SaveDataMediator.Instance;
		if( saveData_ )
		{
			mysteryData_ = saveData_.getCurrentMysteryData();
			while( mysteryData_ == null ) {
				yield return null;
				mysteryData_ = saveData_.getCurrentMysteryData();
			}
			isFlgOn_ = mysteryData_.isMarkerFlagOn(index_);

			mysteryData_.getMarkerKeys( ref keys_ );
			key_ = mysteryData_.getTmpMarkerParamID();
			// For example, keys {3, 7, 9} with a current ID of 7 give keyIndex_ 1. If the ID is
			// not found, keyIndex_ stays 0 while key_ keeps the unmatched ID until the marker row
			// changes.
			for(int i = 0; i < keys_.Count; i++) {
				if( key_ == keys_[i] ) {
					keyIndex_ = i;
					break;
				}
			}
		}
	}
	
	// 実行
	public override void	execute()
	{
		if ( saveData_==null || mysteryData_ == null) {
			return;
		}

		if( varyInt( (int)eItem.MarkerID, ref keyIndex_, 1, 0, keys_.Count-1 ) )
		{
			// The new key is set and stored through updateLastMarkerParamIDData before isFlagOn_
			// is re-read, so the flag shown belongs to the newly selected marker.
			key_ = keys_[keyIndex_];
			mysteryData_.setMarkerParamID( key_ );
			mysteryData_.updateLastMarkerParamIDData();
			isFlgOn_ = mysteryData_.isMarkerFlagOn(index_);
		}

		// 値の変更
		if( varyInt( (int)eItem.FlgID, ref index_, 1, 0, 63 ) )
		{
			isFlgOn_ = mysteryData_.isMarkerFlagOn(index_);
		}
		
		if( isPressCenterButton( (int)eItem.Flg ) )
		{
			isFlgOn_ = !isFlgOn_;
			mysteryData_.setMarkerFlag(index_, isFlgOn_);
			mysteryData_.updateMarkerFlagData();
		}
	}
	
	// 表示する
	public override void	draw()
	{
		if ( saveData_ == null) {
			return;
		}
		drawItem( (int)eItem.MarkerID, "MarkerID  : "+key_ );
		drawItem( (int)eItem.FlgID, "FlagID    : "+index_ );
		drawItemCenterOnly( (int)eItem.Flg, "Flg       : "+isFlgOn_ );
	}
}

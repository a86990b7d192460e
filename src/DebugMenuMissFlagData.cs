/*
 * Browses and toggles the miss flags of the current mystery data, for flag IDs 0 to 95. Start
 * waits each frame until getCurrentMysteryData returns data, then caches flag 0. execute refreshes
 * the cached state when the ID changes. On a press it flips the state, stores it with setMissFlag,
 * and calls updateMissFlagData.
 */
using System.Collections;

public class DebugMenuMissFlagData : DebugMenuBase {
	private enum eItem
	{
		FlgID,
		Flg,
		Max,
	}
	private SaveDataMediator saveData_;
	private SaveMysteryData mysteryData_;
	private bool isFlgOn_ = false;
	private int index_ = 0;

	// コルーチンを挟んで開始
	IEnumerator	Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "MissFlag"));

		saveData_ = SaveDataMediator.Instance;
		if( saveData_ )
		{
			mysteryData_ = saveData_.getCurrentMysteryData();
			while( mysteryData_ == null ) {
				yield return null;
				mysteryData_ = saveData_.getCurrentMysteryData();
			}
			isFlgOn_ = mysteryData_.isMissFlagOn(index_);
		}
	}
	
	// 実行
	public override void	execute()
	{
		if ( saveData_==null || mysteryData_ == null) {
			return;
		}

		// 値の変更
		if( varyInt( (int)eItem.FlgID, ref index_, 1, 0, 95 ) )
		{
			isFlgOn_ = mysteryData_.isMissFlagOn(index_);
		}
		
		if( isPressCenterButton( (int)eItem.Flg ) )
		{
			isFlgOn_ = !isFlgOn_;
			mysteryData_.setMissFlag(index_, isFlgOn_);
			mysteryData_.updateMissFlagData();
		}
	}
	
	// 表示する
	public override void	draw()
	{
		if ( saveData_ == null) {
			return;
		}
		drawItem( (int)eItem.FlgID, "FlagID    : "+index_ );
		drawItemCenterOnly( (int)eItem.Flg, "Flg       : "+isFlgOn_ );
	}
}

/*
 * Lets a debug user browse and toggle flags of the current mystery save data. Start waits frame by
 * frame until SaveDataMediator returns mystery data, then caches the state of flag 0. execute
 * moves the flag ID and re-reads the cached state; on a press it flips and writes the flag, and
 * another row toggles a faster step. draw shows the three rows.
 */
using System.Collections;

public class DebugMenuFlagData : DebugMenuBase {
	private enum eItem
	{
		FlgID,
		Flg,
		Speed,
		Max,
	}
	private SaveDataMediator saveData_;
	private SaveMysteryData mysteryData_;
	private bool isFlgOn_ = false;
	private int index_ = 0;

	private bool isHighSpeed_ = false;

	// コルーチンを挟んで開始
	IEnumerator	Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Flag"));

		saveData_ = SaveDataMediator.Instance;
		if( saveData_ )
		{
			mysteryData_ = saveData_.getCurrentMysteryData();
			// Polls once per frame until the current mystery data exists. execute stays idle until
			// then.
			while( mysteryData_ == null ) {
				yield return null;
				mysteryData_ = saveData_.getCurrentMysteryData();
			}
			isFlgOn_ = mysteryData_.isFlagOn(index_);
		}
	}
	
	// 実行
	public override void	execute()
	{
		if ( saveData_==null || mysteryData_ == null) {
			return;
		}

		// 値の変更
		if( varyInt( (int)eItem.FlgID, ref index_, isHighSpeed_ ? 100 : 1, 0, 511 ) )
		{
			isFlgOn_ = mysteryData_.isFlagOn(index_);
		}

		if( isPressCenterButton( (int)eItem.Flg ) )
		{
			// The cached state is flipped first and then written. updateFlagData follows every
			// setFlag.
			isFlgOn_ = !isFlgOn_;
			mysteryData_.setFlag(index_, isFlgOn_);
			mysteryData_.updateFlagData();
		}

		if( isPressCenterButton( (int)eItem.Speed ) )
		{
			isHighSpeed_ = !isHighSpeed_;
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
		drawItemCenterOnly( (int)eItem.Speed, "HighSpeed : "+isHighSpeed_ );
	}
}

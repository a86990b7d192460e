/*
 * Works like the mystery flag browser but over the global flag block of the current game data.
 * Start gives up when no SaveDataMediator exists, and waits frame by frame for getGlobalFlag when
 * game data is present. Every other method does nothing until flagData_ is set. Toggling writes
 * through setFlag and then calls saveGlobalFlag on the game data.
 */
using System.Collections;

public class DebugMenuGlobalFlagData : DebugMenuBase {
	private enum eItem
	{
		FlgID,
		Flg,
		Speed,
		Max,
	}
	private SaveDataMediator saveData_;
	private SaveGlobalFlagData flagData_;
	private SaveGameData gameData_;
	private bool isFlgOn_ = false;
	private int index_ = 0;

	private bool isHighSpeed_ = false;

	// コルーチンを挟んで開始
	IEnumerator	Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "GlobalFlag"));

		saveData_ = SaveDataMediator.Instance;
		if( saveData_ == null ) {
			yield break;
		}
		gameData_ = saveData_.getCurrentGameData();
		// With no current game data, flagData_ stays null and the menu stays blank, since Start
		// does not retry.
		if ( gameData_ != null) {
			flagData_ = gameData_.getGlobalFlag();
			while( flagData_ == null ) {
				yield return null;
				flagData_ = gameData_.getGlobalFlag();
			}
			isFlgOn_ = flagData_.isFlagOn(index_);
		}
	}
	
	// 実行
	public override void	execute()
	{
		if ( flagData_ == null ) {
			return;
		}
		// 値の変更
		if( varyInt( (int)eItem.FlgID, ref index_, isHighSpeed_ ? 100 : 1, 0, 511 ) )
		{
			isFlgOn_ = flagData_.isFlagOn(index_);

		}

		if( isPressCenterButton( (int)eItem.Flg ) )
		{
			isFlgOn_ = !isFlgOn_;
			flagData_.setFlag(index_, isFlgOn_);
			// gameData_ is non-null here, because flagData_ is only assigned after gameData_ was
			// checked.
			gameData_.saveGlobalFlag();
		}

		if( isPressCenterButton( (int)eItem.Speed ) )
		{
			isHighSpeed_ = !isHighSpeed_;
		}
	}
	
	// 表示する
	public override void	draw()
	{
		if (flagData_ == null) {
			return;
		}
		drawItem( (int)eItem.FlgID, "FlagID    : "+index_ );
		drawItemCenterOnly( (int)eItem.Flg, "Flg       : "+isFlgOn_ );
		drawItemCenterOnly( (int)eItem.Speed, "HighSpeed : "+isHighSpeed_ );
	}
}

/*
 * Edits BGM and SE volume from two rows once SaveDataMediator and CommonSndPlayer both exist;
 * Start polls each frame for each in turn. The saved option value is the source of each row.
 * execute reads it, varies it, and on a change pushes it to the sound player and saves it. draw
 * displays the saved value.
 */
using System.Collections;

public class DebugMenuOption : DebugMenuBase {
	private enum eItem
	{
		BGM = 0,
		SE,
		Max,
	}
	private SaveDataMediator saveData_;
	private CommonSndPlayer sndPlayer_;

	// コルーチンを挟んで開始
	IEnumerator	Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Option"));
		saveData_ = SaveDataMediator.Instance;
		while( saveData_ == null ) {
			yield return null;
			saveData_ = SaveDataMediator.Instance;
		}
		sndPlayer_ = CommonSndPlayer.Instance;
		while( sndPlayer_ == null ) {
			yield return null;
			sndPlayer_ = CommonSndPlayer.Instance;
		}
	}
	
	// 実行
	public override void	execute()
	{
		if( saveData_ == null || sndPlayer_ == null ) {
			return;
		}
		// 値の変更
		float bgmVolume = saveData_.getSystemData().Option.BGMVolume;
		// The step is 0.01 within 0 to 1, so 100 steps cover the full range.
		if( varyFloat( (int)eItem.BGM, ref bgmVolume, 0.01f, 0.0f, 1.0f ) )
		{
			// Both the maximum and the current volume are set to the new value before it is saved.
			sndPlayer_.setVolumeMax( eAudio.BGM, bgmVolume );
			sndPlayer_.setVolume( eAudio.BGM, bgmVolume );
			saveData_.getSystemData().saveBGMVolume( bgmVolume );
		}
		float seVolume = saveData_.getSystemData().Option.SEVolume;
		if( varyFloat( (int)eItem.SE, ref seVolume, 0.01f, 0.0f, 1.0f ) )
		{
			sndPlayer_.setVolumeMax( eAudio.SE, seVolume );
			sndPlayer_.setVolume( eAudio.SE, seVolume );
			saveData_.getSystemData().saveSEVolume( seVolume );
		}
	}
	
	// 表示する
	public override void	draw()
	{
		if( saveData_ == null || sndPlayer_ == null) {
			return;
		}
		drawItem( (int)eItem.BGM, "BGM Volume : "+ saveData_.getSystemData().Option.BGMVolume );
		drawItem( (int)eItem.SE, "SE  Volume : "+ saveData_.getSystemData().Option.SEVolume );
	}
}

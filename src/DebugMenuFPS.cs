/*
 * Loads or unloads an additive "fps" scene from a single menu row, using the "FPS" object as the
 * handle. Start marks the scene loaded when that object already exists. execute flips isLoaded_ on
 * each press, and draw shows Load or UnLoad to match.
 */
using System.Collections;
using UnityEngine;

public class DebugMenuFPS : DebugMenuBase {
	private enum eItem
	{
		Load,
		Max,
	}
	private GameObject fpsObj_;
	private bool isLoaded_;

	// コルーチンを挟んで開始
	IEnumerator	Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "FPS"));

		fpsObj_ = GameObject.Find("FPS");
		if (fpsObj_ != null) {
			isLoaded_ = true;
		}
	}
	
	// 実行
	public override void	execute()
	{
		if (!isLoaded_) {
			if( isPressCenterButton( (int)eItem.Load ) )
			{
				Application.LoadLevelAdditive("fps");
				fpsObj_ = GameObject.Find("FPS");
				isLoaded_ = true;
				return;
			}
		} else {
			if (isPressCenterButton ((int)eItem.Load)) {
				// Unloading means destroying the root object found by name; a later press loads
				// the scene again.
				GameObject.Destroy(fpsObj_);
				isLoaded_ = false;
				return;
			}
		}


	}
	
	// 表示する
	public override void	draw()
	{
		if (!isLoaded_) {
			drawItemCenterOnly ((int)eItem.Load, "Load" );
		} else {
			drawItemCenterOnly ((int)eItem.Load, "UnLoad" );
		}
	}
}

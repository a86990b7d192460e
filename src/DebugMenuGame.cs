/*
 * Provides four rows for stop and time-scale settings once Global.Instance exists; Start polls
 * each frame until it does. EnableStopTrigger is edited in place by reference. Time.timeScale is
 * copied to a local, varied, and written back only when a change is reported.
 */
using System.Collections;
using UnityEngine;

public class DebugMenuGame : DebugMenuBase {
	private enum eItem
	{
		UseStop = 0,
		TimeScale,
		TimeScaleMax,
		TimeScaleDefault,
		Max,
	}

	private Global glo;

	// コルーチンを挟んで開始
	IEnumerator	Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Game"));

		glo = Global.Instance;
		while (glo == null) {
			yield return null;
			glo = Global.Instance;
		}
	}

	// 実行
	public override void	execute()
	{
		if (glo)
		{
			// ストップ判定
			varyBool( (int)eItem.UseStop, ref glo.EnableStopTrigger );

			// タイムスケールを変更
			float timeScaleMin = 0.0f;
			// The same value is applied by the Set Time.Scale Max row.
			float timeScaleMax = 99.99999f; // Max値は変わらない
			float timeScaleValue = Time.timeScale;

			// The step is 0.1 within 0 to 99.99999; a value of 0 stops Unity's scaled time.
			if( varyFloat( (int)eItem.TimeScale, ref timeScaleValue, 0.1f, timeScaleMin, timeScaleMax ) )
			{
				Time.timeScale = timeScaleValue;
			}
			if( isPressCenterButton( (int)eItem.TimeScaleMax ) )
			{
				Time.timeScale = timeScaleMax;
			}
			if( isPressCenterButton( (int)eItem.TimeScaleDefault ) )
			{
				// A scale of 1 is Unity's normal speed.
				Time.timeScale = 1;
			}
		}
	}
	
	// 表示する
	public override void	draw()
	{
		if (glo)
		{
			drawItem( (int)eItem.UseStop, "Enable Stop Trigger : "+glo.EnableStopTrigger );
			drawItem( (int)eItem.TimeScale, "Time.Scale : "+Time.timeScale );
			drawItemCenterOnly( (int)eItem.TimeScaleMax, "Set Time.Scale Max" );
			drawItemCenterOnly( (int)eItem.TimeScaleDefault, "Set Time.Scale Default" );
		}
	}
}

/*
 * Debug page with one item that sets the limit of the timer obtained from MainSetting.getTimer.
 * The edited value is passed to DebugSetLimit only when varyFloat reports a change.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuTimer : DebugMenuBase
{
	enum eItem
	{
		Limit,
		Max,
	};

	/// <summary>
	/// Holds the edited value; draw shows timer_.getLimit() instead, so the label reflects what the
	/// timer reports.
	/// </summary>
	public float DebugLimit = 60.0f;

	private Timer timer_ = null;

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Timer"));
		timer_ = MainSetting.getTimer();
	}

	public override void execute()
	{
		if (timer_ == null)
		{
			return;
		}
		if (varyFloat((int)eItem.Limit, ref DebugLimit, 1.0f, 0.0f, 9999.0f)) 
		{
			timer_.DebugSetLimit(DebugLimit);
		}
	}

	public override void draw()
	{
		if (timer_ == null)
		{
			return;
		}
		drawItem((int)eItem.Limit, "Limit : " + timer_.getLimit());
	}
}

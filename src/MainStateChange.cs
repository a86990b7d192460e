using UnityEngine;
using System.Collections;

/// <summary>
/// An event of the main scene that moves it to another state.
/// </summary>
public class MainStateChange : EventItemBase
{
	public eMainState NextState;

	public override IEnumerator play(GameObject obj)
	{
		MainStateMng.setState(NextState);
		yield break;
	}
}

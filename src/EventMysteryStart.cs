using UnityEngine;
using System.Collections;

/// <summary>
/// The case menu's Start button: stores the chosen case as the slot's selected mystery, so the scene
/// change that follows opens it.
/// </summary>
public class EventMysteryStart : EventItemBase
{
	MysterySetting mystery_;
	
	public void setSelectMystery(MysterySetting mystery)
	{
		mystery_ = mystery;
	}
	
	public override IEnumerator play(GameObject obj)
	{
		SaveDataMediator.Instance.getCurrentGameData().saveSelectMysteryID(mystery_.getMysteryID());
		yield break;
	}
}

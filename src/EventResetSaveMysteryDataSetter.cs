/*
 * As an item event, play drops the mediator's current mystery data and then yields one frame.
 */
using UnityEngine;
using System.Collections;

public class EventResetSaveMysteryDataSetter : EventItemBase
{
    //アイテムイベント再生関数
    public override IEnumerator play(GameObject obj)
    {
		SaveDataMediator.Instance.resetCurrentMsteryData();
		yield return null;
    }
}

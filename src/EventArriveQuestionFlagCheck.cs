/*
 * Branches an event on one saved flag: the current mystery environment data is read in Awake, or
 * on first play if it was not ready then. Its IsArriveQuestion value is compared with this
 * component's, and a match plays SuccessEvent while a mismatch plays FailureEvent, each awaited
 * through EventPlayer.
 */
using UnityEngine;
using System.Collections;

public class EventArriveQuestionFlagCheck : EventItemBase
{	
	public bool IsArriveQuestion = false;
	public EventItemBase SuccessEvent;
	public EventItemBase FailureEvent;
	
	SaveMysteryEnvData			envData_;			
	
	// Use this for initialization
	void Awake () 
	{
		if( SaveDataMediator.Instance )
		{
			envData_ = SaveDataMediator.Instance.getCurrentMysteryEnvData();
			if( envData_ == null )
			{
				Debug.LogError("CurrentEnvData NULL !!!");
			}
		}
		
		if( SuccessEvent == null && FailureEvent == null )
		{
			Debug.LogWarning("Not Set Event" + gameObject.name);
		}
	}
	
    public override IEnumerator play(GameObject obj)
    {
		// 成功かどうか
		bool isSuccess = true;
		
		// Awake finds no data when the save data is created after this object, so it is read here.
		if( envData_ == null )
		{
			envData_ = SaveDataMediator.Instance.getCurrentMysteryEnvData();
		}
		// Only equality matters, so with IsArriveQuestion left false an environment whose flag is
		// also false counts as success.
		if( envData_.IsArriveQuestion != IsArriveQuestion )
		{
			isSuccess = false;
		}
		
		if( isSuccess )
		{
			// An unset branch is skipped, so play then finishes at once.
			if( SuccessEvent != null )
			{
			    yield return EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.callPlayEvent(this.gameObject, SuccessEvent));
			}
		}
		else
		{
			if( FailureEvent != null )
			{
	    		yield return EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.callPlayEvent(this.gameObject, FailureEvent));
			}
		}
	}
}

/*
 * Branches an event on the stored state of a chosen mystery. Awake reads the environment data for
 * MysteryID in the selected save slot, and play compares its four flags with the values set here.
 * Success needs all four to match, and missing data counts as failure.
 */
using UnityEngine;
using System.Collections;

public class EventEnvDataCheck : EventItemBase
{	
	public int MysteryID;
	public bool IsClear = false;
	public bool IsNewClear = false;
	public bool IsAppear = false;
	public bool IsPlaying = false;
	public EventItemBase SuccessEvent;
	public EventItemBase FailureEvent;
	
	SaveMysteryEnvData envData_ = null;
	
	
	// Use this for initialization
	void Awake () 
	{
		if( SaveDataMediator.Instance )
		{
			int selectedSlot = SaveDataMediator.Instance.getSelectSaveSlot();
			
		    // Data is read once here, so a slot or flag change made later is not seen by later
		    // plays.
		    envData_ = SaveDataMediator.Instance.getMysteryEnvData( MysteryID , selectedSlot );
		}
		
		if( SuccessEvent == null && FailureEvent == null )
		{
			Debug.LogWarning("Not Set Event" + gameObject.name);
		}
	}
	
    public override IEnumerator play(GameObject obj)
    {
		/// StartFlag調べる
		bool isSuccess = true;
		
		/// データがない場合は失敗したとみなす
		if( envData_ == null )
		{
			isSuccess = false;
		}
		else
		{
			if( envData_.IsAppear != IsAppear )
			{
				isSuccess = false;
			}
			
			if( envData_.IsPlaying != IsPlaying )
			{
				isSuccess = false;
			}
			
			if( envData_.IsClear != IsClear )
			{
				isSuccess = false;
			}
			
			if( envData_.IsNewClear != IsNewClear )
			{
				isSuccess = false;
			}
		}
		
		if( isSuccess )
		{
		    // The chosen event is passed on with no null check, so both SuccessEvent and
		    // FailureEvent need to be assigned.
		    yield return EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.callPlayEvent(this.gameObject, SuccessEvent));
		}
		else
		{
    		yield return EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.callPlayEvent(this.gameObject, FailureEvent));
		}
	}
}

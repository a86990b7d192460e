/*
 * Plays the first-boot event list once. play blocks all icons and runs FirstBootEvents through
 * EventPlayer if the system data shows first boot unfinished, then marks it finished and unblocks.
 */
using UnityEngine;
using System.Collections;



public class EventPlayFirstBoot : EventItemBase
{
	public GameObject[] FirstBootEvents;
	
	// Use this for initialization
	void Awake ()
	{
		if(FirstBootEvents == null){
			Debug.LogError("Not Set FirstBootEvents !");
		}
	}
	

	SaveDataMediator medi_ = null;
	SaveSystemData system_ = null;
	/// <summary>
	/// Waits frame by frame for the mediator singleton, then caches its system data, which play
	/// reads.
	/// </summary>
	IEnumerator Start ()
	{
		medi_ = SaveDataMediator.Instance;
		while(medi_ == null){
			yield return null;
			medi_ = SaveDataMediator.Instance;
		}
		
		system_ = medi_.getSystemData();
	}
	
	public override IEnumerator play(GameObject obj)
	{
		BlockAllIcon.Instance.block(true);
		
		if(!system_.FinishFirstBoot){
			yield return EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.startAutoEvent(FirstBootEvents));
			
			system_.saveFinishFirstBoot(true);
		}
		
		BlockAllIcon.Instance.block(false);
	}
}

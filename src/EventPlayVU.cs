/*
 * Plays VUEvents with icons blocked when the mediator reports a higher release version; Start
 * waits for the mediator singleton that play uses.
 */
using UnityEngine;
using System.Collections;



public class EventPlayVU : EventItemBase
{
	public GameObject[] VUEvents;
	
	// Use this for initialization
	void Awake ()
	{
		if(VUEvents == null){
			Debug.LogError("Not Set VUEvents !");
		}
	}
	

	SaveDataMediator medi_ = null;
	IEnumerator Start ()
	{
		medi_ = SaveDataMediator.Instance;
		while(medi_ == null){
			yield return null;
			medi_ = SaveDataMediator.Instance;
		}
	}
	
	public override IEnumerator play(GameObject obj)
	{
		BlockAllIcon.Instance.block(true);
		
		if(medi_.isReleaseVersionUp()){
			yield return EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.startAutoEvent(VUEvents));
			
			// Storing the current ReleaseVersion makes isReleaseVersionUp false on later plays, so
			// the events run once per increase.
			medi_.saveReleaseVersion( medi_.ReleaseVersion );
		}
		
		BlockAllIcon.Instance.block(false);
	}
}

/*
 * Shows the save indicator briefly. It is a singleton kept across scenes: it waits for EventPlayer
 * and the mediator, then hides itself and marks setup, which the mediator's setup waits on. After
 * that, show and showForce run a timed display.
 */
using UnityEngine;
using System.Collections;

public class SaveIcon : MonoBehaviour 
{
	public float ShowingTime = 0.5f;
	
	//内部管理 -----------------------------
	bool	isShow_;
	bool	isSetuped_;
	
	
	
	
	// Singleton instance for this class
	private static SaveIcon instance_ = null;
	// Accessor for the _instance member.
	public static SaveIcon Instance
	{
		get { return instance_; }
	}
	
	// Use this for initialization
	void Awake () {
		
		
		if (instance_ == null) {
			instance_ = this;
			// Persist instance between scenes.
			DontDestroyOnLoad(this);
		} else {
			Destroy(this.gameObject);
		}
	}
	
	IEnumerator Start()
	{
		while(EventPlayer.Instance==null){
			yield return 0;
		}
		
		while(SaveDataMediator.Instance==null){
			yield return 0;
		}
	
		
		// Once inactive, this object cannot run coroutines, so show_ is started on EventPlayer
		// instead.
		gameObject.SetActiveRecursively(false);
		
		isSetuped_ = true;
	}
	
	public bool IsSetup()
	{
		return isSetuped_;
	}
	
	public void show()
	{
		if(isShow_){
			return;
		}
		
		// Both setups must be done; show also skips the title screen and search-criminal mode,
		// which showForce does not check.
		if(!isSetuped_ || !SaveDataMediator.Instance.isEndSetup()){
			return;
		}
		
		if(MainStateMng.getState() == eMainState.Title){
			return;
		}
		
		if(MainStateMng.isSearchCriminalMode()){
			return;
		}
		
		SaveMysteryEnvData envData = SaveDataMediator.Instance.getCurrentMysteryEnvData();
		
		
		if(MainStateMng.getState() == eMainState.Prolougue2 && !envData.IsArriveQuestion){
			EventPlayer.Instance.StartCoroutine(show_());
			return;
		}
		
		EventPlayer.Instance.StartCoroutine(show_());
	}
	
	public void showForce()
	{
		if(isShow_){
			return;
		}
		
		if(!isSetuped_ || !SaveDataMediator.Instance.isEndSetup()){
			return;
		}

		EventPlayer.Instance.StartCoroutine(show_());
	}

	public bool IsShow()
	{
		return isShow_;	
	}
	
	IEnumerator show_()
	{
		isShow_ = true;

		gameObject.SetActiveRecursively(true);
		
		float startTime = Time.time;

		// With the default 0.5, the object stays active for about half a second of game time.
		while( (Time.time - startTime) < ShowingTime){
			yield return 0;
		}	
		
		
		gameObject.SetActiveRecursively(false);
		isShow_ = false;
	}

	

}

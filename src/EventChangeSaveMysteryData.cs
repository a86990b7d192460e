/*
 * Applies save-data changes chosen by inspector flags when the event plays, then updates the save
 * date. Each Set flag decides whether its paired Is value is written, and the other flags each
 * trigger one change to the current mystery data or environment data. The mediator is cached in
 * Start, so play relies on Start having run first.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MR/Event/Save/ChangeData")]
public class EventChangeSaveMysteryData : EventItemBase
{
	const int DETECTIVE_POWER_MINUS_GET_ADVICE = 5;
	const int DETECTIVE_POWER_MINUS_TIME_UP = 2;
	const int DETECTIVE_POWER_MINUS_GIVE_UP = 2;
	
	public bool SetPlaying;
	public bool IsPlaying;
	public bool SetClear;
	public bool IsClear;
	public bool SetDirty;
	public bool IsDirty;
	public bool SetArriveQuestion;
	public bool IsArriveQuestion;
	public bool AddBreakNum = false;
	public bool SavePlayTime = false;
	public bool Pro2Collect = false;
	public bool Pro2GetAdvice = false;
	public bool Pro2SpotTimeUp = false;
	public bool Pro2GiveUp = false;
	
	SaveMysteryData			mysteryData_;
    SaveDataMediator saveData_ = null;

	// Use this for initialization
	void Start () 
	{
	    saveData_  = SaveDataMediator.Instance;
	}
	
    public override IEnumerator play(GameObject obj)
    {
		mysteryData_ = saveData_.getCurrentMysteryData();
		SaveMysteryEnvData mysteryEnv = saveData_.getCurrentMysteryEnvData();
		
		if( SetClear )
		{
			// The new-clear flag is raised only on a false-to-true change, so clearing an already
			// cleared mystery does not mark it new again.
			if( !mysteryEnv.IsClear && IsClear )
			{
				mysteryEnv.setNewClearFlg(true);
			}
			
			if( IsClear ) SaveIcon.Instance.showForce();
	        
			mysteryEnv.setClearFlg( IsClear );								
		}
		
		if( SetPlaying )
		{
			mysteryEnv.setPlayingFlg( IsPlaying );
		}
		
		if( SetDirty )
		{
			mysteryData_.setDirtyFlg( IsDirty );
		}
		
		if( SetArriveQuestion )
		{
			mysteryEnv.setArriveQuestionFlg( IsArriveQuestion );			
		}
		
		if( AddBreakNum )
		{
			mysteryData_.addBreakNum( 1 );
		}
		
		if( SavePlayTime )
		{
			saveData_.savePlayTime();
		}
		
		if( Pro2Collect )
		{
			mysteryData_.setPro2Collect( true );
		}
		
		if( Pro2GetAdvice )
		{			
			// The flags are independent and add up, e.g. advice plus give-up adds 5 + 2 = 7 in one
			// play.
			mysteryData_.addDetectiveMinusNum( DETECTIVE_POWER_MINUS_GET_ADVICE );
		}
		
		if( Pro2SpotTimeUp )
		{
			mysteryData_.addDetectiveMinusNum( DETECTIVE_POWER_MINUS_TIME_UP );
		}
		
		if( Pro2GiveUp )
		{
			mysteryData_.addDetectiveMinusNum( DETECTIVE_POWER_MINUS_GIVE_UP );
		}
		
		// The save date is updated on every play, even when no flag is set.
		saveData_.getCurrentGameData().saveDate();
		
        yield return null;
	}
}

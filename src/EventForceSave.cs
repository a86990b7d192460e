/*
 * Writes current game and mystery progress to save storage on demand. It stops with a warning if
 * the mediator, the mystery data or the game data is missing; otherwise it updates the save date,
 * stores global flags, then updates all mystery data.
 */
using UnityEngine;
using System.Collections;

public class EventForceSave : EventItemBase
{
    public override IEnumerator play(GameObject obj)
    {
		var saveData = SaveDataMediator.Instance;
		
		if( saveData == null )
		{
			Debug.LogWarning( "Failed EventForceSave SaveData Null!" );
			yield break;
		}
		
		var mysteryData = SaveDataMediator.Instance.getCurrentMysteryData();
		
		if( mysteryData == null )
		{
			Debug.LogWarning( "Failed EventForceSave SaveMysteryData Null!" );
			yield break;
		}
		
		var gameData = SaveDataMediator.Instance.getCurrentGameData();
		
		if( gameData == null )
		{
			Debug.LogWarning( "Failed EventForceSave SaveGameData Null!" );
			yield break;
		}
		
		// 大域フラグの保存
		gameData.saveDate();
		gameData.saveGlobalFlag();
		
		// シナリオ進行度保存処理実施。
		mysteryData.updateAllData();	
		
        yield break;
	}
}

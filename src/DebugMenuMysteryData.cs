/*
 * Shows the selected save slot, mystery ID and file number, and edits the current mystery's state
 * and counters. Start waits for SaveDataMediator and reads MysteryIDConverter once. execute and
 * draw fetch the current mystery data afresh every frame, so they follow whichever mystery is
 * current. Each counter is copied out and varied within its own range. On a change it is written
 * with its setter and then an update call that passes a bit enum value and a width. Heart state,
 * sub ID and the Pro2 toggle call only their setters.
 */
using System.Collections;

using UnityEngine;

public class DebugMenuMysteryData : DebugMenuBase {
	/// <summary>
	/// Rows SlotID, MysteryID and FileNo are display-only and never handled in execute; Num is the
	/// row count given to onStart.
	/// </summary>
	private enum eItem
	{
		SlotID,
		MysteryID,
		FileNo,
		StartState,
		HeartState,
		SubID,
		Pro2Collect,
		CollectNum,
		AnswerNum,
		DetectiveMinus,
		BreakNum,
		SleepNum,
		MaxChainCollectNum,
		CurrentChainCollectNum,
		Num,
	}
	private SaveDataMediator mediator;
	private MysteryIDConverter converter;
	
	// コルーチンを挟んで開始
	IEnumerator	Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Num, "MysteryData"));

		while( SaveDataMediator.Instance == null ) {
			yield return null;
		}
		mediator = SaveDataMediator.Instance;
		// The converter may be null; draw then omits the FileNo row but still shows the others.
		converter = MysteryIDConverter.Instance;
	}

	// 実行
	public override void	execute()
	{
		if( mediator )
		{
			SaveMysteryData mysteryData = mediator.getCurrentMysteryData();
			if( mysteryData != null ) {
				eMainState state = mysteryData.StartState;
				int changeValue = 0;
				// changeValue restarts at 0 every frame, so the number itself is discarded and
				// only the change report matters. Any reported change flips Question to Spot;
				// Spot, or any other state, becomes Question.
				if( varyInt( (int)eItem.StartState, ref changeValue, 1, 0, 999 ) )
				{
					if( state==eMainState.Question ) {
						state = eMainState.Spot;
					} else {
						state = eMainState.Question;
					}
					mysteryData.setStartState( state );
					// 内部データ更新
					mysteryData.updateMysteryData( SaveMysteryData.eBit.State, 4 );
				}
				// Heart state is edited as its integer value from 0 to 14 and cast back to
				// TalkParam.eFigureState.
				int	heartState = (int)mysteryData.HeartState;
				if( varyInt( (int)eItem.HeartState, ref heartState, 1, 0, 14 ) )
				{
					mysteryData.setHeartState((TalkParam.eFigureState)heartState);
				}
				int subID = mysteryData.SubID;
				// The sub ID is limited to 0 or 1.
				if( varyInt( (int)eItem.SubID, ref subID, 1, 0, 1 ) )
				{
					mysteryData.setSubID(subID);
				}
				if( isPressCenterButton( (int)eItem.Pro2Collect ) ) 
				{
					// Pro2Collect is a press toggle with no update call after the setter.
					mysteryData.setPro2Collect( !mysteryData.Pro2Collect );
				}
				int collectNum = mysteryData.CollectNum;
				// Collect, answer and detective-minus counts are written to evaluation block 1;
				// answer count is the only one allowed up to 255.
				if( varyInt( (int)eItem.CollectNum, ref collectNum, 1, 0, 127 ) )
				{
					mysteryData.setCollectNum(collectNum);
					mysteryData.updateEvaluationData1( SaveMysteryData.eEvaluationBit1.CollectNum, 7 );
				}
				int answerNum = mysteryData.AnswerNum;
				if( varyInt( (int)eItem.AnswerNum, ref answerNum, 1, 0, 255 ) )
				{
					mysteryData.setAnswerNum(answerNum);
					mysteryData.updateEvaluationData1( SaveMysteryData.eEvaluationBit1.AnswerNum, 8 );
				}
				int minus = mysteryData.DetectiveMinus;
				if( varyInt( (int)eItem.DetectiveMinus, ref minus, 1, 0, 31 ) )
				{
					mysteryData.setDetectiveMinusNum(minus);
					mysteryData.updateEvaluationData1( SaveMysteryData.eEvaluationBit1.DetectiveMinus, 5 );
				}
				int breakNum = mysteryData.BreakNum;
				// Break, sleep and both chain counts are written to evaluation block 2; break and
				// sleep are limited to 0 to 27.
				if( varyInt( (int)eItem.BreakNum, ref breakNum, 1, 0, 27 ) )
				{
					mysteryData.setBreakNum(breakNum);
					mysteryData.updateEvaluationData2( SaveMysteryData.eEvaluationBit2.BreakNum, 5 );
				}
				int sleepNum = mysteryData.SleepNum;
				if( varyInt( (int)eItem.SleepNum, ref sleepNum, 1, 0, 27 ) )
				{
					mysteryData.setSleepNum(sleepNum);
					mysteryData.updateEvaluationData2( SaveMysteryData.eEvaluationBit2.SleepNum, 5 );
				}
				int maxChainCollectNum = mysteryData.MaxChainCollectNum;
				if( varyInt( (int)eItem.MaxChainCollectNum, ref maxChainCollectNum, 1, 0, 127 ) )
				{
					// The max chain count is written through DBG_setMaxChainCollectNum, unlike the
					// other counters' plain setters.
					mysteryData.DBG_setMaxChainCollectNum(maxChainCollectNum);
					mysteryData.updateEvaluationData2( SaveMysteryData.eEvaluationBit2.MaxChainCollectNum, 7 );
				}
				int currentChainCollectNum = mysteryData.CurrentChainCollectNum;
				if( varyInt( (int)eItem.CurrentChainCollectNum, ref currentChainCollectNum, 1, 0, 127 ) )
				{
					mysteryData.setCurrentChainCollectNum(currentChainCollectNum);
					mysteryData.updateEvaluationData2( SaveMysteryData.eEvaluationBit2.CurrentChainCollectNum, 7 );
				}
			}
		}
	}
	
	// 表示する
	public override void	draw()
	{
		if( mediator )
		{
			int slot = mediator.getSelectSaveSlot();
			int id = mediator.getCurrentSelectMysteryID();
			drawItemCenterOnly( (int)eItem.SlotID, "Now Slot ID "+ slot );
			drawItemCenterOnly( (int)eItem.MysteryID, "Now SelectMysteryID "+ id );
			if( converter ) {
				drawItemCenterOnly( (int)eItem.FileNo, "Now FileNo "+ converter.getFileID( id ) );
			}
			SaveMysteryData mysteryData = mediator.getCurrentMysteryData();
			if( mysteryData != null ) {
				drawItem( (int)eItem.StartState, "Start State " + mysteryData.StartState );
				drawItem( (int)eItem.HeartState, "Heart State " + mysteryData.HeartState );
				drawItem( (int)eItem.SubID, "Sub ID " + mysteryData.SubID );
				drawItemCenterOnly( (int)eItem.Pro2Collect, "Pro2 Collect " + mysteryData.Pro2Collect );
				drawItem( (int)eItem.CollectNum, "Collect Num " + mysteryData.CollectNum );
				drawItem( (int)eItem.AnswerNum, "Answer Num " + mysteryData.AnswerNum );
				drawItem( (int)eItem.DetectiveMinus, "Detective Minus Num " + mysteryData.DetectiveMinus );
				drawItem( (int)eItem.BreakNum, "Break Num " + mysteryData.BreakNum );
				drawItem( (int)eItem.SleepNum, "Sleep Num " + mysteryData.SleepNum );
				drawItem( (int)eItem.MaxChainCollectNum, "MaxChainCollect Num " + mysteryData.MaxChainCollectNum );
				drawItem( (int)eItem.CurrentChainCollectNum, "CurrentChainCollect Num " + mysteryData.CurrentChainCollectNum );
			}
		}
	}
}

/*
 * Debug menu page for one mystery's environment save data in the selected slot. The focused
 * mystery is picked by ID or by file number, and MysteryIDConverter keeps the two in step in both
 * directions. Each flag item flips the stored value on press, and the two rank items step through
 * ranks 0 to 4. The data is looked up again every frame, so a slot change or a newly created entry
 * shows up at once.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuEnvMysteryData : DebugMenuBase
{
	enum eItem
	{
		MysteryID,
		FileNo,

		Apper,
		Playing,
		Clear,
		NewClear,
		OncePlayed,
		ArriveQuestion,
		PrevRank,
		Rank,

		Num
	}

	SaveDataMediator mediator;
	MysteryIDConverter converter;

	int selectID;
	int fileNo;

	IEnumerator Start()
	{
		yield return StartCoroutine( onStart( (int)eItem.Num , "Mystery Env" ));
        // Waits for the save mediator, then focuses on the mystery it reports as selected.
        while (SaveDataMediator.Instance == null)
        {
            yield return null;
        }
		mediator = SaveDataMediator.Instance;

		selectID = mediator.getCurrentSelectMysteryID();

		converter = MysteryIDConverter.Instance;
        fileNo = converter.getFileID(selectID);
	}

	public override void execute()
	{
        int work_select_id = selectID;
        // The ID is clamped to 0 through 200, and the file number is
        // refreshed to match.
        if ((converter) && varyInt((int)eItem.MysteryID, ref work_select_id, 1, 0, 200))
        {
            selectID = work_select_id;
            fileNo = converter.getFileID(selectID);
		}

		// The file number runs from -1 to 200; changing it recomputes selectID through
		// getMysteryID, the reverse of the conversion above.
		int nWorkFileNo = fileNo;
		if( (converter) && varyInt( (int)eItem.FileNo , ref nWorkFileNo , 1 , -1 , 200 ) )
		{
			fileNo = nWorkFileNo;
			selectID = converter.getMysteryID( fileNo );
		}

		if( mediator )
		{
			int mysterySlot = mediator.getSelectSaveSlot();
            SaveMysteryEnvData data = mediator.getMysteryEnvData( selectID, mysterySlot );
			if( data != null )
			{
				// Each toggle reads the currently saved value and writes its opposite.
				if(isPressCenterButton( (int)eItem.Apper ) )
				{
					data.setAppearFlg( !data.IsAppear );
				}
				if(isPressCenterButton( (int)eItem.Playing ) )
				{
					data.setPlayingFlg( !data.IsPlaying );
				}
				if(isPressCenterButton( (int)eItem.Clear ) )
				{
					data.setClearFlg( !data.IsClear );
				}
				if(isPressCenterButton( (int)eItem.NewClear ) )
				{
					data.setNewClearFlg( !data.IsNewClear );
				}
				if(isPressCenterButton( (int)eItem.OncePlayed ) )
				{
					data.setOnePlayedFlg( !data.IsOncePlayed );
				}
                if (isPressCenterButton((int)eItem.ArriveQuestion))
                {
                    data.setArriveQuestionFlg(!data.IsArriveQuestion);
                }
                // Ranks are stepped as ints 0 to 4 and cast back to eRank only when varyInt
                // returns true.
                int val = (int)data.PrevRank;
                if (varyInt((int)eItem.PrevRank, ref val, 1, 0, 4))
                {
                    data.setPrevRank((eRank)val, true);
                }
                val = (int)data.Rank;
                if (varyInt((int)eItem.Rank, ref val, 1, 0, 4))
                {
                    data.setRank((eRank)val, true);
                }
            }
		}
	}

	public override void draw()
	{
		drawItem((int)eItem.MysteryID	, "Focus MysteryID " + selectID);
		if( converter )
		{
			// The file number shown is recomputed from selectID instead of being read from fileNo.
			drawItem((int)eItem.FileNo	, "Focus FileNo " + converter.getFileID(selectID) );
		}
		if( mediator )
		{
			int mysterySlot = mediator.getSelectSaveSlot();
			SaveMysteryEnvData data = mediator.getMysteryEnvData( selectID , mysterySlot );
			if( data != null )
			{
				drawItemCenterOnly( (int)eItem.Apper	, "IsApper "			+ data.IsAppear );
				drawItemCenterOnly( (int)eItem.Playing	, "IsPlaying "			+ data.IsPlaying );
				drawItemCenterOnly( (int)eItem.Clear	, "IsClear "			+ data.IsClear );
				drawItemCenterOnly( (int)eItem.NewClear	, "IsNewClear "			+ data.IsNewClear );
				drawItemCenterOnly( (int)eItem.OncePlayed, "IsOncePlayed "		+ data.IsOncePlayed );
				drawItemCenterOnly( (int)eItem.ArriveQuestion, "IsArriveQuestion "	+ data.IsArriveQuestion );
				drawItem( (int)eItem.PrevRank, "PrevRank " + data.PrevRank );
				drawItem( (int)eItem.Rank, "Rank " + data.Rank );
			}
			else
			{
				// Without data for this ID and slot, one line is drawn in the Apper row and the
				// other items draw nothing.
				drawItemCenterOnly( (int)eItem.Apper	, "No Save Data" );
			}
		}
	}
}

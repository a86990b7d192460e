using UnityEngine;
using System.Collections;

public class DebugMenuBlockAllIcon : DebugMenuBase 
{
	enum eItem
	{
		Load,

		Max
	}

	GameObject dbgBlockAllIcon;
	
	void Awake()
	{
	}

	IEnumerator Start()
	{
		yield return StartCoroutine( onStart( (int)eItem.Max , "BlockAllIcon" ) );
		dbgBlockAllIcon = GameObject.Find( "BlockAllIcon_dbg" );
	}

	public override void execute()
	{
		if( dbgBlockAllIcon == null )
		{
			// One button toggles: it loads the overlay scene when no overlay object is found, and
			// destroys the object otherwise. The load completes at the end of the frame, so the
			// object is looked for on every frame that has none.
			if( isPressCenterButton((int)eItem.Load) )
			{
				Application.LoadLevelAdditive( "block_all_icon" );
			}
			dbgBlockAllIcon = GameObject.Find( "BlockAllIcon_dbg" );
		}else{
			if( isPressCenterButton((int)eItem.Load) )
			{
				Destroy( dbgBlockAllIcon );
				dbgBlockAllIcon = null;
			}
		}
	}

	public override void draw()
	{
		if( dbgBlockAllIcon == null )
		{
			drawItemCenterOnly((int)eItem.Load	, "Load"	);
		}else{
			drawItemCenterOnly((int)eItem.Load	, "Unload"	);
		}
	}
}

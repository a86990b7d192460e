/*
 * Shows the locally stored release version and edits it from one row within 0 to 999. Start waits
 * for SaveDataMediator. execute reads the version every frame and saves any change through
 * saveReleaseVersion, so the row always reflects the stored value.
 */
using System.Collections;

public class DebugMenuReleaseVersion : DebugMenuBase {
	private enum eItem
	{
		ReleaseVersion = 0,
		Num	,
	}

	private SaveDataMediator mediator;

	// コルーチンを挟んで開始
	IEnumerator	Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Num, "Release Version"));

		while( SaveDataMediator.Instance == null ) {
			yield return null;
		}
		mediator = SaveDataMediator.Instance;
	}

	// 実行
	public override void	execute()
	{
		if( mediator )
		{
			int version = mediator.getLocalReleaseVersion();
			if( varyInt( (int)eItem.ReleaseVersion,  ref version, 1, 0, 999 ) )
			{
				mediator.saveReleaseVersion( version );
			}
		}
	}
	
	// 表示する
	public override void	draw()
	{
		if( mediator )
		{
			drawItem( (int)eItem.ReleaseVersion, "Release Version : " + mediator.getLocalReleaseVersion() );
		}
	}
}

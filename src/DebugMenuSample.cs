/*
 * Fills a menu with seven integer rows (0 to 200) and eight boolean rows. Row IDs come from array
 * positions rather than eItem names: integers use 0 to 6 and booleans 7 to 14. eItem.Max registers
 * 15 rows. Each label starts with a fixed 20-character digit string followed by its array index.
 */
using System.Collections;

public class DebugMenuSample : DebugMenuBase {
	private enum eItem
	{
		item1 = 0,
		item2,
		item3,
		item4,
		item5,
		item6,
		item7,
		item8,
		item9,
		item10,
		item11,
		item12,
		item13,
		item14,
		item15,
		Max,
	}

	// 選択番号
	int[] counts_= new int[7];

	// フラグ
	bool[] flgs_ = new bool[8];


	// コルーチンを挟んで開始
	IEnumerator	Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Sample"));
	}
	
	// 実行
	public override void	execute()
	{
		for( int i = 0; i < counts_.Length; i++ ) {
			varyInt( i, ref counts_[i], 1, 0, 200 );
		}
		for( int i = 0; i < flgs_.Length; i++ ) {
			// Boolean rows are offset by counts_.Length, so flgs_[0] sits on row 7.
			varyBool( i+counts_.Length, ref flgs_[i] );
		}
	}
	
	// 表示する
	public override void	draw()
	{
		for( int i = 0; i < counts_.Length; i++ ) {
			drawItem( i, "12345678901234567890"+ i + " : "+ counts_[i] );
		}
		for( int i = 0; i < flgs_.Length; i++ ) {
			drawItem( i+counts_.Length, "12345678901234567890"+ i + " : "+ flgs_[i] );
		}
	}
}

/*
 * Edits the cards returned by MainSetting.getCards. One row picks a card by index, one toggles
 * ownership, and five rows set the level of each text type. isMain_ is set only when Start finds
 * at least one card; otherwise execute and draw stay idle.
 */
using System.Collections;

public class DebugMenuMainCard : DebugMenuBase {
	private enum eItem
	{
		Name,
		Owning,
		TextLv,
		TitleLv,
		NameLv,
		AgeLv,
		CategoryLv,
		Max,
	}

	private CardSetting[] cards_;
	private CardSetting card_;
	private bool	isMain_ = false;
	
	private int index_ =0;
	
	// コルーチンを挟んで開始
	IEnumerator	Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Card"));
		
		cards_ = MainSetting.getCards();
		if( cards_ != null && cards_.Length > 0 ) {
			card_ = cards_[index_];
			isMain_ = true;
		}
	}
	
	// 実行
	public override void	execute()
	{
		if( !isMain_ ) {
			return;
		}
		varyInt( (int)eItem.Name, ref index_, 1, 0, cards_.Length-1 );
		// card_ is re-read every frame whether or not the index changed, so the rows below always
		// act on the card being displayed.
		card_ = cards_[index_];
		
		bool changeFlg = card_.isOwning();
		// 値の変更
		if( varyBool( (int)eItem.Owning, ref changeFlg ) )
		{
			card_.setOwning(changeFlg, true);
		}

		// 全テキストのレベルを変更する
		for( int i = 0; i < (int)eCardTextType.Max; ++i )
		{
			eCardTextType type = (eCardTextType)i;
			int changeLvValue = card_.getLv(type);
			if( varyInt( (int)eItem.TextLv+i, ref changeLvValue, 1, 0, 5 ) ) {
				card_.setLv(type, changeLvValue, true);
			}
		}
	}
	
	// 表示する
	public override void	draw()
	{
		if( !isMain_ ) {
			return;
		}
		drawItem( (int)eItem.Name, card_.gameObject.name );
		drawItem( (int)eItem.Owning, "Owning    : "+card_.isOwning() );
		drawItem( (int)eItem.TextLv, "TextLv    : "+card_.getLv(eCardTextType.Text) );
		drawItem( (int)eItem.TitleLv, "TitleLv   : "+card_.getLv(eCardTextType.Title) );
		drawItem( (int)eItem.NameLv, "NameLv    : "+card_.getLv(eCardTextType.Name) );
		drawItem( (int)eItem.AgeLv, "AgeLv     : "+card_.getLv(eCardTextType.Age) );
		drawItem( (int)eItem.CategoryLv, "CategoryLv: "+card_.getLv(eCardTextType.Category) );
	}
}

/*
 * Debug menu page for one card of the current mystery's save data at a time: the Name item steps
 * through the cards, and the other items edit that card's ownership and its text levels.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuCardData : DebugMenuBase 
{
	enum eItem
	{
		Name,

		Owning,
		TextLv,
		TitleLv,
		NameLv,
		AgeLv,
		CategoryLv,

		Max
	}

	SaveDataMediator saveData_;
	SaveMysteryData mysteryData_;
	SaveCardData[] cardDatas_;
	SaveCardData cardData_;

	int index_;

	IEnumerator Start()
	{
		yield return StartCoroutine( onStart((int)eItem.Max, "Card" ) );
		saveData_ = SaveDataMediator.Instance;
		if( saveData_ )
		{
			mysteryData_ = saveData_.getCurrentMysteryData();
			while (mysteryData_ == null)
			{
				yield return null;
				mysteryData_ = saveData_.getCurrentMysteryData();
			}
			cardDatas_ = mysteryData_.Cards;
			if( cardDatas_ != null && cardDatas_.Length > 0 )
			{
				cardData_ = cardDatas_[ index_ ];
			}else{
				// An empty or missing card array becomes null, which keeps execute and draw
				// inactive for the rest of the page's life.
				cardDatas_ = null;
			}
		}
		yield break;
	}

	public override void execute()
	{
		if( (saveData_ == null) || (mysteryData_ == null) || cardDatas_ == null )
		{
			return;
		}

		// The index is held within 0 to Length-1, and the card is fetched again every frame from
		// it.
		varyInt ( (int)eItem.Name , ref index_ , 1 , 0 , cardDatas_.Length - 1 );
		cardData_ = cardDatas_[ index_ ];

		varyBool ( (int)eItem.Owning , ref cardData_.IsOwning );
		// Item TextLv + i edits level type i, so the eItem order from TextLv to CategoryLv must
		// match eCardTextType; levels run 0 to 5 and are written back only when varyInt returns
		// true.
		for( int i = 0 ; i < (int)eCardTextType.Max ; ++i )
		{
			eCardTextType type = (eCardTextType)i;
			int val = cardData_.getLv( type );
			if( varyInt(	(int)eItem.TextLv + i , ref val , 1 , 0 , 5 ) )
			{
				cardData_.setLv( type , val );
			}
		}
	}

	public override void draw()
	{
		if( (saveData_ == null) || (mysteryData_ == null) || cardDatas_ == null )
		{	//セーブデータが取れないのは即異常。
			return;
		}
		drawItem( (int)eItem.Name		, cardData_.Name );
		drawItem( (int)eItem.Owning		, "Owning    : " + cardData_.IsOwning);
		drawItem( (int)eItem.TextLv		, "TextLv    : " + cardData_.getLv( eCardTextType.Text ) );
		drawItem( (int)eItem.TitleLv	, "TitleLv   : " + cardData_.getLv( eCardTextType.Title ) );
		drawItem( (int)eItem.NameLv		, "NameLv    : " + cardData_.getLv( eCardTextType.Name ) );
		drawItem( (int)eItem.AgeLv		, "AgeLv     : " + cardData_.getLv( eCardTextType.Age ) );
		drawItem( (int)eItem.CategoryLv	, "CateLv    : " + cardData_.getLv( eCardTextType.Category ) );
	}
}

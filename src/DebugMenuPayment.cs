/*
 * Debug front end for in-app purchases. It can buy a typed or listed product ID, restore, consume
 * all, and toggle the recorded purchase flag for a payment index. Start reads MessageResource,
 * waits for SaveDataMediator, and caches its system data. Purchases and restores run as coroutines
 * from EventStartPayment and EventStartRestore. bLoading_ is set when one starts and cleared once
 * neither reports activity; Wait then keeps draw on "Requesting" for a few frames.
 */
using System.Collections;

public class DebugMenuPayment : DebugMenuBase {
	private enum eItem
	{
		FreeProductID = 0,
		FreeBuy,
		ShowPaymentInfo,
		BuyPaymentInfo,
		Restore,
		ConsumeAll,
		Index,
		Flag,
		Max,
	}

	private SaveDataMediator medi_;
	private SaveSystemData systemData_;
	private MessageResource msgRes_;

	private bool bLoading_ = false;
	private int Wait = 0;
	private int index_ = 0;

	private string productID_ = string.Empty;

	// コルーチンを挟んで開始
	IEnumerator	Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "Payment"));

		msgRes_ = MessageResource.Instance;

		medi_ = SaveDataMediator.Instance;
		while( medi_ == null ) {
			yield return null;
			medi_ = SaveDataMediator.Instance;
		}
		systemData_ = SaveDataMediator.Instance.getSystemData();
	}
	
	// 実行
	public override void	execute()
	{	
		//payment rection
		if( bLoading_ == true ) {
			// Wait is decremented in draw before it is compared, so 10 here gives nine more
			// "Requesting" frames (9 down to 1) before the full menu returns.
			if( EventStartRestore.isRestore() == false && EventStartPayment.isPayment() == false )
			{
	        	bLoading_ = false;
				Wait = 10;
	   		}
		}

		// The free text field for a product ID typed by hand.
		varyString((int)eItem.FreeProductID, ref productID_);

		// At most one action in this chain runs per frame, in the order listed; the index row is
		// handled only when no earlier row was pressed.
		if ( isPressCenterButton((int)eItem.FreeBuy) )
		{
			bLoading_ = true;
			// A free product ID is bought with index -1, while listed purchases pass index_ with
			// that entry's ProductID.
			StartCoroutine( EventStartPayment.payment(medi_, msgRes_, -1, productID_) );
		}
		else if ( isPressCenterButton((int)eItem.Restore) )
		{
			bLoading_ = true;
			StartCoroutine( EventStartRestore.restore(medi_, msgRes_) );
		}
		else if ( isPressCenterButton((int)eItem.BuyPaymentInfo) )
		{
			bLoading_ = true;
			StartCoroutine( EventStartPayment.payment(medi_, msgRes_, index_, Global.Instance.getPaymentInfo( index_ ).ProductID) );
		}
		else if ( varyInt((int)eItem.Index, ref index_, 1, 0, Global.Instance.getPaymentInfoNum() - 1) )
		{
			// Changing the index copies that entry's ProductID into the free text field.
			productID_ = Global.Instance.getPaymentInfo( index_ ).ProductID;
		}
		else if ( isPressCenterButton((int)eItem.ConsumeAll) )
		{
			CallPayment.consumeAll();
		}

		// The state is read before the press is handled, so a press inverts what was stored:
		// buyMystery when it was not bought, sellMystery when it was.
		bool isBought = systemData_.getPaymentData().isBuy( index_ );
		if ( isPressCenterButton((int)eItem.Flag) )
		{
			if( isBought == false ) {
				medi_.buyMystery( index_ );
			} else {
				medi_.sellMystery( index_ );
			}
		}
	}
	
	// 表示する
	public override void	draw()
	{
		// While loading, the short-circuit skips the decrement. Once idle, Wait falls to zero or
		// below and the else branch resets it to 0 each frame.
		if( bLoading_ || (Wait-=1) > 0 )
		{
			drawItemCenterOnly((int)eItem.FreeProductID, "Requesting");
		}
		else
		{
			Wait = 0;	
			drawItemCenterOnly((int)eItem.FreeProductID, string.Empty, eItemType.TextField);
			drawItemCenterOnly((int)eItem.FreeBuy, "Buy Free ProductID"); 
			drawItemCenterOnly((int)eItem.ShowPaymentInfo, "Payment Info[" + Global.Instance.getPaymentInfo(index_).ProductID + "]"); 
			drawItemCenterOnly((int)eItem.BuyPaymentInfo, "Buy Payment Info"); 
			drawItemCenterOnly((int)eItem.Restore, "Restore");
			drawItemCenterOnly((int)eItem.ConsumeAll, "ConsumeAll");
			drawItem((int)eItem.Index, "Index : " + index_.ToString());
			drawItemCenterOnly((int)eItem.Flag, "Buy : " + systemData_.getPaymentData().isBuy(index_));
		}
	}
}

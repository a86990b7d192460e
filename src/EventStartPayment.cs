using UnityEngine;
using System.Collections;

/// <summary>
/// A purchase through the store's billing plug-in (CallPayment). Only a purchase the store confirms
/// unlocks the product's pack (SaveDataMediator.buyMystery).
/// </summary>
public class EventStartPayment
{
	static bool isPayment_ = false;

	// True while a purchase runs.
	public static bool isPayment()
	{
		return isPayment_;
	}

	/// <summary>
	/// Buys the product; index is its entry in Global's payment infos, or -1 to find it by productID.
	/// </summary>
	public static IEnumerator payment(SaveDataMediator mediator, MessageResource messages, int index, string productID)
	{
		isPayment_ = true;
		if (CallPayment.payment(productID)) {
			buy(mediator, index < 0 ? getPaymentIndex(productID) : index);
		} else {
			Debug.Log("Not Purchased : " + productID);
		}
		isPayment_ = false;
		yield break;
	}

	public static void buy(SaveDataMediator mediator, int index)
	{
		if (index < 0) {
			Debug.LogWarning("Not Payment Product");
			return;
		}
		mediator.buyMystery(index);
	}

	// -1 when no payment info has the product.
	public static int getPaymentIndex(string productID)
	{
		Global global = Global.Instance;
		for (int i = 0; i < global.getPaymentInfoNum(); i++) {
			if (global.getPaymentInfo(i).ProductID == productID) {
				return i;
			}
		}
		return -1;
	}
}

// Stand-in for the store's billing plug-in (CallPayment). No store is reached and it answers unpaid: a
// purchase is not made, nothing is restored and consumeAll has nothing owned to consume. Only a test's
// own call setting ConfirmPurchase makes the store confirm the purchases asked for from then on.
using System.Collections.Generic;

public static class CallPayment
{
	public static bool ConfirmPurchase;

	static readonly List<string> owned_ = new List<string>();

	// Asks the store to buy the product; true when the store confirms the purchase.
	public static bool payment(string productID)
	{
		if (ConfirmPurchase && !owned_.Contains(productID)) {
			owned_.Add(productID);
		}
		return ConfirmPurchase;
	}

	// The products the store has on record as bought.
	public static string[] restore()
	{
		return owned_.ToArray();
	}

	// Consumes every owned product, so that it can be bought again.
	public static void consumeAll()
	{
		owned_.Clear();
	}
}

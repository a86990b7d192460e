using UnityEngine;
using System.Collections;

/// <summary>
/// Restores the purchases the store's billing plug-in (CallPayment) has on record: each one unlocks
/// its product's pack again.
/// </summary>
public class EventStartRestore
{
	static bool isRestore_ = false;

	// True while a restore runs.
	public static bool isRestore()
	{
		return isRestore_;
	}

	public static IEnumerator restore(SaveDataMediator mediator, MessageResource messages)
	{
		isRestore_ = true;
		foreach (string productID in CallPayment.restore()) {
			EventStartPayment.buy(mediator, EventStartPayment.getPaymentIndex(productID));
		}
		isRestore_ = false;
		yield break;
	}
}

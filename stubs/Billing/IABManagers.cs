// Stand-in for IABManagers (Google Play in-app billing plug-in). No store here: every purchase
// answers "not paid" through purchaseFailedEvent, unless a test sets TestPaymentSucceeds.
using System;
using UnityEngine;

public class IABManagers
{
	public static readonly IABManagers IAB = new IABManagers();

	/// <summary>For tests only: when true, purchases succeed. The game never sets it.</summary>
	public static bool TestPaymentSucceeds;

	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string, string> purchaseFailedEvent;

	public void PurchaseProduct(string productId)
	{
		if (TestPaymentSucceeds) {
			Debug.Log("[billing] purchase " + productId + ": paid");
			if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId);
		} else {
			Debug.Log("[billing] purchase " + productId + ": not paid");
			if (purchaseFailedEvent != null) purchaseFailedEvent(productId, "not paid");
		}
	}
}

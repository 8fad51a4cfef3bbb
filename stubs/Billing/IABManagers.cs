// Stand-in for IABManagers (Google Play in-app billing plug-in). No store here: every purchase
// answers "not paid".
using UnityEngine;

public class IABManagers
{
	public static readonly IABManagers IAB = new IABManagers();

	public void PurchaseProduct(string productId)
	{
		Debug.Log("[billing] purchase " + productId + ": not paid");
	}
}

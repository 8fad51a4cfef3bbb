using UnityEngine;
using System;

/// <summary>
/// Pay-on-the-web panel ("Web", InterfaseManager.ShowWeb). OK opens the payment page for this
/// player's account in the browser, as the menu's site buttons do with Application.OpenURL; the
/// gold then comes from the server. Shown and hidden by moving it on and off screen.
/// </summary>
public class pnl_Web_Pay : MonoBehaviour
{
	public const string PAY_URL = "http://pay.example/pay/?user=";

	private BasicControl b_ok;
	private BasicControl b_close;

	void Awake()
	{
		b_ok = (BasicControl)transform.FindChild("B_Ok").GetComponent("BasicControl");
		b_ok.addEventListener("button_click", ButtonClickHandler);
		b_close = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
		b_close.addEventListener("button_click", ButtonClickHandler);

		transform.localPosition = new Vector3(-10000, 0, 0);
	}

	private void ButtonClickHandler(object target, EventArgs args)
	{
		if (target == b_ok)
		{
			Application.OpenURL(PAY_URL + Uri.EscapeDataString(Manager.PlayerManager._PlayerData.name));
			transform.localPosition = new Vector3(-10000, 0, 0);
		}
		else if (target == b_close)
		{
			transform.localPosition = new Vector3(-10000, 0, 0);
		}
	}

	public void Show()
	{
		transform.localPosition = new Vector3(0, 0, -690);
	}
}

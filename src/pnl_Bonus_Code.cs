using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Bonus code entry ("BinusCode", opened by the menu's B_Code button). OK sends the typed code to
/// the server on the promotions operation (SendBonus, key 1 = 2 "bonus code", key 2 = the code;
/// GetAkciye sends key 1 = 1); the server's answer comes back as a server message. Shown and
/// hidden by moving it on and off screen.
/// </summary>
public class pnl_Bonus_Code : MonoBehaviour
{
	private BasicControl b_ok;
	private BasicControl b_close;
	private UIInput i_code;

	void Awake()
	{
		b_ok = (BasicControl)transform.FindChild("B_Ok").GetComponent("BasicControl");
		b_ok.addEventListener("button_click", ButtonClickHandler);
		b_close = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
		b_close.addEventListener("button_click", ButtonClickHandler);

		i_code = (UIInput)transform.FindChild("Input").GetComponent("UIInput");

		transform.localPosition = new Vector3(-10000, 0, 0);
	}

	private void ButtonClickHandler(object target, EventArgs args)
	{
		if (target == b_ok)
		{
			string code = i_code.text.Trim();
			// An empty code is not sent; the panel stays open.
			if (code == string.Empty) return;

			Dictionary<byte, object> msg = new Dictionary<byte, object>();
			msg.Add(1, 2);
			msg.Add(2, code);
			ServerInit.photonServer.SendBonus(msg);
			transform.localPosition = new Vector3(-10000, 0, 0);
		}
		else if (target == b_close)
		{
			transform.localPosition = new Vector3(-10000, 0, 0);
		}
	}

	public void Show()
	{
		i_code.text = string.Empty;
		transform.localPosition = new Vector3(0, 0, -690);
	}
}

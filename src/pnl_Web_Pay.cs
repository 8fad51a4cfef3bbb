using UnityEngine;
using System;

/// <summary>
/// Pay-on-the-web panel ("Web", InterfaseManager.ShowWeb). Shown and hidden by moving it on and off
/// screen; its close button hides it.
/// </summary>
public class pnl_Web_Pay : MonoBehaviour
{
	private BasicControl b_close;

	void Awake()
	{
		b_close = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
		b_close.addEventListener("button_click", ButtonClickHandler);

		transform.localPosition = new Vector3(-10000, 0, 0);
	}

	private void ButtonClickHandler(object target, EventArgs args)
	{
		if (target == b_close)
		{
			transform.localPosition = new Vector3(-10000, 0, 0);
		}
	}

	public void Show()
	{
		transform.localPosition = new Vector3(0, 0, -690);
	}
}

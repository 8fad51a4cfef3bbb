using UnityEngine;
using System;
using Utilit;

/// <summary>
/// Server and game message box ("PushMsg" under the menu, battle and farm roots). It is shown by
/// moving it to x 0 and hidden by moving it to x -10000; InterfaseManager reads x != 0 as "free",
/// so a new Init simply replaces the text of the message on screen.
/// </summary>
public class pnl_PushMsg : MonoBehaviour
{
	private BasicControl b_close;
	private UILabel l_text;

	void Awake()
	{
		b_close = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
		b_close.addEventListener("button_click", ButtonClickHandler);

		l_text = (UILabel)transform.FindChild("Label").GetComponent("UILabel");

		// Starts hidden, so the first Init is what brings it on screen.
		transform.localPosition = new Vector3(-10000, 0, 0);
	}

	private void ButtonClickHandler(object target, EventArgs args)
	{
		if (target == b_close)
		{
			transform.localPosition = new Vector3(-10000, 0, 0);
		}
	}

	/// <summary>
	/// Shows text as given.
	/// </summary>
	public void Init(string text)
	{
		l_text.text = text;
		// In front of the other panels (the menu popups use z -250 to -690).
		transform.localPosition = new Vector3(0, 0, -750);
	}

	/// <summary>
	/// Shows the localized text of key, e.g. "upgrade.upgrade_not_rm".
	/// </summary>
	public void Init2(string key)
	{
		Init(Localizer.GetText(key));
	}
}

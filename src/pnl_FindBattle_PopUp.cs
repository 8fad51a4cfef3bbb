using UnityEngine;
using System;
using Utilit;

/// <summary>
/// "Searching for a battle" popup ("BattleMenu/BGPopUp"). Show is called right before the search
/// request (GetFindOponent) is sent; isBattleFind stays true until the player cancels here (or
/// the off-menu cancels on quit), and the left menu, farm and character popups read it to block
/// what can't be done while searching. The server's FIND_OPONENT answer loads the battle map;
/// when the menu scene is loaded again Awake clears the flag.
/// </summary>
public class pnl_FindBattle_PopUp : MonoBehaviour
{
	public static bool isBattleFind = false;

	private BasicControl b_cancel;
	private UILabel l_text;
	private float startTime;

	void Awake()
	{
		isBattleFind = false;

		b_cancel = (BasicControl)transform.FindChild("B_Cancel").GetComponent("BasicControl");
		b_cancel.addEventListener("button_click", ButtonClickHandler);

		l_text = (UILabel)transform.FindChild("Label").GetComponent("UILabel");

		transform.localPosition = new Vector3(-10000, 0, 0);
	}

	private void ButtonClickHandler(object target, EventArgs args)
	{
		if (target == b_cancel && isBattleFind)
		{
			// Search id 0 tells the server to stop searching, as pnl_Off_Menu does on quit.
			ServerInit.photonServer.GetFindOponent(0);
			isBattleFind = false;
		}
	}

	public void Show()
	{
		isBattleFind = true;
		startTime = Time.time;
		transform.localPosition = new Vector3(0, 0, -300);
		UpdateText();
	}

	void Update()
	{
		if (isBattleFind)
		{
			UpdateText();
		}
		else if (transform.localPosition.x == 0)
		{
			// Cancelled here or elsewhere.
			transform.localPosition = new Vector3(-10000, 0, 0);
		}
	}

	/// <summary>
	/// Search text and the time searched so far, e.g. "...\n01:05".
	/// </summary>
	private void UpdateText()
	{
		TimeSpan t = TimeSpan.FromSeconds((int)(Time.time - startTime));
		l_text.text = Localizer.GetText("global.find_battle_text") + "\n" + string.Format("{0:00}:{1:00}", (int)t.TotalMinutes, t.Seconds);
	}
}

/*
 * Info popup that shows a message about one of the player's premium bonuses, the server and local
 * time, or farm room statistics. Start caches the caption, body and background widgets and moves
 * the panel and the check object far off screen. Show picks a builder from the TypeInfoMsg; the
 * builder fills the labels, moves the panel to the origin and sets the background size. The close
 * button hides the panel again by moving it back off screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;
using Manager;
using Parsers;
using Utilit;
using Models;

public enum TypeInfoMsg { INF_BATTLE = 0, INF_PR1 = 1, INF_PR2 = 2, INF_PR3 = 3, INF_TIME = 4, INF_FATM = 5 }

public class pnl_Info_Msg : MonoBehaviour
{
	/// <summary>
	/// Set on every Show call, even when the chosen type ends up showing nothing.
	/// </summary>
	public TypeInfoMsg last_show;

	public BasicControl b_close;
	private UILabel label;
	private UILabel text;

	public Transform check;
	private	UISprite bg_sprite;

	void Start()
	{
		b_close = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
		b_close.addEventListener(BasicControl.BUTTON_CLICK, ButtonClickHandler);

		label = (UILabel)transform.FindChild("Capt").GetComponent("UILabel");
		text = (UILabel)transform.FindChild("text").GetComponent("UILabel");

		bg_sprite = transform.FindChild("Bg").GetComponent<UISprite>();

		// Visibility is handled through localPosition only: x of -10000 hides the panel and x of 0
		// shows it.
		transform.localPosition = new Vector3(-10000, 0, -300);
		check.localPosition = new Vector3(0, -10000, 0);
	}

	private void ButtonClickHandler (System.Object target, EventArgs args) 
	{
		if (target == b_close) transform.localPosition = new Vector3(-10000, 0, -300);
	}

	#region Show By Type

	public void Show(TypeInfoMsg t)
	{
		last_show = t;

		// A premium case needs a positive index; with 0 or below, and for INF_BATTLE, the panel is
		// left where it was.
		if (t == TypeInfoMsg.INF_PR1 && PlayerManager._PlayerData.curent_basic > 0) 
		{
			ShowPR1(PlayerManager._PlayerData.curent_basic, PlayerManager._PlayerData.curent_basic_time);
		}
		else if (t == TypeInfoMsg.INF_PR2 && PlayerManager._PlayerData.curent_up > 0) 
		{
			ShowPR1(PlayerManager._PlayerData.curent_up, PlayerManager._PlayerData.curent_up_time);
		}
		else if (t == TypeInfoMsg.INF_PR3 && PlayerManager._PlayerData.curent_master > 0) 
		{
			ShowPR1(PlayerManager._PlayerData.curent_master, PlayerManager._PlayerData.curent_master_time);
		}
		else if (t == TypeInfoMsg.INF_TIME)
		{
			ShowTime();
		}
		else if (t == TypeInfoMsg.INF_FATM)
		{
			ShowFarm();
		}
	}

	private void ShowPR1(int up, string up_time)
	{
		// The stored premium value is used directly as an index into BankParser.premium_list.
		mdl_Premium p = BankParser.premium_list[up];

		label.text = Localizer.GetText("bank.premium_lbl") + " " + p.name;

		string t1 = Localizer.GetText("bank.bank_premium_add");
		t1 = t1.Replace("%UP%", GetUpTxt(p.effect));

		string t2 = Localizer.GetText("bank.bank_premium_time");
		t2 = t2.Replace("%TIME%", up_time);
		// [ff5858]...[-] is NGUI color markup, so only the expiry line is tinted red.
		text.text = t1 + "\n[ff5858]" + t2 + "[-]";

		transform.localPosition = new Vector3(0, 0, -300);
		bg_sprite.transform.localScale = new Vector3(350, 280, 1);
		check.localPosition = new Vector3(0, -10000, 0);
	}

	private void ShowTime()
	{
		label.text = "Time Zone";

		string t = Localizer.GetText("global.server_time");
		// The localized text must contain a comma: the part before it labels the server time and
		// the part after it labels the device's local time.
		string[] ts = t.Split(',');

		// server_time must match dd.MM.yyyy HH:mm:ss exactly or ParseExact throws; only hours and
		// minutes are shown.
		DateTime ds = System.DateTime.ParseExact(PlayerManager.server_time, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
		string t1 = ts[0] + " " + ds.ToString("HH:mm") + " GMT";

		string t2 = ts[1] + " " + DateTime.Now.ToString("HH:mm");

		text.text = t1 + "\n" + t2;

		transform.localPosition = new Vector3(0, 0, -300);
		bg_sprite.transform.localScale = new Vector3(350, 280, 1);
		check.localPosition = new Vector3(0, -10000, 0);
	}

	private void ShowFarm()
	{
		label.text = Localizer.GetText("farm.farm_info_msg");
		text.text = string.Empty;

		if (ServerStatusManager.msrs.farm_room_stat.Count > 0)
		{
			foreach(KeyValuePair<int, int> e in ServerStatusManager.msrs.farm_room_stat)
			{
				// Each entry becomes one line: the template with %DPZ% replaced by the key,
				// followed directly by the value.
				string t = Localizer.GetText("farm.farm_info_msg_dpz");
				t = t.Replace("%DPZ%", e.Key.ToString());
				t = t + e.Value + "\n";

				text.text += t;
			}
		}
		else
		{
			text.text = Localizer.GetText("farm.farm_info_msg_no_get");
		}

		transform.localPosition = new Vector3(0, 0, -300);
		bg_sprite.transform.localScale = new Vector3(350, 280, 1);
		// Only the farm view brings the check object into view.
		check.localPosition = new Vector3(0, 0, 0);
	}

	#endregion 

	#region Help

	/// <summary>
	/// Starts with a newline and adds one line for each positive bonus in effect[0] to effect[4],
	/// so effect needs at least five entries. For example, {10, 0, 5, 0, 0} gives +10 with the
	/// experience text and +5 with the master text.
	/// </summary>
	public static string GetUpTxt(float[] effect)
	{
		string txt = "\n";
		if (effect [0] > 0)
				txt += "+" + effect [0] + Localizer.GetText ("bank.bank_up_txt_exp2") + "\n";
		if (effect [1] > 0)
				txt += "+" + effect [1] + Localizer.GetText ("bank.bank_up_txt_gold2") + "\n";
		if (effect [2] > 0)
				txt += "+" + effect [2] + Localizer.GetText ("bank.bank_up_txt_master2") + "\n";
		if (effect [3] > 0)
				txt += "+" + effect [3] + Localizer.GetText ("bank.bank_up_txt_up2") + "\n";
		if (effect[4] > 0)
			txt += "+" + effect[4] + Localizer.GetText("bank.bank_up_txt_rank2") + "\n";
		return txt;
	}

	#endregion
}

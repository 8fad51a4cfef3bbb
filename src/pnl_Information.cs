/*
 * Top information bar showing the player's name, level, currencies, rank icon, active premium
 * icons, server clock and counters of users found for battles and farm. OnEnable subscribes to
 * PlayerManager and ServerStatusManager events and OnDisable removes the same handlers. The
 * handlers refresh labels, lay out the premium icons and expire premiums whose end time the server
 * clock has reached. Icon clicks open the pnl_Info_Msg or pnl_Info_Msg2 popups found under this
 * object. When a counter rises or new mail arrives, a static flag is set, and Update turns it into
 * a blinking coroutine with an optional sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using Manager;
using Parsers;
using Utilit;
using Models;

public class pnl_Information : Pnl_Basic
{
	public BasicControl b_pr_1;
	public BasicControl b_pr_2;
	public BasicControl b_pr_3;
	public BasicControl b_farm_info;
	public BasicControl b_battle_info;
	public BasicControl b_time_info;
	public BasicControl b_mails;

	/// <summary>
	/// These counters and flags are static, so every instance shares them; Start resets only
	/// last_count and isNewFinder.
	/// </summary>
	private static int last_count = 0;
	private static int last_farm_count = 0;

	private static bool isNewFinder = false;
	private static bool isFarmFinder = false;
	public static bool isNewMailFinder = false;

	static UILabel l_time = null;

	private UILabel playerText;
	private UILabel rm_txt;
	private UILabel bm_txt;
	
	/// <summary>
	/// The widget references are static so that the static IsCheckEndPremium can move them, which
	/// means it can only run after Start has filled them.
	/// </summary>
	private static UILabel name_txt;

	private static UILabel user_find_count;
	private static UILabel user_farm_count;

	//Prem icon
	private static UISprite p_basic;
	private static UISprite p_up;
	private static UISprite p_master;

	private static UISprite p_rank;
	private static UISprite p_user;
	private static UISprite p_farm;
	public static BasicControl b_palyer_info;

	//======================================
	
	private pnl_Info_Msg msg_panel;
	private pnl_Info_Msg2 msg_panel2;

	/// <summary>
	/// Holds the last seen entry count for each range of diapal_list, with index 0 unused.
	/// isPlayNewUser compares against these counts to detect growth.
	/// </summary>
	private List<int> diapazon_int;

	void OnEnable()
	{
		// Both player data events share one handler, and each subscription is removed again in
		// OnDisable.
		PlayerManager.PlayerDataLoad += OnPlayerDataLoad;
		PlayerManager.CharUpgradeItem += OnPlayerDataLoad;
        PlayerManager.ReupdateServerTimeEvent += MyServerTimeUpdate;
		ServerStatusManager.ServerSumStatusEvent += MyServerStatSumUpdate;
	}
	
	void OnDisable()
	{
		PlayerManager.PlayerDataLoad -= OnPlayerDataLoad;
		PlayerManager.CharUpgradeItem -= OnPlayerDataLoad;
        PlayerManager.ReupdateServerTimeEvent -= MyServerTimeUpdate;
		ServerStatusManager.ServerSumStatusEvent -= MyServerStatSumUpdate;
	}

	void Start()
	{		
		diapazon_int = new List<int> { 0, 0, 0, 0, 0, 0, 0 };

		last_count = 0;
		isNewFinder = false;

		playerText = (UILabel)transform.FindChild("Label").GetComponent("UILabel");

		//Pr icon
		p_basic = (UISprite)transform.FindChild("m_icon_1").GetComponent("UISprite");
		p_up = (UISprite)transform.FindChild("m_icon_2").GetComponent("UISprite");
		p_master = (UISprite)transform.FindChild("m_icon_3").GetComponent("UISprite");

		p_rank = (UISprite)transform.FindChild("b_m").GetComponent("UISprite");
		p_user = (UISprite)transform.FindChild("user_ico").GetComponent("UISprite");
		p_farm = (UISprite)transform.FindChild("farm_ico").GetComponent("UISprite");

		rm_txt = (UILabel)transform.FindChild("rm").GetComponent("UILabel");
		bm_txt = (UILabel)transform.FindChild("bm").GetComponent("UILabel");
		name_txt = (UILabel)transform.FindChild("name").GetComponent("UILabel");

		l_time = (UILabel)transform.FindChild("time").GetComponent("UILabel");
		user_find_count = (UILabel)transform.FindChild("user").GetComponent("UILabel");
		user_farm_count = (UILabel)transform.FindChild("farmuser").GetComponent("UILabel");

		//==================================================================
		b_palyer_info = (BasicControl)transform.FindChild("name").GetComponent("BasicControl");
		b_palyer_info.addEventListener(BasicControl.BUTTON_CLICK, ButtonClickHandler);

		//Buttons for prem icon
		b_pr_1 = (BasicControl)transform.FindChild("m_icon_1").GetComponent("BasicControl");
		b_pr_1.addEventListener(BasicControl.BUTTON_CLICK, ButtonClickHandler);

		b_pr_2 = (BasicControl)transform.FindChild("m_icon_2").GetComponent("BasicControl");
		b_pr_2.addEventListener(BasicControl.BUTTON_CLICK, ButtonClickHandler);

		b_pr_3 = (BasicControl)transform.FindChild("m_icon_3").GetComponent("BasicControl");
		b_pr_3.addEventListener(BasicControl.BUTTON_CLICK, ButtonClickHandler);
		//==================================

		b_farm_info = (BasicControl)transform.FindChild("farm_ico").GetComponent("BasicControl");
		b_farm_info.addEventListener(BasicControl.BUTTON_CLICK, ButtonClickHandler);

		b_battle_info = (BasicControl)transform.FindChild("user_ico").GetComponent("BasicControl");
		b_battle_info.addEventListener(BasicControl.BUTTON_CLICK, ButtonClickHandler);

		b_time_info = (BasicControl)transform.FindChild("time").GetComponent("BasicControl");
		b_time_info.addEventListener(BasicControl.BUTTON_CLICK, ButtonClickHandler);

		b_mails = (BasicControl)transform.FindChild("mail").GetComponent("BasicControl");
		b_mails.addEventListener(BasicControl.BUTTON_CLICK, ButtonClickHandler);

		msg_panel = transform.FindChild("InfoPopUp").GetComponent<pnl_Info_Msg>();
		msg_panel2 = transform.FindChild("InfoPopUp2").GetComponent<pnl_Info_Msg2>();
	}

	private void MyServerStatSumUpdate(object sender, EventArgs e)
	{
		// The sender carries the new total of found users as a boxed int, not the object that
		// raised the event.
		int ptns = (int)sender;

		// Only a rise sets the blink flag; an equal or lower value just updates the stored count
		// and the label. For example, 3 then 5 blinks, but 5 then 4 does not.
		if (ptns > last_count)
		{
			last_count = ptns;
			isNewFinder = true;
			user_find_count.text = ptns.ToString();
		}
		else 
		{
			last_count = ptns;
			user_find_count.text = ptns.ToString();
		}

		// The farm counter is read from ServerStatusManager.farm_out, not from the event, and
		// follows the same rise-only rule.
		int f_step = ServerStatusManager.farm_out;
		if (f_step > last_farm_count)
		{
			last_farm_count = f_step;
			isFarmFinder = true;
			user_farm_count.text = f_step.ToString();
		}
		else 
		{
			last_farm_count = f_step;
			user_farm_count.text = f_step.ToString();
		}
	}

	//==========================================================
	private void ButtonClickHandler (System.Object target, EventArgs args) 
	{
		if (target == b_palyer_info)
		{
			// Clicking the player's own name opens the players window on the player's own data and
			// sets pnl_Players.show_friends.
			InterfaseManager.ShowPlayers();
			pnl_Friends.ShowPlayerDate(PlayerManager._PlayerData.name);
			pnl_Players.show_friends = true;
		}
		else if (target == b_pr_1) msg_panel.Show(TypeInfoMsg.INF_PR1);
		else if (target == b_pr_2) msg_panel.Show(TypeInfoMsg.INF_PR2);
		else if (target == b_pr_3) msg_panel.Show(TypeInfoMsg.INF_PR3);
		else if (target == b_farm_info) msg_panel.Show(TypeInfoMsg.INF_FATM);
		else if (target == b_battle_info) msg_panel2.Show(TypeInfoMsg.INF_BATTLE);
		else if (target == b_time_info) msg_panel.Show(TypeInfoMsg.INF_TIME);
		else if (target == b_mails) InterfaseManager.ShowMails();
	}

	private void MyServerTimeUpdate(object sender, EventArgs e)
	{
		// The sender is the server time string. It is stored in PlayerManager.server_time because
		// ShowTime and IsCheckEndPremium parse it later.
		PlayerManager.server_time = (string)sender;

		DateTime ds = System.DateTime.ParseExact(PlayerManager.server_time, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
		
		l_time.text = ds.ToString("HH:mm") + " GMT";
		// Every time update re-checks premium expiry, so an icon disappears once the server clock
		// reaches its end time.
		IsCheckEndPremium(PlayerManager._PlayerData);

		Debug.Log("------- TIME SEND -------");
	}

	private void OnPlayerDataLoad(object sender, EventArgs e)
	{
		mdl_Player ply = (mdl_Player)sender;

		playerText.text = "Name:" + ply.name + " | Red Mordon:" + ply.credits + " | Blue Mordon:" + ply.gold + " | In Inventory :" + ply.allPlayerItems.Count + "item(s) | Char:" + ply.characters.Count +
			" | Ignor List : " + ply.ignorList.Count + " | Friends : " + ply.friendsList.Count;

		rm_txt.text = ply.credits.ToString();
		bm_txt.text = ply.gold.ToString();

		name_txt.text = ply.name + " (" + ply.level + ")   " + Localizer.GetText("global.battle_char") + " - " + PlayerManager._PlayerData.characters.Count + "/" + PlayerManager.GetMaxAddChar();

		p_rank.spriteName = GetAllRank();

		//================BASIS=================
		if (PlayerManager._PlayerData.curent_basic > -1) 
		{
			p_basic.spriteName = BankParser.premium_list[PlayerManager._PlayerData.curent_basic].img;
			p_basic.color = new Color(1, 1, 1, 1);
		}
		else p_basic.color = new Color(1, 1, 1, 0);
		
		//================UPGRADE=================
		if (PlayerManager._PlayerData.curent_up > -1) 
		{
			p_up.spriteName = BankParser.premium_list[PlayerManager._PlayerData.curent_up].img;
			p_up.color = new Color(1, 1, 1, 1);
		}
		else p_up.color = new Color(1, 1, 1, 0);

		//================MASTER=================
		if (PlayerManager._PlayerData.curent_master > -1) 
		{
			p_master.spriteName = BankParser.premium_list[PlayerManager._PlayerData.curent_master].img;
			p_master.color = new Color(1, 1, 1, 1);
		}
		else p_master.color = new Color(1, 1, 1, 0);

		// Layout and the expiry check run only when at least one premium is active; with none, the
		// name label keeps its previous position.
		if (PlayerManager._PlayerData.curent_basic > -1 || PlayerManager._PlayerData.curent_up > -1 || PlayerManager._PlayerData.curent_master > -1)
		{
			IsCheckEndPremium(ply);
		}
	}

	/// <summary>
	/// Rewrites only the summary text and reads PlayerManager._PlayerData instead of the sender.
	/// </summary>
	private void OnPlayerDataReLoad(object sender, EventArgs e)
	{
		mdl_Player ply = PlayerManager._PlayerData;
		
		playerText.text = "Name:" + ply.name + " | Credits:" + ply.credits + " | Gold:" + ply.gold + " | In Inventory :" + ply.allPlayerItems.Count + "item(s) | Char:" + ply.characters.Count +
			" | Ignor List : " + ply.ignorList.Count + " | Friends : " + ply.friendsList.Count;
	}

	#region Helper

	/// <summary>
	/// Parses the server time once. Then, for each active premium in the order basic, up, master,
	/// it puts the icon in the next slot 30 units right of the rank icon and compares the server
	/// time with that premium's end time. At or past the end time, the icon is hidden and the index
	/// is set to -1. The name label takes the slot after the last one. Example: with basic and
	/// master active, basic is at +30, master at +60 and the name at +90.
	/// </summary>
	public static void IsCheckEndPremium(mdl_Player ply)
	{
        DateTime server_t = System.DateTime.ParseExact(PlayerManager.server_time, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
		int si = 0;
		int prem_si = (int)(30f * InterfaseManager.coff_x);
		Vector3 start_pos = p_rank.transform.localPosition;
		
		if (PlayerManager._PlayerData.curent_basic > -1)
		{
			// The slot is assigned before the expiry test, so an icon that expires now keeps its
			// slot until the next call.
			si++;
			p_basic.transform.localPosition = new Vector3(start_pos.x + 30 * si, start_pos.y, start_pos.z);
			Debug.Log(PlayerManager.server_time + " = > " + ply.curent_basic_time);
			DateTime server_p = System.DateTime.ParseExact(ply.curent_basic_time, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
			int iResult = DateTime.Compare(server_t, server_p);
			if (iResult >= 0) 
			{
				p_basic.color = new Color(1, 1, 1, 0);
				ply.curent_basic = -1;
			}
		}

		if (PlayerManager._PlayerData.curent_up > -1)
		{
			si++;
			p_up.transform.localPosition = new Vector3(start_pos.x + 30 * si, start_pos.y, start_pos.z);
			Debug.Log(PlayerManager.server_time + " = > " + ply.curent_up_time);
			DateTime server_p = System.DateTime.ParseExact(ply.curent_up_time, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
			int iResult = DateTime.Compare(server_t, server_p);
			if (iResult >= 0) 
			{
				p_up.color = new Color(1, 1, 1, 0);
				ply.curent_up = -1;
				// Only the upgrade premium also sets the pnl_Upgrade reupdate flag when it
				// expires.
				pnl_Upgrade.isReupdate = true;
			}
		}

		if (PlayerManager._PlayerData.curent_master > -1)
		{
			si++;
			p_master.transform.localPosition = new Vector3(start_pos.x + 30 * si, start_pos.y, start_pos.z);
			Debug.Log(PlayerManager.server_time + " = > " + ply.curent_master_time);
			DateTime server_p = System.DateTime.ParseExact(ply.curent_master_time, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
			int iResult = DateTime.Compare(server_t, server_p);
			if (iResult >= 0) 
			{
				p_master.color = new Color(1, 1, 1, 0);
				ply.curent_master = -1;
			}
		}

		//Player text
		si++;
		name_txt.transform.localPosition = new Vector3(start_pos.x + 30 * si, start_pos.y, start_pos.z);
	}

	/// <summary>
	/// Sums the character ranks, divides by 15 with rounding, then takes the ceiling of that over
	/// 250 and clamps it to 0..152 for sprite zr&lt;n&gt;. Example: a total of 7600 gives 506.67,
	/// which rounds to 507; 507 / 250 = 2.03 rounds up to zr3.
	/// </summary>
	private string GetAllRank()
	{
		int lvl = 0;
		foreach (mdl_Character c in PlayerManager._PlayerData.characters)
		{
			lvl += c.ch_rank;
		}
		lvl = (int)Math.Round(lvl / 15f);

		int ids = (int)Math.Ceiling(lvl / 250f);
		if (ids < 0) ids = 0;
		if (ids > 152) ids = 152;

		return "zr" + ids.ToString();
	}

	#endregion 

	void Update()
	{
		// Each coroutine clears its flag before its first yield, so one raised flag starts only
		// one blink.
		if (isNewFinder) StartCoroutine(NewFinderMsg(p_user, 1));
		if (isFarmFinder) StartCoroutine(NewFinderMsg(p_farm, 2));
		if (isNewMailFinder) StartCoroutine(NewMailMsg(b_mails.GetComponent<UISprite>()));
	}

	private IEnumerator NewFinderMsg(UISprite spr, int pt)
	{
		// The user sound depends on isPlayNewUser, which also updates the stored range counts. The
		// farm sound depends on the ch_farm_s preference being 1.
		if (pt == 1 && isPlayNewUser()) SoundManager.PlaySound("new_users", 0.3f);
		else if (pt == 2 && PlayerPrefs.GetInt("ch_farm_s") == 1) SoundManager.PlaySound("new_users", 0.3f);

		int t_index = 0;
		if (pt == 1) isNewFinder = false;
		else isFarmFinder = false;

		// Twenty steps of 0.1 s give about two seconds of blinking. PingPong over Time.time / 0.4
		// moves the color from white to red and back every 0.8 s.
		while (t_index < 20)
		{
			spr.color = Color.Lerp(Color.white, Color.red, Mathf.PingPong(Time.time / 0.4f, 1));
			yield return new WaitForSeconds(0.1F);
			t_index++;
		}
		spr.color = Color.white;
	}

	private IEnumerator NewMailMsg(UISprite spr)
	{
		int t_index = 0;
		isNewMailFinder = false;
		
		// Forty steps make the mail blink last about four seconds. isNewMailFinder is public so it
		// can be raised from outside this class.
		while (t_index < 40)
		{
			spr.color = Color.Lerp(Color.white, Color.red, Mathf.PingPong(Time.time / 0.4f, 1));
			yield return new WaitForSeconds(0.1F);
			t_index++;
		}
		spr.color = Color.white;
	}

	private bool isPlayNewUser()
	{
		// Finds the first range whose entry count grew, stores its new count and returns that
		// range's ch_name_ preference; later ranges wait for the next call. Ranges that did not
		// grow just take their current count. diapazon_int has seven slots, so diapal_list may
		// have at most seven entries.
		for (int i = 1; i < ServerStatusManager.msrs.diapal_list.Count; i++)
		{
			if (diapazon_int[i] < ServerStatusManager.msrs.diapal_list[i].Count)
			{
				diapazon_int[i] = ServerStatusManager.msrs.diapal_list[i].Count;
				if (PlayerPrefs.GetInt("ch_name_" + i) == 1) return true;
				return false;
			}
			diapazon_int[i] = ServerStatusManager.msrs.diapal_list[i].Count;
		}
		return false;
	}
}

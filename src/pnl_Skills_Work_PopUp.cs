using UnityEngine;
using System;
using Manager;
using Models;
using Utilit;

/// <summary>
/// Confirm / notice popup of pnl_MinusWSkill ("MinusWSkill/PopUp"). button 1..7 is the weapon
/// class in the order hand, light, automatic, sniper, throwing, heavy, shotgun; charId is the
/// character's index in the player's list, which is also how the server's answers address it.
/// Modes: 1 buy the class (50 gold) and 2 lower the skill (10 gold) ask for OK; 3 no free class
/// slot, 4 and 5 not enough gold, 6 skill too low are notices with only Cancel.
/// OK sends TryBuyClass / SetMinusWSkill. The answers update the player data (CHAR_CLASS_CHANGE ->
/// PlayerManager.NewCharClass -> PlayerDataLoad; BUY_WSKILL -> SetWSkills ->
/// PlayerWSkillsUpdateEvent, which pnl_MinusWSkill already follows); once the bought class shows in
/// the data, the skill panel is shown again so its class buttons and names are redrawn.
/// </summary>
public class pnl_Skills_Work_PopUp : MonoBehaviour
{
	public const int CLASS_COST = 50;
	public const int MINUS_COST = 10;

	private static readonly string[] skillKeys = new string[] { "w_hand", "w_light", "w_automatic", "w_sniper", "w_throwing", "w_heavy", "w_shotgun" };

	private BasicControl b_ok;
	private BasicControl b_cancel;
	private UILabel l_text;

	private int mode;
	private int button;
	private int charId;
	// Class asked for and not yet seen in the player data; 0 = none.
	private int pendingClass = 0;

	void OnEnable()
	{
		PlayerManager.PlayerDataLoad += OnPlayerDataLoad;
	}

	void OnDisable()
	{
		PlayerManager.PlayerDataLoad -= OnPlayerDataLoad;
	}

	void Awake()
	{
		b_ok = (BasicControl)transform.FindChild("B_Ok").GetComponent("BasicControl");
		b_ok.addEventListener("button_click", ButtonClickHandler);
		b_cancel = (BasicControl)transform.FindChild("B_Cancel").GetComponent("BasicControl");
		b_cancel.addEventListener("button_click", ButtonClickHandler);

		l_text = (UILabel)transform.FindChild("Label").GetComponent("UILabel");

		transform.localPosition = new Vector3(-5000, 0, 0);
	}

	public void Init(int mode, int button, int charId)
	{
		this.mode = mode;
		this.button = button;
		this.charId = charId;

		string skill = Localizer.GetText("wp_skills." + skillKeys[button - 1]);
		string txt;
		if (mode == 1)
			txt = Localizer.GetText("wp_skills.pop_up_class").Replace("%COST%", CLASS_COST.ToString());
		else if (mode == 2)
			txt = Localizer.GetText("wp_skills.pop_up_minus").Replace("%COST%", MINUS_COST.ToString());
		else if (mode == 3)
			txt = Localizer.GetText("wp_skills.pop_up_no_class");
		else if (mode == 6)
			txt = Localizer.GetText("wp_skills.pop_up_min");
		else
			txt = Localizer.GetText("global.no_money_fo_this");
		l_text.text = txt.Replace("%SKILL%", skill);

		if (mode == 1 || mode == 2)
			b_ok.GetComponent<Show_Hide_Button>().Show();
		else
			b_ok.GetComponent<Show_Hide_Button>().Hide();

		transform.localPosition = new Vector3(0, 0, -100);
	}

	private void ButtonClickHandler(object target, EventArgs args)
	{
		if (target == b_ok)
		{
			if (mode == 1)
			{
				pendingClass = button;
				ServerInit.photonServer.TryBuyClass(charId, button);
			}
			else if (mode == 2)
			{
				ServerInit.photonServer.SetMinusWSkill(charId, button);
			}
			else
			{
				return;
			}
			transform.localPosition = new Vector3(-5000, 0, 0);
		}
		else if (target == b_cancel)
		{
			transform.localPosition = new Vector3(-5000, 0, 0);
		}
	}

	void Update()
	{
		// The skill panel was closed (moved away) while this was open.
		if (transform.localPosition.x == 0 && transform.parent != null && transform.parent.localPosition.x != 0)
		{
			transform.localPosition = new Vector3(-5000, 0, 0);
		}
	}

	private void OnPlayerDataLoad(object sender, EventArgs e)
	{
		if (pendingClass == 0 || charId < 0 || charId >= PlayerManager._PlayerData.characters.Count) return;

		mdl_Character chr = PlayerManager._PlayerData.characters[charId];
		mdl_Char_Weapon_Skils w = chr.ch_w_skils;
		int[] classes = new int[] { w.class_hand, w.class_light, w.class_automatic, w.class_sniper, w.class_throwing, w.class_heavy, w.class_shotgun };
		if (classes[pendingClass - 1] > 1)
		{
			pendingClass = 0;
			pnl_MinusWSkill panel = transform.parent.GetComponent<pnl_MinusWSkill>();
			if (panel != null && transform.parent.localPosition.x == 0) panel.Show(chr);
		}
	}
}

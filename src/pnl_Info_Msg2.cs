/*
 * Second info popup that lists battle counts per range as colored text lines. Start caches six
 * body labels in label_list, moves the panel off screen and wires the close button. Show reacts
 * only to INF_BATTLE. Its builder reads ServerStatusManager.msrs.diapal_list and fills one label
 * per range.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Manager;
using Parsers;
using Utilit;
using Models;

public class pnl_Info_Msg2 : MonoBehaviour
{
	public TypeInfoMsg last_show;

	public BasicControl b_close;

	private UILabel label1;
	private UILabel label2;
	private UILabel label3;
	private UILabel label4;
	private UILabel label5;
	private UILabel label6;

	private UILabel label;

	private	UISprite bg_sprite;

	/// <summary>
	/// Slot 0 is null so that label_list[i] lines up with diapal_list[i], whose ranges start at
	/// index 1. With seven slots, diapal_list may hold at most seven entries.
	/// </summary>
	private List<UILabel> label_list;

	void Start()
	{
		b_close = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
		b_close.addEventListener(BasicControl.BUTTON_CLICK, ButtonClickHandler);

		label = (UILabel)transform.FindChild("Capt").GetComponent("UILabel");

		label1 = (UILabel)transform.FindChild("text1").GetComponent("UILabel");
		label2 = (UILabel)transform.FindChild("text2").GetComponent("UILabel");
		label3 = (UILabel)transform.FindChild("text3").GetComponent("UILabel");
		label4 = (UILabel)transform.FindChild("text4").GetComponent("UILabel");
		label5 = (UILabel)transform.FindChild("text5").GetComponent("UILabel");
		label6 = (UILabel)transform.FindChild("text6").GetComponent("UILabel");

		label_list = new List<UILabel>();
		label_list.Add(null);
		label_list.Add(label1);
		label_list.Add(label2);
		label_list.Add(label3);
		label_list.Add(label4);
		label_list.Add(label5);
		label_list.Add(label6);

		bg_sprite = transform.FindChild("Bg").GetComponent<UISprite>();

		transform.localPosition = new Vector3(-10000, 0, -300);
	}

	private void ButtonClickHandler (System.Object target, EventArgs args) 
	{
		if (target == b_close) transform.localPosition = new Vector3(-10000, 0, -300);
	}

	#region Show By Type

	public void Show(TypeInfoMsg t)
	{
		last_show = t;

		if (t == TypeInfoMsg.INF_BATTLE) 
		{
			ShowBattle();
		}
	}

	private void ShowBattle()
	{
		transform.localPosition = new Vector3(0, 0, -300);

		// Index 0 of diapal_list is skipped, which matches the null slot in label_list.
		for (int i = 1; i < ServerStatusManager.msrs.diapal_list.Count; i++)
		{
			label_list[i].text = string.Empty;
			foreach(KeyValuePair<int, int> e in ServerStatusManager.msrs.diapal_list[i])
			{
				// Each pair is a battle id and a count. For range 2 and the pair (22, 3), the line
				// is a white "2 x 2 :" followed by 3 in the range's blue.
				label_list[i].text += GetNameFromBattleId(e.Key, e.Value) + GetValueFromDiapazone(i, e.Value) + "\n";
			}
		}
	}

	private string GetNameFromBattleId(int b_id, int val)
	{
		// The caption is white when the count is positive and grey otherwise. Any id other than
		// the eight listed returns the plain text "error".
		if (b_id == 11) return GetCurentCollor(val) + "1 x 1 : [-]";
		if (b_id == 22) return GetCurentCollor(val) + "2 x 2 : [-]";
		if (b_id == 33) return GetCurentCollor(val) + "3 x 3 : [-]";
		if (b_id == 44) return GetCurentCollor(val) + "4 x 4 : [-]";

		if (b_id == 1212) return GetCurentCollor(val) + "1 + 1 x 1 + 1 : [-]";
		if (b_id == 2222) return GetCurentCollor(val) + "2 + 2 x 2 + 2 : [-]";
		if (b_id == 3232) return GetCurentCollor(val) + "3 + 3 x 3 + 3 : [-]";
		if (b_id == 1414) return GetCurentCollor(val) + "1+1+1+1 x 1+1+1+1 : [-]";

		return "error";
	}

	private string GetValueFromDiapazone(int d, int val)
	{
		// A count of zero or less shows as a grey 0, and so does any range outside 1 to 6.
		if (val <= 0) return "[878787] 0[-]";
		if (d == 1) return "[54db02]" + val + "[-]";
		if (d == 2) return "[00caff]" + val + "[-]";
		if (d == 3) return "[e3fb00]" + val + "[-]";
		if (d == 4) return "[eb35ff]" + val + "[-]";
		if (d == 5) return "[ff6f00]" + val + "[-]";
		if (d == 6) return "[ff3922]" + val + "[-]";

		return "[878787] 0[-]";
	}

	private string GetCurentCollor(int val)
	{
		if (val > 0) return "[ffffff]";
		return "[878787]";
	}

	#endregion 
}

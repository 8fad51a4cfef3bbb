using UnityEngine;
using System;

/// <summary>
/// One soldier row of the upgrade panel's character list (prefab "Upgrade_Char", made by
/// pnl_Upgrade.ShowAllChars). Laid out like the barracks row pnl_Button_Char, but its click
/// chooses the soldier whose items pnl_Upgrade lists (pnl_Upgrade.ReupdateSelectChar) and it is
/// drawn checked while it is pnl_Upgrade.curentCheckChar. pnl_Button_Char can't be reused: its
/// click and check state are the barracks' own and private.
/// </summary>
public class pnl_Upgrade_Char : Pnl_Basic
{
	private BasicControl b_set;
	private UILabel l_name;
	private UISprite sprite;
	private int ID;
	private string chName;
	private int lvl;
	private bool isChecked;

	void Awake()
	{
		b_set = (BasicControl)transform.GetComponent("BasicControl");
		b_set.addEventListener("button_click", ButtonClickHandler);
		l_name = (UILabel)transform.FindChild("Label").GetComponent("UILabel");
		sprite = (UISprite)transform.FindChild("Background").GetComponent("UISprite");
		l_name.gameObject.AddComponent<FontResizer>();
	}

	public void Init(int ID, string name, int lvl)
	{
		this.ID = ID;
		this.chName = name;
		this.lvl = lvl;
		SetLook(pnl_Upgrade.curentCheckChar == ID);
	}

	private void ButtonClickHandler(object target, EventArgs args)
	{
		if (target == b_set && pnl_Upgrade.curentCheckChar != ID)
		{
			pnl_Upgrade.ReupdateSelectChar(ID);
		}
	}

	void Update()
	{
		if ((pnl_Upgrade.curentCheckChar == ID) != isChecked)
		{
			SetLook(!isChecked);
		}
	}

	private void SetLook(bool check)
	{
		isChecked = check;
		sprite.spriteName = check ? "checked_char" : "none_char";
		l_name.text = (check ? "[bef8ae]" : "[48ae2e]") + chName + "\n(" + lvl + ")[-]";
		l_name.font = check ? pnl_LeftMenu.helios_18b : pnl_LeftMenu.helios_18;
		l_name.MakePixelPerfect();
		l_name.GetComponent<FontResizer>().Resize();
	}
}

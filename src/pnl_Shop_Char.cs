/*
 * Shop tile for one character that shows its name and level, its current and other weapon sprites,
 * the carried weight, and a bar of weight against capacity. Init stores the character and the shop
 * panel and draws once. While enabled, the tile also redraws on every PlayerManager.PlayerDataLoad
 * event. Clicking it filters the shop by this character's id.
 */
using DRADELOR.Events;
using Manager;
using Models;
using System;
using UnityEngine;
using Utilit;


public class pnl_Shop_Char : MonoBehaviour
{
	BasicControl b_button;
	UILabel l_name;
	UILabel l_wgt;
	UISprite wp_1;
	UISprite wp_2;
	mdl_Character chr;
 
    pnl_Shop curent_shop_panel;

	UISlider slider;
 
    void OnEnable()
	{
		// Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled or destroyed
		// tile from receiving the static event.
		PlayerManager.PlayerDataLoad += this.ReupdateEvent;
	}

	void OnDisable()
	{
		PlayerManager.PlayerDataLoad -= this.ReupdateEvent;
	}

	private void Awake()
	{
		b_button = (BasicControl)transform.GetComponent("BasicControl");
		b_button.addEventListener("button_click", ButtonClickHandler);

		l_name = (UILabel)transform.FindChild("l_name").GetComponent("UILabel");
		l_name.gameObject.AddComponent<FontResizer>();
		l_wgt = (UILabel)transform.FindChild("l_whg").GetComponent("UILabel");
		l_wgt.gameObject.AddComponent<FontResizer>();

		slider = (UISlider)transform.FindChild("w_progress").GetComponent("UISlider");

		wp_1 = (UISprite)transform.FindChild("wp_1").GetComponent("UISprite");
		wp_1.gameObject.AddComponent<FontResizer>();
		wp_2 = (UISprite)transform.FindChild("wp_2").GetComponent("UISprite");
		wp_2.gameObject.AddComponent<FontResizer>();
	}

	public void Init(mdl_Character ch, pnl_Shop pnl_S)
	{
		chr = ch;
		curent_shop_panel = pnl_S;
		this.Reupdate();
	}

	private void ButtonClickHandler(object target, System.EventArgs args)
	{
		if (target == b_button)
		{
			pnl_Shop.ReUpdateCharFilter(chr.ch_ID);
		}
	}

	public void Reupdate()
	{
		l_name.text = chr.ch_name + "(" + chr.ch_level + ")";
		int i;
		wp_1.spriteName = PlayerManager.GetCurentWeaponImg(chr.ch_ID, out i);
		wp_2.spriteName = PlayerManager.GetOtheWeaponImg(chr.ch_ID, out i);
		l_wgt.text = Localizer.GetText("global.btl_weight") + PlayerManager.GetCurentCharCapacity(chr.ch_ID).ToString();

		// The fill is the current weight divided by total capacity, which is base ch_sk_capacity
		// plus the capacity skill bonus at the bought level; for example, base 40, bonus 10 and
		// weight 25 give 0.5.
		float val = (1f / (chr.ch_sk_capacity + SkillsConfigParser._skillsList["capacity"][chr.ch_skill_buy.skill_capacity_lvl].add)) * PlayerManager.GetCurentCharCapacity(chr.ch_ID);
		slider.sliderValue = val;
	}

	public void ReupdateEvent(object sender, EventArgs e)
	{
		// Same redraw as Reupdate, run from the event; it relies on chr having been set by Init.
		l_name.text = chr.ch_name + "(" + chr.ch_level + ")";
		int i;
		wp_1.spriteName = PlayerManager.GetCurentWeaponImg(chr.ch_ID, out i);
		wp_2.spriteName = PlayerManager.GetOtheWeaponImg(chr.ch_ID, out i);
		l_wgt.text = Localizer.GetText("global.btl_weight") + PlayerManager.GetCurentCharCapacity(chr.ch_ID).ToString();
		
		float val = (1f / (chr.ch_sk_capacity + SkillsConfigParser._skillsList["capacity"][chr.ch_skill_buy.skill_capacity_lvl].add)) * PlayerManager.GetCurentCharCapacity(chr.ch_ID);
		slider.sliderValue = val;
	}
}

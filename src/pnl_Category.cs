/*
 * Drives one shop category tab: a click asks pnl_Shop to switch to this category, and each frame
 * the tab restyles itself against pnl_Shop.curentCatCheck. OnHover and Update share the isHover
 * flag, so a hovered, unselected tab keeps its hover sprite.
 */
using System;
using UnityEngine;
using DRADELOR.Events;

public class pnl_Category: Pnl_Basic
{	

	private BasicControl b_set;
	private UILabel l_name;
	private UISprite s_bg;

	private string name;
	private bool isHover= false;

	void Awake()
	{
		b_set = transform.GetComponent<BasicControl>();
		b_set.addEventListener("button_click", ButtonClickHandler);
		
		l_name = transform.FindChild("Label").GetComponent<UILabel>();
		s_bg = transform.FindChild("Background").GetComponent<UISprite>();

		l_name.gameObject.AddComponent<FontResizer>();
	}
	
	public void Init(string name)
	{
		this.name = name;
		l_name.text = Utilit.Localizer.GetText("shop.category."+this.name);
	}

	
	void ButtonClickHandler(object target, System.EventArgs args)
	{
		if(target == b_set)
		{
			// Clicking the tab that is already current does nothing, and "sn_4" shows a localized
			// message instead of loading items.
			if(pnl_Shop.curentCatCheck != name)
			{
                if (name != "sn_4")
                {
                    pnl_Shop.ReUpdateItem(name);
                }
                else
                {
                    InterfaseManager.ShowServerMsg2("shop.text.mdl_empty");
                }    
			}
		}
	}

	void OnHover(bool isOver)
	{
		isHover = isOver;
		// The selected tab ignores hover, so its pressed sprite is not swapped out.
		if(s_bg != null && name != pnl_Shop.curentCatCheck)
		{
			s_bg.spriteName = (isOver) ? "a_shop_r": "a_shop_n";
		}
	}

	void Update()
	{
		// A hovered tab that is not selected matches neither branch, which leaves the sprite that
		// OnHover set.
		if(name != pnl_Shop.curentCatCheck && !isHover)
		{
			s_bg.spriteName = "a_shop_n";
			l_name.color= new Color32(179, 236, 69, 255);
			l_name.font = pnl_Battle_Menu_Main_Button.pbmmb.helios_18b;
			l_name.MakePixelPerfect();
			l_name.transform.GetComponent<FontResizer>().Resize();
		}
		else if(name == pnl_Shop.curentCatCheck)
		{
			s_bg.spriteName = "a_shop_p";
			l_name.color = new Color32(234, 254, 195, 255);
			l_name.font = pnl_Battle_Menu_Main_Button.pbmmb.helios_25b;
			l_name.MakePixelPerfect();
			l_name.transform.GetComponent<FontResizer>().Resize();
		}

	}
}

/*
 * Quantity pop-up for buying or selling one shop item. Show fills in the item, resets the count
 * and step to 1, takes the mode from b_type (1 buys, -1 sells) and uses type to decide which step
 * and plus/minus buttons are visible. Plus and minus move current_count by the selected step, and
 * the step buttons pick 1, 10, 100 or 1000. Every count change redraws the labels through
 * ReupdateCounter. Confirm checks funds and buys, or sells, then moves the panel off-screen.
 */
using System;
using DRADELOR.Events;
using UnityEngine;
using Manager;
using Models;
using Utilit;

public class pnl_Shop_Counter : MonoBehaviour
{	
	BasicControl b_buy;
	BasicControl b_cancel;
	BasicControl b_plus;
	BasicControl b_minus;
	BasicControl b_add1;
	BasicControl b_add10;
	BasicControl b_add100;
	BasicControl b_add1000;

	int current_count = 1;
	int add_counter = 1;
	
	UILabel l_item_name;
	UILabel l_item_cost;
	UILabel l_item_counter;

	UISprite s_item;
	UISprite s_crystal;
    
	UISprite s_bg;

	mdl_Item item;
	mdl_Shop_Item shop_item;
    
    /// <summary>
    /// Upper bound for the count, enforced only in sell mode.
    /// </summary>
    int max_counter;

	/// <summary>
	/// 1 for buy and -1 for sell; any other value makes confirm do nothing, and ReupdateCounter
	/// then only sets the name and icon.
	/// </summary>
	int pop_up_type;
    int inventory_id = -1;

	private void Awake()
	{
		current_count = 1;
		add_counter = 1;
		pop_up_type = 0;
		max_counter = 0;

		b_buy = (BasicControl)transform.FindChild("B_Add").GetComponent("BasicControl");
		b_buy.addEventListener("button_click", ButtonClickHandler);
		b_cancel = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
		b_cancel.addEventListener("button_click", ButtonClickHandler);

		b_plus = (BasicControl)transform.FindChild("B_Pluse_h1").GetComponent("BasicControl");
		b_plus.addEventListener("button_click", ButtonClickHandler);
		b_minus = (BasicControl)transform.FindChild("B_Minus_h1").GetComponent("BasicControl");
		b_minus.addEventListener("button_click", ButtonClickHandler);
		
		b_add1 = (BasicControl)transform.FindChild("B_Add1").GetComponent("BasicControl");
		b_add1.addEventListener("button_click", ButtonClickHandler);
		b_add10 = (BasicControl)transform.FindChild("B_Add10").GetComponent("BasicControl");
		b_add10.addEventListener("button_click", ButtonClickHandler);
		b_add100 = (BasicControl)transform.FindChild("B_Add100").GetComponent("BasicControl");
		b_add100.addEventListener("button_click", ButtonClickHandler);
		b_add1000 = (BasicControl)transform.FindChild("B_Add1000").GetComponent("BasicControl");
		b_add1000.addEventListener("button_click", ButtonClickHandler);

		l_item_name = transform.FindChild("Name").GetComponent<UILabel>();
		l_item_cost = transform.FindChild("Count").GetComponent<UILabel>();
		l_item_counter = transform.FindChild("item_counter").GetComponent<UILabel>();

		s_item = transform.FindChild("icon").GetComponent<UISprite>();
		s_crystal = transform.FindChild("crystal").GetComponent<UISprite>();

		s_bg = transform.FindChild("ItemBg").GetComponent<UISprite>();
	}

	private void ButtonClickHandler(object target, System.EventArgs args)
	{
		if (target == b_buy)
		{
			if (pop_up_type == 1)
			{
                // Real-currency items are paid from gold and game-currency items from credits; for
                // example, cost 50 and count 3 need at least 150. Any other type fails both tests
                // and shows the no-money message.
                if ((shop_item.type == "real" && (shop_item.coast * current_count) <= PlayerManager._PlayerData.gold)
                    || shop_item.type == "game" && (shop_item.coast * current_count) <= PlayerManager._PlayerData.credits)
                {
                    // The panel is hidden right after the request, without waiting for its result.
                    ShopManager.BuyItem(shop_item.id, current_count);       
                    transform.localPosition = new Vector3(-10000, 0, -400);
                }
                else
                {                    
                    InterfaseManager.ShowServerMsg2("global.no_money_fo_this");
                }
			}
            else if (pop_up_type == -1)
            {
                // Selling has no funds check; the plus button keeps the count within max_counter.
                ShopManager.SellItem(shop_item.id, current_count, inventory_id);
                transform.localPosition = new Vector3(-10000, 0, -400);
                pnl_Shop.curentShopItemCheckSell = -1;
            }
		}
		else if (target == b_cancel)
		{
			transform.localPosition = new Vector3(-10000, 0, -400);
		}
		else if (target == b_plus)
		{
			// In buy mode the count has no upper bound. In sell mode it is clamped; for example,
			// max 25, count 20 and step 10 give 30, which is cut to 25.
			current_count += add_counter;
			if (pop_up_type == 1)
			{
				ReupdateCounter();
			}
			else if (pop_up_type == -1)
			{
				if (current_count >= max_counter)
				{
					current_count = max_counter;
				}
				ReupdateCounter();
			}
		}
		else if (target == b_minus)
		{
			current_count -= add_counter;
			// Minus never goes below 1: count 5 with step 10 gives -5, which is reset to 1.
			if (current_count > 1)
			{
				ReupdateCounter();
			}
			else
			{
				current_count = 1;
				ReupdateCounter();
			}
		}
		else if (target == b_add1)
		{
			add_counter = 1;
			SetButtonCollor(1);
		}
		else if (target == b_add10)
		{
			add_counter = 10;
			SetButtonCollor(10);
		}
		else if (target == b_add100)
		{
			add_counter = 100;
			SetButtonCollor(100);
		}
		else if (target == b_add1000)
		{
			add_counter = 1000;
			SetButtonCollor(1000);
		}	
	}
	
	public void Show(mdl_Item it, mdl_Shop_Item si, int type, int b_type, int max, int inv_id)
	{
        // Count and step reset on every Show, so a new item never inherits the last quantity or
        // step.
        inventory_id = inv_id;
		current_count = 1;
		add_counter = 1;

		transform.localPosition = new Vector3(0, 0, -400);
		item = it;
		shop_item = si;
		pop_up_type = b_type;
		max_counter = max;

		ReupdateCounter();
		// type 1 shows the step and plus/minus buttons, 2 shows only plus/minus, and 3 shows
		// neither; other values leave the buttons as the last Show set them.
		if (type == 1)
		{
			ShowCounterButton();
			ShowPlusMinusButton();
			SetButtonCollor(1);
		}
		else if (type == 2)
		{
			HideCounterButton();
			ShowPlusMinusButton();
		}
		else if (type == 3)
		{
			HideCounterButton();
			HidePlusMinusButton();
		}

		// Ammo starts with a step of 10 and that button highlighted, overriding the step of 1 set
		// above, whatever the type.
		if (it.type == "ammo")
		{
			SetButtonCollor(10);
			add_counter = 10;
		}		
	}

	void ReupdateCounter()
	{
		l_item_name.text = item.show_name;
		if (pop_up_type == 1)
		{
            b_buy.transform.FindChild("Label").GetComponent<UILabel>().text = Localizer.GetText("global.btl_shop_buy");
			// The buy price is unit cost times count, and the crystal sprite shows which currency
			// pays.
			l_item_cost.text = (shop_item.coast * current_count).ToString();            
			l_item_counter.text = current_count.ToString();
			if (shop_item.type == "real")
			{
				s_crystal.spriteName = "b32";
			}
			else
			{
				s_crystal.spriteName = "r32";
			}
		}
		else if (pop_up_type == -1)
		{
            b_buy.transform.FindChild("Label").GetComponent<UILabel>().text = Localizer.GetText("global.btl_shop_cel");
			if (shop_item.type == "real")
			{			
				// The sell value is 75% of cost times count, truncated to an int; for
				// real-currency items it is then multiplied by 600. For example, cost 10 and count
				// 3 give 22, shown as 13200.
				l_item_cost.text = ((int)((shop_item.coast * current_count) * 0.75f) * 600f).ToString();
			}
			else
			{
				l_item_cost.text = ((int)((shop_item.coast * current_count) * 0.75f)).ToString();
			}
			// Selling always shows the same sprite as game-currency buys, whatever the item's
			// type.
			s_crystal.spriteName = "r32";			
			// Sell mode shows the count against the limit, for example 3/25.
			l_item_counter.text = current_count + "/" + max_counter;
		}		

		s_item.spriteName = item.img;
	}

	void ShowCounterButton()
	{
		b_add1.transform.GetComponent<Show_Hide_Button>().Show();
		b_add10.transform.GetComponent<Show_Hide_Button>().Show();
		b_add100.transform.GetComponent<Show_Hide_Button>().Show();
		b_add1000.transform.GetComponent<Show_Hide_Button>().Show();

		// The background is 260 tall when the step buttons show and 210 when they are hidden.
		s_bg.transform.localScale = new Vector3(280, 260, 1);
	}

	void HideCounterButton()
	{
		b_add1.transform.GetComponent<Show_Hide_Button>().Hide();
		b_add10.transform.GetComponent<Show_Hide_Button>().Hide();
		b_add100.transform.GetComponent<Show_Hide_Button>().Hide();
		b_add1000.transform.GetComponent<Show_Hide_Button>().Hide();

		s_bg.transform.localScale = new Vector3(280, 210, 1);
	}

	void ShowPlusMinusButton()
	{
		b_plus.transform.GetComponent<Show_Hide_Button>().Show();
		b_minus.transform.GetComponent<Show_Hide_Button>().Show();
	}

	void HidePlusMinusButton()
	{
		b_plus.transform.GetComponent<Show_Hide_Button>().Hide();
		b_minus.transform.GetComponent<Show_Hide_Button>().Hide();
	}

	/// <summary>
	/// Presses the button matching the step and sets the other three to normal; values other than
	/// 1, 10, 100 and 1000 change nothing.
	/// </summary>
	void SetButtonCollor(int b)
	{
		if (b == 1)
		{
			b_add1.GetComponent<Show_Hide_Button>().Press();
			b_add10.GetComponent<Show_Hide_Button>().Normal();
			b_add100.GetComponent<Show_Hide_Button>().Normal();
			b_add1000.GetComponent<Show_Hide_Button>().Normal();
		}
		else if (b == 10)
		{
			b_add1.GetComponent<Show_Hide_Button>().Normal();
			b_add10.GetComponent<Show_Hide_Button>().Press();
			b_add100.GetComponent<Show_Hide_Button>().Normal();
			b_add1000.GetComponent<Show_Hide_Button>().Normal();
		}
		else if (b == 100)
		{
			b_add1.GetComponent<Show_Hide_Button>().Normal();
			b_add10.GetComponent<Show_Hide_Button>().Normal();
			b_add100.GetComponent<Show_Hide_Button>().Press();
			b_add1000.GetComponent<Show_Hide_Button>().Normal();
		}
		else if (b == 1000)
		{
			b_add1.GetComponent<Show_Hide_Button>().Normal();
			b_add10.GetComponent<Show_Hide_Button>().Normal();
			b_add100.GetComponent<Show_Hide_Button>().Normal();
			b_add1000.GetComponent<Show_Hide_Button>().Press();
		}
	}
}

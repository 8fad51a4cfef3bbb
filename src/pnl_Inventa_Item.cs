/*
 * Shows one inventory item as a sellable cell in the shop and reports clicks to pnl_Shop. Init
 * copies the item's display data and keeps its id, cost, inventory entry and counter. The click
 * handler passes those to pnl_Shop.ReUpdateSellItemInformation. Each frame, Update compares id and
 * counter with pnl_Shop's selection fields to tint the background.
 */
using System;
using UnityEngine;
using DRADELOR.Events;
using Manager;



public class pnl_Inventa_Item : MonoBehaviour
{	
	private BasicControl b_set;
	private UILabel l_name;
	private UILabel l_cost;
	private UILabel l_count;
	private UISprite s_img;
	private UISprite s_bg;
	
	private int id;
	private string name;
	private int count;
	private int cost;
	private int counter;

	private Models.mdl_Inventory_Item cur_mii;

	void Awake()
	{
		b_set = transform.GetComponent<BasicControl>();
		b_set.addEventListener("button_click", ButtonClickHandler);

		l_name = transform.FindChild("Label").GetComponent<UILabel>();
		l_name.gameObject.AddComponent<FontResizer>();

		l_count = transform.FindChild("L_Count").GetComponent<UILabel>();
		l_count.gameObject.AddComponent<FontResizer>();

		l_cost = transform.FindChild("L_Cost").GetComponent<UILabel>();
		l_cost.gameObject.AddComponent<FontResizer>();

		s_img  = transform.FindChild("img").GetComponent<UISprite>();
		FontResizer fr =s_img.gameObject.AddComponent<FontResizer>();
		fr.Init(true);

		s_bg = transform.FindChild("Background").GetComponent<UISprite>();
	}
	
	public void Init(Models.mdl_Item item, string name, int count, int cost, int id,string img,  Models.mdl_Inventory_Item mii, int c)
	{
		this.name = name;
		this.count = count;
		this.cost = cost;
		this.id = id;
		cur_mii = mii;
		counter = c;
		
		l_cost.text = cost.ToString();
		s_img.spriteName = img;
		s_bg.spriteName = ItemManager.GetMKBg(item);

		// The Label child holds the stack size, and it shows only counts above one.
		if(count > 1)
		{
			l_name.text = count.ToString();
		}
		else
		{
			l_name.text =string.Empty;
		}


		if(item.type == "machine_gun")
		{
			// The cast relies on item.type matching the model's class; a mismatch throws
			// InvalidCastException.
			Models.mdl_Item_Machine_Gun gun = (Models.mdl_Item_Machine_Gun)item;
			int am = PlayerManager.GetWeaponAmmoInvetntar(pnl_Barracks.curentCheck, gun.ammo_id);
            if (am > 0)
            {
                l_count.text = am.ToString();
            }
            else
            {
                l_count.text = string.Empty;
            }
		}else if(item.type == "medical")
		{
			Models.mdl_Item_Medic medic = (Models.mdl_Item_Medic)item;
			// A medical item with medication 25 shows "+25".
			l_count.text = "+"+ medic.medication.ToString();
		}
		else
		{
			l_count.text = string.Empty;
		}
	}

	void ButtonClickHandler(object target, System.EventArgs args)
	{
		if(target == b_set)
		{
			pnl_Shop.ReUpdateSellItemInformation(id, cost, cur_mii, counter);
		}
	}
	void Update ()
	{
		// The cell turns red only while no shop item is selected and both id and counter match the
		// sell selection. Cells that share an id but not the counter stay white.
		if(pnl_Shop.curentShopItemCheck == -1 && pnl_Shop.curentShopItemCheckSell == id && counter == pnl_Shop.counter_cell)
		{
			s_bg.color = new Color(1, 0, 0, 1);
		}else
		{
			s_bg.color = new Color(1, 1, 1, 1);
		}
	
	}
}

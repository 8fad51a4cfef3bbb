/*
 * Basket panel that lists pending purchases from pnl_Shop.buyList and pending sales from
 * pnl_Shop.cellList in two grids. Show moves it into view, rebuilds both grids from those shared
 * lists and repositions them at the end of the frame. OK asks pnl_Shop whether the basket can be
 * afforded, then asks PlayerManager to buy it and writes one local chat line per item. Cancel and
 * Close only move the panel off-screen.
 */
using DRADELOR.Events;
using Manager;
using Models;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utilit;

public class pnl_Shop_Basket : MonoBehaviour
{
	UIGrid g_buy;
	UIGrid g_sell;

	BasicControl b_cencel;
	BasicControl b_buy;

	List<GameObject> buy_list;
	List<GameObject> sell_list;

	GameObject buy_sell_item;

	private void Start()
	{
		buy_sell_item = (GameObject)Resources.Load("Pref/Panels/buy_sell_item", typeof(GameObject));
		g_buy = (UIGrid)transform.FindChild("g_buy").GetComponent("UIGrid");
		g_sell = (UIGrid)transform.FindChild("g_sell").GetComponent("UIGrid");

		buy_list = new List<GameObject>();
		sell_list = new List<GameObject>();

		b_cencel = (BasicControl)transform.FindChild("B_Cancel").GetComponent("BasicControl");
		b_cencel.addEventListener("button_click", ButtonClickHandler);

		b_buy = (BasicControl)transform.FindChild("B_Ok").GetComponent("BasicControl");
		b_buy.addEventListener("button_click", ButtonClickHandler);
	}

	private void ButtonClickHandler(object target, System.EventArgs args)
	{
		if (target == b_cencel)
		{
			// Hiding moves the panel to x = -5000; the object stays active and its rows remain
			// until the next Show rebuilds them.
			transform.localPosition = new Vector3(-5000, 0, -600);
		}
		else if (target == b_buy)
		{
			if (pnl_Shop.CanReciveBasket())
			{
				// LogBuyBasket reads pnl_Shop's lists after TryBuyBasket returns, so it logs
				// whatever those lists hold at that point.
				Manager.PlayerManager.TryBuyBasket();
				LogBuyBasket();
			}
			else
			{
				InterfaseManager.ShowServerMsg2("global.no_money_fo_this");
			}
			
		}
	}
	
	public void Show()
	{
		transform.localPosition = new Vector3(0, 0, -600);
		this.ShowBuyItem ();
		this.ShowSellItem ();
		
		StartCoroutine(Reposition());
	}

	public void ShowBuyItem()
	{
		int i = 0;
		// Destroys each row built by the previous call before replacing the list, so repeated Show
		// calls do not stack rows.
		while (buy_list.Count > 0 && i < buy_list.Count)
		{
			Destroy(buy_list[i].gameObject);
			i++;
		}
		buy_list = new List<GameObject>();
		g_buy.repositionNow = true;
		foreach(int bl in pnl_Shop.buyList)
		{
			int coast = Manager.ShopManager.GetItemShop(bl).coast;
			string coast_type = Manager.ShopManager.GetItemShop(bl).type;
			string name_a = Manager.ItemManager.GetItem(bl).show_name;
			
			GameObject istObj = (GameObject)Instantiate(this.buy_sell_item, transform.position, transform.rotation);
			buy_list.Add(istObj);
			istObj.transform.parent = g_buy.transform;
			istObj.transform.localScale = new Vector3(1, 1, 1);
			
			// IndexOf returns the first match, so if the same id appears twice in buyList, both
			// rows carry the index of the first one.
			istObj.GetComponent<pnl_Buy_Sell_Item>().Init(name_a, coast.ToString(), "buy", pnl_Shop.buyList.IndexOf(bl), coast_type);
		}
	}

	public  void ShowSellItem()
	{
		int i = 0;
		while (sell_list.Count > 0 && i < sell_list.Count)
		{
			Destroy(sell_list[i].gameObject);
			i++;
		}
		sell_list = new List<GameObject>();
		g_sell.repositionNow = true;
		foreach(mdl_Inventory_Item bl in pnl_Shop.cellList)
		{
			// Price and currency type are looked up by the inventory item's id in the shop data,
			// and the display name by the same id in the item data.
			int coast = Manager.ShopManager.GetItemShop(bl.id).coast;
			string coast_type = Manager.ShopManager.GetItemShop(bl.id).type;
			string name_a = Manager.ItemManager.GetItem(bl.id).show_name;
			
			GameObject istObj = (GameObject)Instantiate(this.buy_sell_item, transform.position, transform.rotation);
			sell_list.Add(istObj);
			istObj.transform.parent = g_sell.transform;
			istObj.transform.localScale = new Vector3(1, 1, 1);
			
			istObj.GetComponent<pnl_Buy_Sell_Item>().Init(name_a, coast.ToString(), "sell", pnl_Shop.cellList.IndexOf(bl), coast_type);
		}
	}
	
	IEnumerator Reposition() {
		// Wait until the end of the frame to let everything get initialized
		yield return new WaitForEndOfFrame();
		
		// Trigger the reposition logic
		g_sell.repositionNow = true;
		g_buy.repositionNow = true;
	}

	public void  Close()
	{
		transform.localPosition = new Vector3(-5000, 0, -600);
	}

	private static void LogBuyBasket()
	{
		foreach(int bl in pnl_Shop.buyList)
		{
			// The localized text is fetched for each item and its %ITEM% placeholder is replaced
			// with that item's display name.
			string text = Localizer.GetText("shop.shop_buy");
			text = text.Replace("%ITEM%", Manager.ItemManager.GetItem(bl).show_name);
			Manager.ChatManagers.NewLocalChatAdd(text);
		}
		
		foreach(mdl_Inventory_Item bl in pnl_Shop.cellList)
		{			
			string text = Localizer.GetText("shop.shop_cell");
			text = text.Replace("%ITEM%", Manager.ItemManager.GetItem(bl.id).show_name);
			Manager.ChatManagers.NewLocalChatAdd(text);			
		}
	}
}

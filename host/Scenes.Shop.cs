// The shop and bank part of the lobby ("game_menu"): the shop's basket and count popups (closed), its
// warehouse/bag buttons, the models its preview shows (one per item model name, as the editor lists them),
// and the bank's three lists with the confirm popup they share (closed).
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static partial void Shop(string scene, Func<string, GameObject> at)
	{
		if (scene != "game_menu") return;
		at(IM + "Shop/Basket").AddComponent<pnl_Shop_Basket>().transform.localPosition = new Vector3(-5000, 0, -600);
		at(IM + "Shop/ItemShopCount").AddComponent<pnl_Shop_Counter>().transform.localPosition = new Vector3(-10000, 0, -400);
		at(IM + "Shop/B_Warehouse").AddComponent<ShopCharButton>();
		at(IM + "Shop/B_Bag").AddComponent<ShopCharButton>();
		at(IM + "Shop/Models").AddComponent<pnl_Shop_Models>().weaponList = Manager.ItemManager.GameItemList.Values.Select(i => i.name).Distinct()
			.Select(n => { GameObject m = at(IM + "Shop/Models/" + n); m.AddComponent<Renderer>(); return m; }).ToList();
		Transform popUp = at(IM + "Bank/PopUp").AddComponent<pnl_Bank_PopUp>().transform;
		popUp.localPosition = new Vector3(-20000, 0, 0);
		at(IM + "Bank/Buy").AddComponent<pnl_Bank_Buy>().pop_up = popUp;
		at(IM + "Bank/Chenge").AddComponent<pnl_Bank_Chenge>().pop_up = popUp;
		at(IM + "Bank/Premium").AddComponent<pnl_Bank_Premium>().pop_up = popUp;
	}
}

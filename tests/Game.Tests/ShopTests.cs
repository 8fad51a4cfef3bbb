/*
 * Each test opens the lobby, often with the shop or bank panel, clicks through it with Game.Do,
 * and then checks labels, sprite names, panel positions and the operations captured by Game.Sent.
 * Purchases are checked against the player's funds, which these tests give as 5000 credits and 100
 * gold. Server answers are played with "reply" lines, and in two tests the static data is set
 * directly.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using System.Linq;
using Manager;
using UnityEngine;
using Xunit;

/// <summary>The lobby's shop and bank: catalogue, item information and inventory filter, buying and selling
/// one item, the basket, item counts, and the bank's lists.</summary>
public class ShopTests
{
	const string IM = "UIRoot/InterfaseManager/";
	const string S = IM + "Shop/";
	const string Count = S + "ItemShopCount/";

	static void OpenShop() { Game.ToLobby(); Game.Do("click " + IM + "Left_Menu/Buttons/B_Shop", "wait 0.2"); }

	/// <summary>The label texts (or sprite names) of one child of each row in a grid, in order.</summary>
	static string[] Rows(string grid, string child, bool sprite = false)
	{
		// Visits the grid's direct children in transform order; a row without the named child
		// throws. When sprite is true, the sprite name is read instead of the label text.
		return Game.Find(grid).transform.Cast<Transform>().Select(r => r.FindChild(child))
			.Select(c => sprite ? c.GetComponent<UISprite>().spriteName : c.GetComponent<UILabel>().text).ToArray();
	}

	/// <summary>
	/// The chat grid's last row in transform order is taken as the newest line.
	/// </summary>
	static string LastChat() { return Rows(IM + "Chat/ChatTextPanel/g_pnl", "TimeName").Last(); }
	static string[] Inventory() { return Rows(S + "InventarPanel/my_inventar", "img", true); }
	/// <summary>
	/// The tests expect -5000 once a panel has closed and 0 for a button that is shown.
	/// </summary>
	static float X(string path) { return Game.Find(path).transform.localPosition.x; }

	[Fact]
	public void TheShopListsTheCatalogueShowsAnItemAndFiltersTheInventory()
	{
		OpenShop();
		Assert.Equal(new[] { "Weapons", "Ammo", "Armour", "Medical" }, Rows(S + "CatList", "Label"));
		// The "#n" suffix picks the n-th clone, counting from 1: #3 below is Grenade, the third
		// item.
		Game.Do("click " + S + "CatList/B_Category(Clone)#2", "wait 0.1");
		Assert.Equal(new[] { "Light rounds", "Rifle rounds", "Grenade" }, Rows(S + "ItemPanel/ItemList", "Label"));
		Game.Do("click " + S + "ItemPanel/ItemList/Shop_Items(Clone)#3", "wait 0.1");
		Assert.Equal("Grenade", Game.Label(S + "LabelTxtName"));
		Assert.Equal("Explosive", Game.Label(S + "Item_Inform"));
		Assert.Equal("300", Game.Label(S + "Item_Inform_Cost"));
		Assert.True(Game.Find(S + "Models/Grenade").GetComponent<Renderer>().enabled);
		Assert.False(Game.Find(S + "Models/Pistol").GetComponent<Renderer>().enabled);
		Assert.Equal(new[] { "itm_a_l1", "itm_grenade", "itm_medkit" }, Inventory());
		// Selecting the first soldier shows only that soldier's items, and B_Warehouse switches
		// back to the storage list.
		Game.Do("click " + S + "CharPanel/CharGrid/pnl_shop_char(Clone)#1", "wait 0.1");
		Assert.Equal(new[] { "itm_ammo_rifle", "itm_medkit" }, Inventory());
		Game.Do("click " + S + "B_Warehouse", "wait 0.1");
		Assert.Equal(new[] { "itm_a_l1", "itm_grenade", "itm_medkit" }, Inventory());
	}

	[Fact]
	public void BuyingAndSellingOneItemSendsTheInventoryAndWritesTheChat()
	{
		OpenShop();
		// With the counter left at its starting count of 1, B_Add sends a single BUY_SELL_ITEM.
		Game.Do("click " + S + "B_Buy", "click " + Count + "B_Add");
		var buy = Game.Sent(ClientServerOprCode.BUY_SELL_ITEM).Single().Parameters;
		// Parameter 1 is 1 when buying here and -1 when selling below; 2 is the item id and 4 the
		// count.
		Assert.Equal(new object[] { 1, 101, 1 }, new[] { buy[1], buy[2], buy[4] });
		Assert.Contains("\"id\":303", (string)buy[3]);
		Assert.Contains("Bought: Pistol", LastChat());
		Game.Do("click " + S + "InventarPanel/my_inventar/B_Invent_Item(Clone)#1", "click " + S + "B_Buy");
		// Selling the first inventory item (Leg guards) shows a total of 525.
		Assert.Equal("525", Game.Label(Count + "Count"));
		Game.Do("click " + Count + "B_Add");
		var sell = Game.Sent(ClientServerOprCode.BUY_SELL_ITEM).Last().Parameters;
		Assert.Equal(new object[] { -1, 303, 1, 7 }, new[] { sell[1], sell[2], sell[4], sell[5] });
		Assert.Contains("Sold: Leg guards", LastChat());
	}

	/// <summary>"game" items are paid in credits (5000), "real" ones in gold (100): the total must not exceed them.</summary>
	[Theory]
	[InlineData(1, 10, "5000", true)]
	[InlineData(1, 11, "5500", false)]
	[InlineData(4, 5, "100", true)]
	[InlineData(4, 6, "120", false)]
	public void TheCounterBuysOnlyWhatTheFundsCover(int item, int count, string total, bool sent)
	{
		OpenShop();
		Game.Do("click " + S + "ItemPanel/ItemList/Shop_Items(Clone)#" + item, "click " + S + "B_Buy");
		// The counter starts at 1, so count - 1 clicks. Item 1 costs 500 credits, so 10 × 500 =
		// 5000 is allowed and 5500 is not; item 4 costs 20 gold, so 100 is allowed and 120 is not.
		for (int i = 1; i < count; i++) Game.Do("click " + Count + "B_Pluse_h1");
		Assert.Equal(total, Game.Label(Count + "Count"));
		Game.Do("click " + Count + "B_Add");
		Assert.Equal(sent, Game.Sent(ClientServerOprCode.BUY_SELL_ITEM).Count == 1);
		// An empty push message shows that the purchase went through with no warning.
		Assert.Equal(sent ? "" : "Not enough money.", Game.Label(IM + "PushMsg/Label"));
	}

	[Fact]
	public void TheBasketBuysAndSellsAndTheAnswerUpdatesMoneyAndInventory()
	{
		OpenShop();
		// B_Sell without a selection puts the shop item into the buy list, and with the inventory
		// item selected it puts that item into the sell list.
		Game.Do("click " + S + "B_Sell", "click " + S + "B_Sell", "click " + S + "InventarPanel/my_inventar/B_Invent_Item(Clone)#1",
			"click " + S + "B_Sell", "click " + S + "B_Sell", "wait 0.1");
		// the same shop item counts twice, the same inventory item once
		Assert.Equal("Buy(2)\n1000\n0\n", Game.Label(S + "l_buy_info"));
		// The sale total of 525 is shown but, per the class's rule, it doesn't count towards
		// paying for purchases.
		Assert.Equal("Cell(1)\n525\n0\n", Game.Label(S + "l_cel_info"));
		Assert.Equal("Bag (3)", Game.Label(S + "B_Open/Label"));
		Game.Do("click " + S + "B_Open", "wait 0.1");
		Assert.Equal(new[] { "Pistol", "Pistol" }, Rows(S + "Basket/g_buy", "Info"));
		Assert.Equal(new[] { "Leg guards" }, Rows(S + "Basket/g_sell", "Info"));
		// Deleting one of the two pistols leaves one buy and one sale for B_Ok to send.
		Game.Do("click " + S + "Basket/g_buy/buy_sell_item(Clone)#1/B_Delete", "wait 0.1", "click " + S + "Basket/B_Ok");
		var op = Game.Sent(ClientServerOprCode.BUY_BASKET_ITEM).Single().Parameters;
		// Parameter 1 carries the items sold as inventory JSON, and parameter 2 the ids still
		// being bought, each followed by a comma.
		Assert.Equal("{\"allPlayerItems\":[{\"id\":303,\"amount\":1,\"location\":\"-1,none\"}]}", op[1]);
		Assert.Equal("101,", op[2]);
		Assert.Contains("Sold: Leg guards", LastChat());
		// The reply stands for the server's answer: the new inventory, 5025 credits and 100 gold,
		// which the client must show and then close and empty the basket.
		Game.Do("reply UPDATE_INVENTAR_AND_MONEY 1=s:{\"allPlayerItems\":[{\"id\":101,\"amount\":1,\"location\":\"-1,none\"}]} 2=i:5025 3=i:100", "wait 0.1");
		Assert.Equal("5025", Game.Label(IM + "Information/rm"));
		Assert.Equal(new[] { "itm_pistol" }, Inventory());
		Assert.Equal(-5000f, X(S + "Basket"));
		Assert.Equal("Bag (0)", Game.Label(S + "B_Open/Label"));
	}

	/// <summary>The basket's totals: "game" items against credits (5000), the rest against gold (100); sales don't pay.</summary>
	[Theory]
	[InlineData(new[] { 102, 102, 101 }, true)]
	[InlineData(new[] { 102, 102, 102 }, false)]
	[InlineData(new[] { 141, 141, 141, 141, 141, 101 }, true)]
	[InlineData(new[] { 141, 141, 141, 141, 141, 141 }, false)]
	public void TheBasketIsBoughtOnlyWhenBothTotalsAreCovered(int[] ids, bool sent)
	{
		OpenShop();
		// Filling the static buy list directly skips the clicks; opening the basket then prices
		// these ids. Two 102s and a 101 pass, three 102s don't.
		pnl_Shop.buyList = new List<int>(ids);
		Game.Do("click " + S + "B_Open", "click " + S + "Basket/B_Ok");
		Assert.Equal(sent, Game.Sent(ClientServerOprCode.BUY_BASKET_ITEM).Count == 1);
		Assert.Equal(sent ? "" : "Not enough money.", Game.Label(IM + "PushMsg/Label"));
	}

	/// <summary>A soldier's ammunition (step 10) or medkits (step 1) dropped on the storage ask how many.</summary>
	[Theory]
	[InlineData(1, 2, "20/30", 202, 20)]
	[InlineData(1, 4, "30/30", 202, 30)]
	[InlineData(2, 3, "2/2", 401, 2)]
	public void ItemCountsAskHowManyAmmunitionOrMedkitsToMove(int row, int plus, string label, int id, int count)
	{
		Game.ToLobby();
		const string B = IM + "Barracks/";
		// Dragging a soldier's item onto the storage grid opens the ItemCount panel instead of
		// moving the item at once.
		Game.Do("drag " + B + "SelectCharItems/CharItemPanel/CurentCharItemGrid/Item(Clone)#" + row + " " + B + "AllItem/AllItemPanel/AllItemGrid", "wait 0.1");
		// The counter starts at 0 and stops at the soldier's amount: ammunition rises by 10 (2
		// clicks give 20, 4 stop at 30), medkits by 1 (3 clicks stop at 2).
		for (int i = 0; i < plus; i++) Game.Do("click " + IM + "ItemCount/B_Pluse_h1");
		Assert.Equal(label, Game.Label(IM + "ItemCount/Count"));
		Game.Do("click " + IM + "ItemCount/B_Add");
		var op = Game.Sent(ClientServerOprCode.PLAYER_INVENTAR_COUNT).Single().Parameters;
		// Parameter 3 is -1 and parameter 5 "-1,none" in every case; only the id and the count
		// change.
		Assert.Equal(new object[] { id, count, -1, "-1,none" }, new[] { op[1], op[2], op[3], op[5] });
		Assert.Equal(-5000f, X(IM + "ItemCount"));
	}

	[Fact]
	public void TheBankListsItsOffersExchangesAndPremiumsAndGoldIsNotBoughtUnpaid()
	{
		Game.ToLobby();
		Game.Do("click " + IM + "Left_Menu/Buttons/B_Bank", "wait 0.1");
		const string B = IM + "Bank/";
		Assert.Equal(new[] { "100", "500" }, Rows(B + "Buy/Grid", "l_set"));
		Assert.Equal(new[] { "1000", "6000" }, Rows(B + "Chenge/Grid", "l_set"));
		Assert.Equal(new[] { "Basic", "Upgrade", "Master" }, Rows(B + "Premium/Grid", "l_name"));
		Game.Do("click " + B + "Chenge/Grid/Bank_Chenge(Clone)#1");
		Assert.Equal("Exchange 10 gold for 1000 credits?", Game.Label(B + "PopUp/Label"));
		Game.Do("click " + B + "PopUp/B_Ok", "click " + B + "Premium/Grid/Bank_Premium(Clone)#3");
		Assert.Equal("Buy premium Master for 72 hours?\n+10% weapon mastery\n+10% rank points\n", Game.Label(B + "PopUp/Label"));
		Game.Do("click " + B + "PopUp/B_Ok");
		// Each confirmed popup sends one operation with code 8: exchange row 1 gives "2,1" and
		// premium row 3 gives "3,3", in click order.
		Assert.Equal(new[] { "2,1", "3,3" }, Game.Sent(8).Select(o => o.Parameters[1] + "," + o.Parameters[2]).ToArray());
		int sent = PhotonPeer.SentOperations.Count;
		// Buying a gold offer must send nothing and leave the gold label at 100.
		Game.Do("click " + B + "Buy/Grid/Bank_Buy(Clone)#1", "wait 0.1");
		Assert.Equal(sent, PhotonPeer.SentOperations.Count);
		Assert.Equal("100", Game.Label(IM + "Information/bm"));
	}

	/// <summary>An exchange or premium dearer than the gold (100) says so and offers no OK.</summary>
	[Theory]
	[InlineData("Chenge/Grid/Bank_Chenge(Clone)#2", 40, "[ff0000]Not enough gold[-]\n")]
	[InlineData("Premium/Grid/Bank_Premium(Clone)#1", 40, "[ff0000]Not enough gold[-]\nPremium Basic:\n+10% experience\n+10% credits\n")]
	public void TheBankSaysWhenTheGoldIsShort(string row, int gold, string text)
	{
		Game.ToLobby();
		// The gold is lowered before the bank opens, so 40 gold is short for the second exchange
		// and for Basic premium.
		PlayerManager._PlayerData.gold = gold;
		Game.Do("click " + IM + "Left_Menu/Buttons/B_Bank", "click " + IM + "Bank/" + row);
		Assert.Equal(text, Game.Label(IM + "Bank/PopUp/Label"));
		// At x 0 the cancel button takes the place of an OK button.
		Assert.Equal(0f, Game.Find(IM + "Bank/PopUp/B_Cancel").transform.localPosition.x);
	}
}

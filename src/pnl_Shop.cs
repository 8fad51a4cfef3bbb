/*
 * Runs a shop screen that lists categories, the items of the chosen category, the player's stored
 * items and characters, and shows details and a basket summary for the selected item. The static
 * methods are called from the tiles this panel creates. They only record the selection and raise a
 * flag, and Update redraws on the next frame the panel is active. Buying and selling share one
 * selection pair: each static selector sets the other side's id to -1, so after either call at
 * most one of them is non-negative. Clicks add entries to the static buyList and cellList, and
 * GetBasket totals them onto labels. Player manager events redraw the inventory and empty the
 * basket. Start assigns b_buy and shopModels, so it must run before anything calls the static
 * selectors.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using DRADELOR;
using DRADELOR.Events;
using Utilit;
using Models;

public class pnl_Shop : MonoBehaviour {
	/// <summary>
	/// Prefabs loaded in Start from a Resources folder; every list rebuild instantiates one copy
	/// per row.
	/// </summary>
	private GameObject go_catalog_item;      // ссылка на каталог панель
	private GameObject go_shop_item;         // ссылка на панель
    private GameObject go_inventory_item;    // ссылка на панель
    private GameObject go_char_item;         // ссылка на панель
	
	private UIGrid g_catalog_list;          // список панелей в каталоге
	private UIGrid g_item_list;             // список панелей в каталоге
    private UIGrid g_inventory_list;        // список панелей в каталоге
    private UIGrid g_char_list;             // список панелей в каталоге
    private Vector3 g_poss;                  // координаты для скролинга
    /// <summary>
    /// Local position of the inventory grid as laid out in the scene, captured in Start before any
    /// rebuild; Reposition moves the grid back here after a rebuild shifts it to x = -10000.
    /// </summary>
    private Vector3 b_inv_pos;               // позиция инвентаря
	
	// списки
	private List<GameObject> catsGo;
	/// <summary>
	/// Instances currently shown in each grid; each rebuild destroys all of them and starts a fresh
	/// list.
	/// </summary>
	private List<GameObject> itemGo;
    private List<GameObject> inventoryGo;
    private List<GameObject> charGo;

    /// <summary>
    /// выбраный итем
    /// </summary>
	public static int curentShopItemCheck = 0;
    /// <summary>
    /// Id of the inventory item picked for selling, or -1 when the buy side is active.
    /// </summary>
    public static int curentShopItemCheckSell = -1;
    /// <summary>
    /// Value passed as cc to ReUpdateSellItemInformation; this class only stores it.
    /// </summary>
    public static int counter_cell = -1;
    /// <summary>
    /// выбраный каталог
    /// </summary>
    public static string curentCatCheck = "sn_0";

    /// <summary>
    /// цена и количество выбраного итема 
    /// </summary>
    public static int curecnCost = 0;
    /// <summary>
    /// Count from the shop entry, shown as the first row for ammo; a sell selection leaves it at
    /// the previous value.
    /// </summary>
    public static int curecnCount = 0;
    public static string Gtype = "$";
    /// <summary>
    /// Inventory filter: -1 lists items located "none", any other value lists that character's
    /// "inventory" items.
    /// </summary>
    public static int curent_char_set = -1;
	
	// флаги проверки перепрорисовки окон
	private static bool isUpdateItem = false;
	private static bool isUpdateItemInformation = false;
    public static bool isUpdateItemInventory = false;
    public static bool isReUpdateCharFilter = false;
    public static bool isReset = false;

    /// <summary>
    /// информация об итеме
    /// </summary>
    private UILabel l_Item_Inform, l_Item_Inform_count, l_Item_Inform_count2,
                    l_Item_Name, l_Item_Cost, l_cel_info,
                    l_buy_info, l_text_no_item;

    /// <summary>
    /// Scrollbar of the item list, set back to 0 after each rebuild and whenever isReset is raised.
    /// </summary>
    private UIScrollBar item_scrol;

	/// <summary>
    /// панели управления
	/// </summary>
    private static BasicControl b_buy, b_sell, b_warehouse, b_bag, b_open;
    private static pnl_Shop_Models shopModels;

    /// <summary>
    /// корзина
    /// </summary>
    public static List<mdl_Inventory_Item> cellList;
    /// <summary>
    /// Buy basket of item ids; b_sell appends the id on every click, so repeats are allowed and
    /// each one adds to the totals.
    /// </summary>
    public static List<int> buyList;

    /// <summary>
    /// Текущий шмотка для продажи
    /// </summary>
    static mdl_Inventory_Item cur_mii;
    /// <summary>
    /// Last character id given to ReUpdateCharFilter other than -1; b_bag reapplies it and it
    /// starts at 0 until then.
    /// </summary>
    public static int lastClickChar;

    /// <summary>
    /// Currency icon, hidden in Start with alpha 0 and made visible by the first UpdateInformation.
    /// </summary>
    public static UISprite ico_crystal;

	void OnEnable() {
        Manager.PlayerManager.PlayerDataLoad += OnShowInventoryItemEvent;
        Manager.PlayerManager.BasketUpdateEvent += ReupdateEvent;
	}
	
	/// <summary>
	/// Unsubscribing keeps the managers from calling into a disabled panel.
	/// </summary>
	void OnDisable() {
        Manager.PlayerManager.PlayerDataLoad -= OnShowInventoryItemEvent;
        Manager.PlayerManager.BasketUpdateEvent -= ReupdateEvent;
	}
	
	// Use this for initialization
	void Start () {
		// Statics outlive any one component, so each new panel resets the selection and flags to
		// their starting values.
		curentCatCheck = "sn_0";
		
		// обнуляем переменные
		curentShopItemCheck = 0;
        curentShopItemCheckSell = -1;
		curecnCost = 0;
		curecnCount = 0;
		
		// обнуляем флаги
		isUpdateItem = false;
		isUpdateItemInformation = false;
        isUpdateItemInventory = false;
		
		// создаємо списки
		catsGo = new List<GameObject>();
		itemGo = new List<GameObject>();
        inventoryGo = new List<GameObject>();
        charGo = new List<GameObject>();

		b_buy = (BasicControl)transform.FindChild("B_Buy").GetComponent("BasicControl");
		// All five buttons share one handler, which tells them apart by comparing the sender with
		// each field.
		b_buy.addEventListener("button_click", ButtonClickHandler);
        b_sell = (BasicControl)transform.FindChild("B_Sell").GetComponent("BasicControl");
        b_sell.addEventListener("button_click", ButtonClickHandler);
        b_warehouse = (BasicControl)transform.FindChild("B_Warehouse").GetComponent("BasicControl");
        b_warehouse.addEventListener("button_click", ButtonClickHandler);
        b_bag = (BasicControl)transform.FindChild("B_Bag").GetComponent("BasicControl");
        b_bag.addEventListener("button_click", ButtonClickHandler);
        b_open = (BasicControl)transform.FindChild("B_Open").GetComponent("BasicControl");
        b_open.addEventListener("button_click", ButtonClickHandler);
		
		// сетка каталогов
		g_catalog_list = (UIGrid)transform.FindChild("CatList").GetComponent("UIGrid");
		//сетка итемов
        g_item_list = (UIGrid)transform.FindChild("ItemPanel").FindChild("ItemList").GetComponent("UIGrid");
        //сетка инвентаря
        g_inventory_list = (UIGrid)transform.FindChild("InventarPanel").FindChild("my_inventar").GetComponent("UIGrid");
        // Must be read here, before ShowShopItem or an inventory rebuild moves the grid.
        b_inv_pos = g_inventory_list.transform.localPosition;
        // сетка персонажей
        g_char_list = (UIGrid)transform.FindChild("CharPanel").FindChild("CharGrid").GetComponent("UIGrid");
		
		// подгружаем итемы для списка
		go_catalog_item = (GameObject)Resources.Load("Pref/Panels/B_Category", typeof(GameObject));
        go_shop_item = (GameObject)Resources.Load("Pref/Panels/Shop_Items", typeof(GameObject));
        go_inventory_item = (GameObject)Resources.Load("Pref/Panels/B_Invent_Item", typeof(GameObject));
        go_char_item = (GameObject)Resources.Load("Pref/Panels/pnl_shop_char", typeof(GameObject));
        
        // информация об элементе в списке
        l_Item_Inform = (UILabel)transform.FindChild("Item_Inform").GetComponent("UILabel");
        l_Item_Inform_count = (UILabel)transform.FindChild("Item_Inform_Count").GetComponent("UILabel");
        l_Item_Inform_count2 = (UILabel)transform.FindChild("Item_Inform_Count2").GetComponent("UILabel");
        l_Item_Name = (UILabel)transform.FindChild("LabelTxtName").GetComponent("UILabel");
        l_Item_Cost = (UILabel)transform.FindChild("Item_Inform_Cost").GetComponent("UILabel");

        l_cel_info = (UILabel)transform.FindChild("l_cel_info").GetComponent("UILabel");
        l_buy_info = (UILabel)transform.FindChild("l_buy_info").GetComponent("UILabel");
        l_text_no_item = (UILabel)transform.FindChild("rText").GetComponent("UILabel");
        ico_crystal = (UISprite)transform.FindChild("Ico_crystal").GetComponent("UISprite");
        // Alpha 0 keeps the icon hidden until an item's details are drawn.
        ico_crystal.color = new Color(1f, 1f, 1f, 0f);

        item_scrol = (UIScrollBar)transform.FindChild("ItemScroll").GetComponent("UIScrollBar");

        shopModels = transform.FindChild("Models").GetComponent<pnl_Shop_Models>();

        // Fresh static baskets, so whatever an earlier panel left in them is dropped.
        cellList = new List<mdl_Inventory_Item>();
        buyList = new List<int>();

		// рисуем каталоги
		CreateCategory();
		// рисуем начальый список итемов
		ShowShopItem();

        // The order matters: ShowShopItem selects the first item of "sn_0" through
        // ReUpdateItemInformation, which needs b_buy and shopModels assigned above, and GetBasket
        // needs both lists created.
        GetBasket();

        item_scrol.scrollValue = 0;
	}

    /// <summary>
    /// b_buy works on whichever side is selected, buy first. It opens the ItemShopCount dialog with
    /// a third argument of 1 for ammo and medical items, otherwise 2 for buying or 3 for selling,
    /// and a fourth argument of 1 for buying or -1 for selling.
    /// </summary>
    private void ButtonClickHandler(object target, EventArgs args)
    {
        if (target == b_buy)
        {            
            if (curentShopItemCheck > -1)
            {
                if (Manager.ItemManager.GetItem(curentShopItemCheck).type != "ammo"
                    && Manager.ItemManager.GetItem(curentShopItemCheck).type != "medical")
                {
                    transform.FindChild("ItemShopCount").GetComponent<pnl_Shop_Counter>().Show(Manager.ItemManager.GetItem(curentShopItemCheck),
                        Manager.ShopManager.GetItemShop(curentShopItemCheck), 2, 1, 0, -1);
                }
                else
                {
                    transform.FindChild("ItemShopCount").GetComponent<pnl_Shop_Counter>().Show(Manager.ItemManager.GetItem(curentShopItemCheck),
                        Manager.ShopManager.GetItemShop(curentShopItemCheck), 1, 1, 0, -1);
                }
            }
            else
                if (curentShopItemCheckSell > -1)
                {
                    if (Manager.ItemManager.GetItem(curentShopItemCheckSell).type != "ammo"
                        && Manager.ItemManager.GetItem(curentShopItemCheckSell).type != "medical")
                    {
                        transform.FindChild("ItemShopCount").GetComponent<pnl_Shop_Counter>().Show(Manager.ItemManager.GetItem(curentShopItemCheckSell),
                            Manager.ShopManager.GetItemShop(curentShopItemCheckSell), 3, -1, cur_mii.amount, Manager.PlayerManager._PlayerData.allPlayerItems.IndexOf(cur_mii));
                    }
                    else
                    {
                        transform.FindChild("ItemShopCount").GetComponent<pnl_Shop_Counter>().Show(Manager.ItemManager.GetItem(curentShopItemCheckSell),
                            Manager.ShopManager.GetItemShop(curentShopItemCheckSell), 1, -1, cur_mii.amount, Manager.PlayerManager._PlayerData.allPlayerItems.IndexOf(cur_mii));
                    }
                }
        }
        else if (target == b_sell)
        {
            // Each click on b_sell puts the current selection into the matching basket and
            // refreshes the basket labels at once.
            if (curentShopItemCheck>-1)
            {
                buyList.Add(curentShopItemCheck);
                GetBasket();
            }
            else if (curentShopItemCheckSell > -1)
            {
                if (!cellList.Contains(cur_mii))
                {
                    cellList.Add(cur_mii);
                    GetBasket();
                }
            }
        }
        else if (target == b_warehouse)
        {
            // Warehouse view: the buttons swap their checked state and the filter becomes -1, so
            // the list shows items located "none".
            b_warehouse.GetComponent<ShopCharButton>().Check();
            b_bag.GetComponent<ShopCharButton>().NoCheck();
            ReUpdateCharFilter(-1);
        }
        else if (target == b_bag)
        {
            b_warehouse.GetComponent<ShopCharButton>().NoCheck();
            b_bag.GetComponent<ShopCharButton>().Check();
            // Bag view shows the last character chosen, or character 0 if none was chosen yet.
            ReUpdateCharFilter(lastClickChar);
        }
        else if (target == b_open)
        {
            transform.FindChild("Basket").GetComponent<pnl_Shop_Basket>().Show();
        }
    }

    /// <summary>
    /// Sets the inventory filter, and Update rebuilds the list on the next frame. A real character
    /// id also checks b_bag as a b_bag click would, so choosing a character tile switches to the
    /// bag view.
    /// </summary>
    public static void ReUpdateCharFilter(int id)
    {
        curent_char_set = id;
        if (id != -1)
        {
            lastClickChar = id;
            b_warehouse.GetComponent<ShopCharButton>().NoCheck();
            b_bag.GetComponent<ShopCharButton>().Check();
        }
        isReUpdateCharFilter = true;
    }
	
	/// <summary>
	/// Перерисовать список итемов
	/// </summary>
	/// <param name='name'>
	/// Имя нового списка
	/// </param>
	public static void ReUpdateItem(string name)
	{
		// Update resets the draggable panel and rebuilds the item grid for this category on the
		// next frame; the name is used as a key of _ShopItemList.
		curentCatCheck = name;
		isUpdateItem = true;
	}
	
	/// <summary>
	/// Перерисовать инфу о выбраном итеме
	/// </summary>
	/// <param name='id'>
	/// ID нового итема
	/// </param>
	/// <param name='cost'>
	/// Цена нового итема
	/// </param>
	/// <param name='count'>
	/// Количество нового итема
	/// </param>
	public static void ReUpdateItemInformation(int id, int cost, int count, string tp)
    {
        // Switches to the buy side: clears the sell id, gives b_buy the buy label, shows the 3D
        // model unless the id is negative, and stores cost, count and currency type for
        // UpdateInformation.
        curentShopItemCheck = id;
        curentShopItemCheckSell = -1;
        ((UILabel)b_buy.transform.FindChild("Label").GetComponent<UILabel>()).text = Localizer.GetText("global.btl_shop_buy");
        if (curentShopItemCheck>=0)
            shopModels.ShowWeapon(Manager.ItemManager.GetItem(curentShopItemCheck).name, curentShopItemCheck);
		curecnCost = cost;
		curecnCount = count;
        Gtype = tp;
		isUpdateItemInformation = true;
	}

    /// <summary>
    /// Switches to the sell side. Only the cost is stored, so curecnCount and Gtype keep their
    /// earlier values, and cur_mii becomes the entry that b_buy and b_sell act on.
    /// </summary>
    public static void ReUpdateSellItemInformation(int id, int cost, mdl_Inventory_Item mii, int cc)
    {
        curentShopItemCheck = -1;
        curentShopItemCheckSell = id;
        counter_cell = cc;
        ((UILabel)b_buy.transform.FindChild("Label").GetComponent<UILabel>()).text = Localizer.GetText("global.btl_shop_cel");
        if (curentShopItemCheckSell >= 0)
            shopModels.ShowWeapon(Manager.ItemManager.GetItem(curentShopItemCheckSell).name, curentShopItemCheckSell);
        curecnCost = cost;
        isUpdateItemInformation = true;
        cur_mii = mii;
    }
	
	/// <summary>
	/// Прорисовка каталогов
	/// </summary>
	public void CreateCategory()
	{
		// очишаем список
		for(int k=0; k<catsGo.Count; k++) {
			if( catsGo.Count>0 && k<catsGo.Count) {
				Destroy(catsGo[k].gameObject);
			}
		}
		catsGo = new List<GameObject>();
		g_catalog_list.repositionNow = true;

		// One button for each category of _ShopItemList in its enumeration order, except the key
		// "sn_000".
		foreach(KeyValuePair<string, List<mdl_Shop_Item>> category in Manager.ShopManager._ShopItemList)
		{
            if (category.Key != "sn_000")
            {
                // Setting transform.parent keeps the world scale, so localScale is set back to 1
                // to match the grid.
                GameObject child = (GameObject)Instantiate(go_catalog_item, transform.position, transform.rotation);
                catsGo.Add(child);
                child.transform.parent = g_catalog_list.transform;
                child.transform.localScale = new Vector3(1f, 1f, 1f);
                child.GetComponent<pnl_Category>().Init(category.Key);
            }
		}
	}
	
	/// <summary>
	/// Показать итемы в списке итемов, пересоздать их
	/// </summary>
	private void ShowShopItem()
	{
		// зачишаем список
		for(int k=0; k < itemGo.Count; k++) {
			if( itemGo.Count>0 && k<itemGo.Count) {
				Destroy(itemGo[k].gameObject);
			}
		}
		itemGo = new List<GameObject>();
		g_item_list.repositionNow = true;
		// Перемещаем список вправо для того чтобы елементы грамотно перерисовались
		g_item_list.transform.localPosition = new Vector3(-10000, 0, 0);
        // Marks the first item; its data becomes the current selection, so an empty category
        // leaves the previous selection in place.
        int ii = 0;
		
		// создаём список
		foreach(mdl_Shop_Item item in Manager.ShopManager._ShopItemList[curentCatCheck])
		{
			GameObject child = (GameObject)Instantiate(go_shop_item, transform.position, transform.rotation);
			itemGo.Add(child);
			child.transform.parent = g_item_list.transform;
			child.transform.localScale = new Vector3(1f, 1f, 1f);
			// z = -50 places the tile in front of the grid plane.
			child.transform.localPosition = new Vector3(0f, 0f, -50f);
			// рисуем итем
			mdl_Item it = Manager.ItemManager.GetItem(item.itemId);
            child.GetComponent<pnl_Shop_Item>().Init(it.show_name, item.count, item.coast, it.id, item.type);
			// если первый в списке загружаем информацию в инфопанель
            if (ii == 0)
            {
                // This raises isUpdateItemInformation, and Update checks that flag after the item
                // rebuild, so the details refresh in the same frame.
                ReUpdateItemInformation(it.id, item.coast, item.count, item.type);
            }
            ii++;
		}
        // After the frame ends and the destroyed tiles are gone, Reposition lays out every grid
        // again and moves the item grid back to the origin.
        StartCoroutine(Reposition());
        item_scrol.scrollValue = 0;
	}

    /// <summary>
    /// Rebuilds one tile for each character of the player and hands each tile this panel.
    /// </summary>
    private void ShowCharachter()
    {
        // зачишаем список
        for (int k = 0; charGo.Count > 0 && k < charGo.Count; k++)
        {
            Destroy(charGo[k].gameObject);
        }
        charGo = new List<GameObject>();

        foreach (mdl_Character chr in Manager.PlayerManager._PlayerData.characters)
        {
            GameObject child = (GameObject)Instantiate(go_char_item, transform.position, transform.rotation);
            charGo.Add(child);
            child.transform.parent = g_char_list.transform;
            child.transform.localScale = new Vector3(1f, 1f, 1f);
            child.transform.localPosition = new Vector3(0f, 0f, -50f);
            child.GetComponent<pnl_Shop_Char>().Init(chr, this);
        }
    }

    /// <summary>
    /// Rebuilds the inventory grid from allPlayerItems under the current filter. A location is
    /// split at the comma: the second part must be "none" (filter -1) or "inventory", and the first
    /// part parsed as an int must equal the filter. For example, with filter 3 "3,inventory" is
    /// listed, and with filter -1 "-1,none" is. A location with no comma or a non-numeric first
    /// part throws.
    /// </summary>
    void OnShowInventoryItemEvent(object sender, EventArgs e)
    {
        // зачишаем список
        for (int j = 0; inventoryGo.Count > 0 && j < inventoryGo.Count; j++)
        {
            Destroy(inventoryGo[j].gameObject);
        }
        inventoryGo = new List<GameObject>();
        g_inventory_list.repositionNow = true;

        // Перемещаем список вправо для того чтобы елементы грамотно перерисовались
        g_inventory_list.transform.localPosition = new Vector3(-10000, 0, 0);

        string loc = string.Empty;
        if (curent_char_set == -1)
        {
            loc = "none";
        }
        else
        {
            loc = "inventory";
        }

        int j2 = 0;
        foreach (mdl_Inventory_Item mii in Manager.PlayerManager._PlayerData.allPlayerItems)
        {
            string[] lctmp = mii.location.Split(',');
            if (lctmp[1] == loc && int.Parse(lctmp[0]) == curent_char_set)
            {
                GameObject child = (GameObject)Instantiate(go_inventory_item, transform.position, transform.rotation);
                inventoryGo.Add(child);
                child.transform.parent = g_inventory_list.transform;
                child.transform.localScale = new Vector3(1f, 1f, 1f);
                child.transform.localPosition = new Vector3(0f, 0f, 0f);

                // рисуем итем
                mdl_Item it = Manager.ItemManager.GetItem(mii.id);
                mdl_Shop_Item sp = Manager.ShopManager.GetItemShop(mii.id);
                // The tile price is 75% of the shop cost, rounded to even: cost 10 gives 7.5 → 8,
                // cost 6 gives 4.5 → 4, cost 9 gives 6.75 → 7; GetBasketCellCost truncates, so
                // cost 10 counts as 7 there.
                child.GetComponent<pnl_Inventa_Item>().Init(it, it.name, mii.amount, (int)Math.Round(sp.coast * 0.75f), it.id, it.img, mii, j2);
                // Index among the listed entries only, not among all of allPlayerItems.
                j2++;
            }
        }
        StartCoroutine(Reposition());
    }
	
	/// <summary>
	/// Показать инвентарь
	/// </summary>
	private void ShowInventoryItem()
	{
		// зачишаем список
		for(int j = 0; inventoryGo.Count>0 && j<inventoryGo.Count; j++) {
			Destroy(inventoryGo[j].gameObject);
		}
		inventoryGo = new List<GameObject>();
		g_inventory_list.repositionNow = true;

        // Перемещаем список вправо для того чтобы елементы грамотно перерисовались
		g_inventory_list.transform.localPosition = new Vector3(-10000, 0, 0);

        int j2 = 0;
        foreach (mdl_Inventory_Item mii in Manager.PlayerManager._PlayerData.allPlayerItems)
        {
            string[] lctmp = mii.location.Split(',');
            if (lctmp[1] == "none")
            {
                GameObject child = (GameObject)Instantiate(go_inventory_item, transform.position, transform.rotation);
                inventoryGo.Add(child);
                child.transform.parent = g_inventory_list.transform;
                child.transform.localScale = new Vector3(1f, 1f, 1f);
                child.transform.localPosition = new Vector3(0f, 0f, 0f);

                // рисуем итем
                mdl_Item it = Manager.ItemManager.GetItem(mii.id);
                mdl_Shop_Item sp = Manager.ShopManager.GetItemShop(mii.id);
                child.GetComponent<pnl_Inventa_Item>().Init(it, it.name, mii.amount, (int)Math.Round(sp.coast * 0.75f), it.id, it.img, mii, j2);
                j2++;
            }
        }
        StartCoroutine(Reposition());
	}
	
	/// <summary>
	/// Обновление информации о итеме типа модернизация, броня, итем
	/// </summary>
	private void UpdateInformation()
	{
        int id = 0;
        // The buy id takes precedence; otherwise the sell id is used, and its price reflects the
        // curecnCost set by ReUpdateSellItemInformation.
        if (curentShopItemCheck>-1)
        {
            id = curentShopItemCheck;
            mdl_Item m = Manager.ItemManager.GetItem(id);

            var tp = Manager.ShopManager.GetItemShop(id).type;
            
            // The sprite depends on the shop entry's type when buying, while the sell branch below
            // always uses "r32".
            if (tp == "game")
            {
                ico_crystal.spriteName = "r32";
                l_Item_Cost.text = curecnCost.ToString();
            }
            else
            {
                ico_crystal.spriteName = "b32";
                l_Item_Cost.text = curecnCost.ToString();
            }
        }
        else
        {
            id = curentShopItemCheckSell;
            mdl_Item m = Manager.ItemManager.GetItem(id);

            var tp = Manager.ShopManager.GetItemShop(id).type;

            ico_crystal.spriteName = "r32";
            Debug.Log(curecnCost);
            if (tp == "game")
            {
                l_Item_Cost.text = curecnCost.ToString();
            }
            else
            {
                // For non-"game" items being sold, the displayed cost is curecnCost times 100,
                // formatted as a float string.
                l_Item_Cost.text = (curecnCost*100f).ToString();
            }
        }
        
        // Shows the currency icon that Start hid.
        ico_crystal.color = new Color(1f, 1f, 1f, 1f);

        mdl_Item ms = Manager.ItemManager.GetItem(id);
        
        // Weapons are recognized by their type string and other kinds by their runtime model
        // class; an item of none of these kinds keeps the text of the previous selection.
        if (Manager.ItemManager.IsShootWeapon(ms.type))
        {
            mdl_Item_Machine_Gun mm = (mdl_Item_Machine_Gun)Manager.ItemManager.GetItem(id);
            l_Item_Name.text = mm.show_name;
            l_Item_Inform.text = Localizer.GetText("shop.text.mdl_mg_text");

            if (ms.up_type > 0)
            {
                l_Item_Inform.text += "\n" + Localizer.GetText("global.up_item_msg");
            }
            // One value per line, so that each line lines up with a row of the localized text in
            // l_Item_Inform.
            l_Item_Inform_count.text = Manager.ItemManager.GetItem(mm.ammo_id).show_name + "\n"
                + mm.shotCount + "\n"
                + mm.weight + "\n"
                + mm.actionPoints + " " + Localizer.GetText("global.move_point") + "\n"
                + Manager.ItemManager.GetWPSkill(mm.name) + "\n"
                + mm.range[1] + "\n"
                + mm.shotDmg2[0] + " - " + mm.shotDmg2[1] + "\n"
                + mm.accuracy[1] + "%\n"
                + Manager.ItemManager.GetSpecial(mm.name) + "\n";
            // Five leading line breaks put range[0], shotDmg1 and accuracy[0] on rows 6 to 8, next
            // to range[1], shotDmg2 and accuracy[1] in the first column.
            l_Item_Inform_count2.text = "\n\n\n\n\n"+ mm.range[0] + " | \n"
                + mm.shotDmg1[0] + " - " + mm.shotDmg1[1] + " | \n"
                + mm.accuracy[0] + "% | \n";
        }
        else if (Manager.ItemManager.GetItemObjectType(ms) == typeof(mdl_Item_Ammo))
        {
            mdl_Item_Ammo ma = (mdl_Item_Ammo)Manager.ItemManager.GetItem(id);
            l_Item_Name.text = ma.show_name;
            l_Item_Inform.text = Localizer.GetText("shop.text.mdl_ammo_text");
            // The count comes from the shop entry, or from the last buy selection when selling.
            l_Item_Inform_count.text = Convert.ToString(curecnCount) + "\n"
                + ma.weight + "\n";
            l_Item_Inform_count2.text = String.Empty;
        }
        else if (Manager.ItemManager.GetItemObjectType(ms) == typeof(mdl_Item_Armor))
        {
            mdl_Item_Armor mar = (mdl_Item_Armor)Manager.ItemManager.GetItem(id);
            l_Item_Name.text = mar.show_name;
            l_Item_Inform.text = Localizer.GetText("shop.text.mdl_armor_text");

            if (ms.up_type > 0)
            {
                l_Item_Inform.text += "\n" + Localizer.GetText("global.up_item_msg");
            }
            // Six leading line breaks put armor and weight on rows 7 and 8 of the text.
            l_Item_Inform_count.text = "\n\n\n\n\n\n" + mar.armor + "\n"
                + mar.weight + "\n";
            l_Item_Inform_count2.text = String.Empty;
        }
        else if (Manager.ItemManager.GetItemObjectType(ms) == typeof(mdl_Item_Medic))
        {
            mdl_Item_Medic mme = (mdl_Item_Medic)Manager.ItemManager.GetItem(id);
            l_Item_Name.text = mme.show_name;
            l_Item_Inform.text = "\n\n" + Localizer.GetText("shop.text.mdl_medic_text");
            // Leading line breaks match the two extra line breaks added to l_Item_Inform above.
            l_Item_Inform_count.text = "\n\n" + "+" + mme.medication + "\n"
                + mme.weight + "\n"
                + mme.actionPoints + " " + Localizer.GetText("global.move_point") + "\n";
            l_Item_Inform_count2.text = String.Empty;
        }
        else if (Manager.ItemManager.GetItemObjectType(ms) == typeof(mdl_Item_Explosion))
        {
            mdl_Item_Explosion me = (mdl_Item_Explosion)Manager.ItemManager.GetItem(id);
            l_Item_Name.text = me.show_name;
            l_Item_Inform.text = Localizer.GetText("shop.text.mdl_explo_text");
            if (ms.up_type > 0)
            {
                l_Item_Inform.text += "\n" + Localizer.GetText("global.up_item_msg");
            }
            l_Item_Inform_count.text = Manager.ItemManager.GetItem(me.ammo_id).show_name + "\n"
                + me.shotCount + "\n"
                + me.weight + "\n"
                + me.actionPoints + " " + Localizer.GetText("global.move_point") + "\n"
                + Manager.ItemManager.GetWPSkill(me.name) + "\n"
                + me.radius + "\n"
                + me.range[1] + "\n"
                + me.shotDmg2[0] + " - " + me.shotDmg2[1] + "\n"
                + me.accuracy[1] + "%\n"
                + Manager.ItemManager.GetSpecial(me.name) + "\n";

            // Six line breaks here because radius adds a row: range[1], shotDmg2 and accuracy[1]
            // sit on rows 7 to 9 of the first column.
            l_Item_Inform_count2.text = "\n\n\n\n\n\n" + me.range[0] + " | \n"
                + me.shotDmg1[0] + " - " + me.shotDmg1[1] + " | \n"
                + me.accuracy[0] + "% | \n";
            
        }
	}
	
	/// <summary>
	/// Обновление
	/// </summary>
	void Update () {
		// Each flag is cleared before its work, so a flag raised during the work, such as the
		// details flag raised by ShowShopItem, is still handled, here or on the next frame.
		if(isUpdateItem)
		{
			isUpdateItem = false;
			// Puts the scroll view back at its start before the new list is built.
			g_item_list.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
			ShowShopItem();
		}

		if(isUpdateItemInformation)
		{
			isUpdateItemInformation = false;
			UpdateInformation();
		}

		if(isUpdateItemInventory)
		{
			isUpdateItemInventory = false;
            // Rebuilds both the "none" list and the character tiles, then asks the inventory grid
            // for a layout pass.
            ShowInventoryItem();
            ShowCharachter();
            g_inventory_list.repositionNow = true;
		}

        if (isReUpdateCharFilter)
        {
            isReUpdateCharFilter = false;
            // Rebuilds with the filter stored in curent_char_set.
            OnShowInventoryItemEvent(null, null);
        }

        if (isReset)
        {
            isReset = false;
            item_scrol.scrollValue = 0;
        }
		
		// показать текст що нема итемов
		if(g_inventory_list.transform.childCount == 0)
        {
            l_text_no_item.color = new Color(l_text_no_item.color.r, l_text_no_item.color.g, l_text_no_item.color.b, 1f);
		}
		else
        {
            l_text_no_item.color = new Color(l_text_no_item.color.r, l_text_no_item.color.g, l_text_no_item.color.b, 0f);
        }
	}

    /// <summary>
    /// Waiting for the end of the frame lets the deferred Destroy calls finish, so each grid lays
    /// out only the new children.
    /// </summary>
    IEnumerator Reposition() {
		yield return new WaitForEndOfFrame();
		g_item_list.repositionNow = true;
		g_catalog_list.repositionNow = true;
        g_inventory_list.repositionNow = true;
        g_char_list.repositionNow = true;

		g_item_list.transform.localPosition = new Vector3(0, 0, 0);
        g_inventory_list.transform.localPosition = b_inv_pos;
	}

    /// <summary>
    /// Writes "Buy(n)" or "Cell(n)" with the totals from the cost helpers below. For example, two
    /// buys of a "game" item costing 20 give "Buy(2)\n40\n0\n". The basket button shows the sum of
    /// both counts.
    /// </summary>
    private void GetBasket()
    {
        string tx = string.Empty;
        tx += "Buy("; tx += buyList.Count.ToString() + ")\n";
        tx += GetBasketBuyCost();
        l_buy_info.text = tx;

        string cell = string.Empty;
        cell += "Cell("; cell += cellList.Count + ")\n";
        cell += GetBasketCellCost();
        l_cel_info.text = cell;

        b_open.transform.FindChild("Label").GetComponent<UILabel>().text = Localizer.GetText("global.l_bag")
                                    + " (" + (buyList.Count+cellList.Count) + ")";
    }

    /// <summary>
    /// Sums buyList per currency: the "game" cost goes first and all other types second; an empty
    /// basket gives an empty string.
    /// </summary>
    private string GetBasketBuyCost()
    {
        int a = 0;
        int b = 0;
        if (buyList.Count > 0)
        {
            foreach (int bi in buyList)
            {
                if (Manager.ShopManager.GetItemShop(bi).type == "game")
                {
                    a += Manager.ShopManager.GetItemShop(bi).coast;
                }
                else
                {
                    b += Manager.ShopManager.GetItemShop(bi).coast;
                }
            }
            return a + "\n" + b + "\n";
        }
        return string.Empty;
    }

    private string GetBasketCellCost()
    {
        int a = 0;
        int b = 0;
        if (cellList.Count > 0)
        {
            foreach (mdl_Inventory_Item bi in cellList)
            {
                if (Manager.ShopManager.GetItemShop(bi.id).type == "game")
                {
                    // 75% of the cost, truncated toward zero: cost 10 adds 7, cost 9 adds 6.
                    a += (int)(Manager.ShopManager.GetItemShop(bi.id).coast *0.75f);
                }
                else
                {
                    // Non-"game" sell prices are truncated first and then multiplied by 100, so
                    // coast 10 adds 700. UpdateInformation scales the same kind of item by 100,
                    // so the two figures are on the same scale.
                    b += (int)(Manager.ShopManager.GetItemShop(bi.id).coast * 0.75f) * 100;
                }
            }
            return a + "\n" + b + "\n";
        }
        return string.Empty;
    }

    /// <summary>
    /// Checks the buy totals against the player's balances, "game" costs against credits and the
    /// others against gold. Sell proceeds are not counted, and an empty buyList passes whenever
    /// both balances are at least zero.
    /// </summary>
    public static bool CanReciveBasket()
    {
        int a = 0;
        int b = 0;
        if (buyList.Count > 0)
        {
            foreach (int bi in buyList)
            {
                if (Manager.ShopManager.GetItemShop(bi).type == "game")
                {
                    a += Manager.ShopManager.GetItemShop(bi).coast;
                }
                else
                {
                    b += Manager.ShopManager.GetItemShop(bi).coast;
                }
            }
        }

        if (a <= Manager.PlayerManager._PlayerData.credits && b <= Manager.PlayerManager._PlayerData.gold)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Сброс корзины и перерисовка инвентаря
    /// </summary>
    public void ReupdateEvent(object sender, EventArgs e)
    {
        transform.FindChild("Basket").GetComponent<pnl_Shop_Basket>().Close();
        buyList = new List<int>();
        cellList = new List<mdl_Inventory_Item>();
        
        OnShowInventoryItemEvent(null, null);
        ShowCharachter();
        GetBasket();
    }
}

/*
 * Drives an item upgrade panel. It lists the player's characters and the upgradeable items in two
 * groups: those whose location field reads "none", and those in the selected character's
 * inventory. For a chosen upgrade level it shows how the item's stats compare with the item that
 * level produces, then runs a purchase through two popups. Picking an item loads its per-level
 * table into curentUpgrade, and the level buttons only change curentCheckUpgrade and redraw. A buy
 * button checks the balance and opens the confirm popup, OK sends the server request, and
 * UpgradeComplit reports the result and unlocks the close button, which rebuilds every grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Models;
using Utilit;
using Manager;
using DRADELOR.Events;

/// <summary>
/// A single ButtonClickHandler serves every button and tells them apart by comparing the event
/// target with the stored control references.
/// </summary>
public class pnl_Upgrade : MonoBehaviour {

	private BasicControl up_lvl_1;//Уровень апгрейда 1
	private BasicControl up_lvl_2;//Уровень апгрейда 2
	private BasicControl up_lvl_3;//Уровень апгрейда 3
	private BasicControl up_lvl_4;//Уровень апгрейда 4
	private BasicControl up_lvl_5;//Уровень апгрейда 5
	private BasicControl b_buy_game;//Кнопка покупки апгрейда игровой валюте
	private BasicControl b_buy_real;//Кнопка покупки апгрейда реальной валюте
	private BasicControl b_ok;//Покупка мод окна
	private BasicControl b_cancel;//Покупка мод окна
	private BasicControl b_close;//Кнопка закрытия окна обработки
	private UIGrid g_char_grid;
	private UIGrid g_all_item_grid;
	private UIGrid g_cur_item_grid;
	private UILabel l_item_desc;//описание предмета
	private UILabel l_item_stat;//стата предмета
	private UILabel l_item_name;//имя  предмета
	private UILabel l_no_item;
	private UILabel l_no_item_2;
	private UILabel l_popup_text;//Мод окно покупки 
	private UILabel l_popup2_text;//Мод окно обработки
	private UILabel i_text;
	private UISprite s_check_sprite;
	
	
	
	private GameObject go_item;
	private GameObject go_char;
	
	/// <summary>
	/// Rows created for each grid are kept here so the next rebuild can destroy them before making
	/// new ones.
	/// </summary>
	private List<GameObject> itemGo;
	private List<GameObject> charGo;
	private List<GameObject> chrItemGo;

	/// <summary>
	/// This is the character whose inventory items are listed. ReupdateSelectChar sets it from
	/// outside, and ShowAllCharItem compares it with the first field of each item's location.
	/// </summary>
	public static int curentCheckChar;
	public static int curentCheckItem;
	/// <summary>
	/// The selected upgrade level, 1 to 5, set by the five level buttons. It is the key into
	/// curentUpgrade.
	/// </summary>
	public static int curentCheckUpgrade = 1;
	/// <summary>
	/// The selected item id, or -1 when nothing is selected. Because it is static, it outlives a
	/// panel instance, which is why Awake and Zero reset it.
	/// </summary>
	private static int checkItemId = -1;
	/// <summary>
	/// This is the index passed to the item row's Init, which is the item's position in
	/// allPlayerItems. It goes back to the server with the upgrade request.
	/// </summary>
	private static int checkItemIndex = -1;
	/// <summary>
	/// Records which buy button opened the confirm popup, so that OK knows which balance and cost
	/// to check.
	/// </summary>
	private int valuteBuy = 1; // gold = 1 real = 2.
	/// <summary>
	/// Set to 0 while an upgrade request is in flight and back to 1 in UpgradeComplit. The close
	/// button is ignored while it is 0.
	/// </summary>
	private int up_complit = 1;
	
	public static int ChecID
	{
		get{ return checkItemIndex;}
	}

	public static bool isReUpdateGrid = false;
	/// <summary>
	/// Per-level upgrade data for the selected item, keyed by level 1 to 5 and taken from
	/// UpgradeManager._upgradeList. It stays empty until an item is selected.
	/// </summary>
	public static  Dictionary<int, mdl_Upgrade_Item> curentUpgrade;
	/// <summary>
	/// Both popups are opened by moving them to (0, 0, -400) and closed by moving them to x =
	/// -5000. No other show or hide mechanism is used.
	/// </summary>
	private Transform popUp;
	private Transform popUp2;

	void OnEnable(){
	}
	void OnDisable(){
	}
	
	/// <summary>
	/// Finds every control by its child name and subscribes the handler, so renaming a child in the
	/// prefab breaks this lookup. It also loads the row prefabs and closes both popups.
	/// </summary>
	void Awake(){
		up_lvl_1 = (BasicControl)transform.FindChild("B_1").GetComponent("BasicControl");
		up_lvl_1.addEventListener("button_click",new DRADELOR_EventHandler(ButtonClickHandler));
		up_lvl_2 = (BasicControl)transform.FindChild("B_2").GetComponent("BasicControl");
		up_lvl_2.addEventListener("button_click",new DRADELOR_EventHandler(ButtonClickHandler));
		up_lvl_3 = (BasicControl)transform.FindChild("B_3").GetComponent("BasicControl");
		up_lvl_3.addEventListener("button_click",new DRADELOR_EventHandler(ButtonClickHandler));
		up_lvl_4 = (BasicControl)transform.FindChild("B_4").GetComponent("BasicControl");
		up_lvl_4.addEventListener("button_click",new DRADELOR_EventHandler(ButtonClickHandler));
		up_lvl_5 = (BasicControl)transform.FindChild("B_5").GetComponent("BasicControl");
		up_lvl_5.addEventListener("button_click",new DRADELOR_EventHandler(ButtonClickHandler));
		
		b_buy_game = (BasicControl)transform.FindChild("B_Game").GetComponent("BasicControl");
		b_buy_game.addEventListener("button_click",new DRADELOR_EventHandler(ButtonClickHandler));
		b_buy_real = (BasicControl)transform.FindChild("B_Real").GetComponent("BasicControl");
		b_buy_real.addEventListener("button_click",new DRADELOR_EventHandler(ButtonClickHandler));
		b_ok = (BasicControl)transform.FindChild("PopUp").FindChild("B_Ok").GetComponent("BasicControl");
		b_ok.addEventListener("button_click",new DRADELOR_EventHandler(ButtonClickHandler));
		b_cancel = (BasicControl)transform.FindChild("PopUp").FindChild("B_Cancel").GetComponent("BasicControl");
		b_cancel.addEventListener("button_click",new DRADELOR_EventHandler(ButtonClickHandler));
		b_close = (BasicControl)transform.FindChild("PopUp2").FindChild("B_Ok").GetComponent("BasicControl");
		b_close.addEventListener("button_click",new DRADELOR_EventHandler(ButtonClickHandler));
		
		g_all_item_grid = (UIGrid)transform.FindChild("AllItem").FindChild("AllItemPanel").FindChild("AllItemGrid").GetComponent("UIGrid");
		g_char_grid = (UIGrid)transform.FindChild("bg_char_set").FindChild("CharPanel").FindChild("CharGrid").GetComponent("UIGrid");
		g_cur_item_grid = (UIGrid)transform.FindChild("SelectCharItems").FindChild("CharItemPanel").FindChild("CurentCharItemGrid").GetComponent("UIGrid");
		
		l_item_desc = (UILabel)transform.FindChild("Item_Desk").GetComponent("UILabel");
		l_item_stat = (UILabel)transform.FindChild("Item_Stat").GetComponent("UILabel");
		l_item_name = (UILabel)transform.FindChild("Item_Name").GetComponent("UILabel");
		l_no_item = (UILabel)transform.FindChild("LabelNoItem").GetComponent("UILabel");
		l_no_item_2 = (UILabel)transform.FindChild("LabelNoItem2").GetComponent("UILabel");
		i_text = (UILabel)transform.FindChild("iText").GetComponent("UILabel");
		l_popup_text = (UILabel)transform.FindChild("PopUp").FindChild("Label").GetComponent("UILabel");
		l_popup2_text = (UILabel)transform.FindChild("PopUp2").FindChild("Label").GetComponent("UILabel");
		
		// shopModels is static, so the last panel to run Awake owns the model preview that the
		// static methods see.
		shopModels = transform.FindChild("Models").GetComponent<pnl_Shop_Models>();
		
		go_item = (GameObject)Resources.Load("Pref/Panels/Upgrade_Item",typeof(GameObject));
		go_char = (GameObject)Resources.Load("Pref/Panels/Upgrade_Char",typeof(GameObject));
		
		itemGo = new List<GameObject>();
		charGo = new List<GameObject>();
		chrItemGo = new List<GameObject>();
		
		curentUpgrade = new Dictionary<int, mdl_Upgrade_Item>();
		popUp = transform.FindChild("PopUp").transform;
		popUp.transform.localPosition = new Vector3(-5000,0,0);
		
		popUp2 = transform.FindChild("PopUp2").transform;
		popUp2.transform.localPosition = new Vector3(-5000,0,0);
		
		l_item_name.text = string.Empty;
		// Reset here because the static value would otherwise carry a selection over from an
		// earlier instance.
		checkItemId = -1;

		
	}
	
	void Start(){
		
		// Both buy buttons start hidden. SetCurenItemUpgrade shows them once an item is chosen,
		// and Zero hides them again.
		b_buy_game.GetComponent<Show_Hide_Button>().HideUpgrade();
		b_buy_real.GetComponent<Show_Hide_Button>().HideUpgrade();
		
		
	}

	private void ButtonClickHandler(System.Object target, EventArgs args)
	{
		// Each level button stores its level and then reselects the currently stored item, so the
		// model preview and the stat labels redraw for the new level.
		if(target == up_lvl_1)
		{
			curentCheckUpgrade = 1;
			
			SetCurenItemUpgrade(checkItemId,checkItemIndex);
			
		}else if(target == up_lvl_2)
		{
			curentCheckUpgrade = 2;
			SetCurenItemUpgrade(checkItemId,checkItemIndex);	
		}else if(target == up_lvl_3)
		{
			curentCheckUpgrade = 3;
			SetCurenItemUpgrade(checkItemId,checkItemIndex);	
		}else if(target == up_lvl_4)
		{
			curentCheckUpgrade = 4;
			SetCurenItemUpgrade(checkItemId,checkItemIndex);
		}else if(target == up_lvl_5)
		{
			curentCheckUpgrade = 5;
			SetCurenItemUpgrade(checkItemId,checkItemIndex);
		}else if( target == b_buy_game)
		{
			
			// The && short-circuits, so curentUpgrade is indexed only when an item is selected.
			// Otherwise the empty dictionary from Awake would be looked up. This button compares
			// credits with g_cost.
			if(checkItemId >= 0 && PlayerManager._PlayerData.credits >= curentUpgrade[curentCheckUpgrade].g_cost)
			{
				valuteBuy = 1;
				// Fills the confirm text by replacing its %ITEM%, %STATUS% and %COST% placeholders
				// with the item name, the level status and the cost plus a currency word.
				popUp.transform.localPosition = new Vector3(0f, 0f, -400f);
				string txt = Localizer.GetText("upgrade.upgrade_popup_text");
				txt = txt.Replace("%ITEM%",ItemManager.GetItem(checkItemId).show_name);
				txt = txt.Replace("%STATUS%",ItemManager.GetItemStatus(curentCheckUpgrade));
				txt = txt.Replace("%COST%",curentUpgrade[curentCheckUpgrade].g_cost+" "+Localizer.GetText("global.rm"));
				l_popup_text.text = txt;
			}else if(checkItemId >= 0 && PlayerManager._PlayerData.credits < curentUpgrade[curentCheckUpgrade].g_cost)
			{
				InterfaseManager.ShowServerMsg2("upgrade.upgrade_not_rm");
				
			}else if(checkItemId < 0)
			{
				InterfaseManager.ShowServerMsg2("upgrade.upgarde_none_selected");
			}
			
			
			
		}else if(target == b_buy_real)
		{
			// Same flow as the game-currency button, but this one compares gold with r_cost and
			// sets valuteBuy to 2.
			if(checkItemId >= 0 && PlayerManager._PlayerData.gold >= curentUpgrade[curentCheckUpgrade].r_cost)
			{
				valuteBuy = 2;
				popUp.transform.localPosition = new Vector3(0f, 0f, -400f);
				string txt = Localizer.GetText("upgrade.upgrade_popup_text");
				txt = txt.Replace("%ITEM%",ItemManager.GetItem(checkItemId).show_name);
				txt = txt.Replace("%STATUS%",ItemManager.GetItemStatus(curentCheckUpgrade));
				txt = txt.Replace("%COST%",curentUpgrade[curentCheckUpgrade].r_cost+" "+Localizer.GetText("global.bm"));
				l_popup_text.text = txt;
			}else if(checkItemId >= 0 && PlayerManager._PlayerData.gold < curentUpgrade[curentCheckUpgrade].r_cost)
			{
				InterfaseManager.ShowServerMsg2("upgrade.upgrade_not_bm");
				
			}else if(checkItemId < 0)
			{
				InterfaseManager.ShowServerMsg2("upgrade.upgarde_none_selected");
			}
		}else if(target == b_cancel)
		{
			
			popUp.transform.localPosition = new Vector3(-5000f, 0f, 0f);
		}else if(target == b_ok)
		{
			// The balance is checked again at confirm time. valuteBuy 1 sends the type "gold" and
			// valuteBuy 2 sends "real". If the balance is short, the progress popup is closed and
			// the panel rebuilt instead.
			if(valuteBuy == 1 && PlayerManager._PlayerData.credits >= curentUpgrade[curentCheckUpgrade].g_cost)
			{
				StartRedyToUpgrade("gold");
			}else if(valuteBuy == 2 && PlayerManager._PlayerData.gold >= curentUpgrade[curentCheckUpgrade].r_cost){
				StartRedyToUpgrade("real");
			}else{
				popUp2.transform.localPosition = new Vector3(-5000f, 0f, 0f);
				UpdatePanel();
			}
			// The confirm popup is closed on every path through OK.
			popUp.transform.localPosition = new Vector3(-5000f, 0f, 0f);
			
		}else if(target == b_close && up_complit == 1 )
			{	
				popUp2.transform.localPosition = new Vector3(-5000f, 0f, 0f);
				UpdatePanel();
			}
	}
	
	/// <summary>
	/// Sends the request for the selected item, level and index, then shows the progress popup with
	/// a waiting text. Clearing up_complit locks the close button until the result arrives.
	/// </summary>
	private void StartRedyToUpgrade(string type)
	{

		ServerInit.photonServer.TryUpgradeItem(checkItemId,curentCheckUpgrade,type,checkItemIndex);
		popUp2.transform.localPosition = new Vector3(0f, 0f, -400f);
		l_popup2_text.text = Localizer.GetText("upgrade.upgrade_now");
		up_complit = 0;
	}
	
	/// <summary>
	/// Called with the server's answer. A result of 0 shows the failure text and 1 shows the
	/// success text, both followed by the chance value coff. Any other result only unlocks the
	/// close button.
	/// </summary>
	public void UpgradeComplit(int result, float coff)
	{
		up_complit = 1;

		if(result == 0)
		{
			string txt = Localizer.GetText("upgrade.upgrade_false");
			// The text reads checkItemId before Zero runs, because Zero sets it to -1.
			txt = txt.Replace("%ITEM%",ItemManager.GetItem(checkItemId).show_name);
			txt = txt.Replace("%STATUS%",ItemManager.GetItemStatus(curentCheckUpgrade));
			l_popup2_text.text = txt+"\n"+Localizer.GetText("global.up_chance_txt")+" "+coff;
			NGUITools.PlaySound(SoundManager.wSound["apanie_neudachno"]);

		}else if(result == 1){

			string txt = Localizer.GetText("upgrade.upgrade_true");
			txt = txt.Replace("%ITEM%",ItemManager.GetItem(checkItemId).show_name);
			txt = txt.Replace("%STATUS%",ItemManager.GetItemStatus(curentCheckUpgrade));
			l_popup2_text.text = txt+"\n"+Localizer.GetText("global.up_chance_txt")+" "+coff;
			NGUITools.PlaySound(SoundManager.wSound["successup"]);
			// Only a success clears the selection. After a failure the same item and level stay
			// selected for another try.
			Zero();
		}
	}
	
	/// <summary>
	/// Rebuilds the character list, ordered by ch_exp from highest to lowest.
	/// </summary>
	public void ShowAllChars()
	{
		for(int i = 0;charGo.Count > 0 &&  i < charGo.Count;i++)
		{
			Destroy(charGo[i].gameObject);
		}
		charGo = new List<GameObject>();
		g_char_grid.repositionNow = true;
		
		// A copy is sorted so the order of the player's own character list is left unchanged.
		List<mdl_Character> tg_list = new List<mdl_Character>(PlayerManager._PlayerData.characters);
		
		// The comparison compares ply2 with ply1 to sort in descending order. For example,
		// characters with 50 and 100 exp end up ordered 100, then 50.
		var dw = new Comparison<mdl_Character>( ( ply1, ply2 ) => { return ply2.ch_exp.CompareTo( ply1.ch_exp ); } );
		
		tg_list.Sort( dw );
		
		foreach(mdl_Character chr in tg_list)
		{
			GameObject tempGo;
			tempGo = (GameObject)Instantiate(go_char, transform.position, transform.rotation);
			charGo.Add(tempGo);
			// Setting transform.parent keeps the world scale, so localScale is reset to 1
			// afterwards to match the grid's own scale.
			tempGo.transform.parent = g_char_grid.transform;
			tempGo.transform.localScale = new Vector3(1,1,1);
			tempGo.GetComponent<pnl_Upgrade_Char>().Init(chr.ch_ID,chr.ch_name,chr.ch_level);
		}
		
	}
	
	/// <summary>
	/// Lists every item that has an entry in the upgrade table and whose location reads "x,none".
	/// The location must contain a comma, or indexing [1] throws.
	/// </summary>
	public void ShowAllItem()
	{
		
		for(int i = 0; itemGo.Count > 0 && i < itemGo.Count; i++){
			Destroy(itemGo[i].gameObject);
		}
		itemGo = new List<GameObject>();
		g_all_item_grid.repositionNow = true;
		
		int tempCounter = 0;
		
		foreach(mdl_Inventory_Item tempItem in PlayerManager._PlayerData.allPlayerItems)
		{
			
			string[] locat = tempItem.location.Split(',');
			
			// Filtering on ContainsKey means SetCurenItemUpgrade, reached from these rows, always
			// finds the item in _upgradeList.
			if(UpgradeManager._upgradeList.ContainsKey(tempItem.id) && locat[1] == "none")
			{
				GameObject tempGo;
				tempGo = (GameObject)Instantiate(go_item,transform.position,transform.rotation);
				itemGo.Add(tempGo);
				tempGo.transform.parent = g_all_item_grid.transform;
				tempGo.transform.localScale = new Vector3(1,1,1);
				// The new row starts at x = 10000 until the grid repositions its children.
				tempGo.transform.localPosition = new Vector3(10000,0,0);
				
				tempGo.GetComponent<pnl_Upgrade_Item>().Init(tempItem,tempCounter);
			}
			
			// The counter advances for every item, shown or not, so each row receives its position
			// in allPlayerItems. For example, if only items 0 and 2 qualify, Init receives 0 and
			// 2.
			tempCounter ++;
		}
		
		// An alpha of 0 makes the empty-list label transparent when the grid has children. An
		// alpha of 255 makes it fully visible.
		if(g_all_item_grid.transform.childCount > 0){
			l_no_item_2.color =  new Color32(230,166,1,0);
		}else{
			l_no_item_2.color =  new Color32(230,166,1,255);
		}
	}
	
	/// <summary>
	/// Same as ShowAllItem, but it keeps items whose location reads "&lt;character&gt;,inventory"
	/// for the selected character. For example, "3,inventory" is shown when curentCheckChar is 3.
	/// The first field must parse as an int.
	/// </summary>
	public void ShowAllCharItem()
	{
		
		for(int i = 0; chrItemGo.Count > 0 && i < chrItemGo.Count; i++){
			Destroy(chrItemGo[i].gameObject);
		}
		chrItemGo = new List<GameObject>();
		g_cur_item_grid.repositionNow = true;
		
		int tempCounter = 0;
		
		foreach(mdl_Inventory_Item tempItem in PlayerManager._PlayerData.allPlayerItems)
		{
			
			string[] locat = tempItem.location.Split(',');
			
			if(UpgradeManager._upgradeList.ContainsKey(tempItem.id) && locat[1] == "inventory" && curentCheckChar == int.Parse(locat[0]))
			{
				GameObject tempGo;
				tempGo = (GameObject)Instantiate(go_item,transform.position,transform.rotation);
				chrItemGo.Add(tempGo);
				tempGo.transform.parent = g_cur_item_grid.transform;
				tempGo.transform.localScale = new Vector3(1,1,1);
				tempGo.transform.localPosition = new Vector3(10000,0,0);
				
				tempGo.GetComponent<pnl_Upgrade_Item>().Init(tempItem,tempCounter);
			}
			
			tempCounter ++;
		}
		
		if(g_cur_item_grid.transform.childCount > 0){
			l_no_item.color =  new Color32(230,166,1,0);
		}else{
			l_no_item.color =  new Color32(230,166,1,255);
		}
	}
	
	/// <summary>
	/// Stores the selection and updates the model preview for the current level. It then loads the
	/// item's level table and redraws the labels, so curentCheckUpgrade must already hold the level
	/// wanted.
	/// </summary>
	public void SetCurenItemUpgrade(int item_id,int ind)
	{
		checkItemId = item_id;
		checkItemIndex = ind;
		shopModels.ShowWeaponUpdate(ItemManager.GetItem(checkItemId).name,checkItemId,curentCheckUpgrade);
		curentUpgrade = UpgradeManager._upgradeList[item_id];
		ShowCurentUpdateDate();
		
		b_buy_game.GetComponent<Show_Hide_Button>().ShowUpgrade();
		b_buy_real.GetComponent<Show_Hide_Button>().ShowUpgrade();
		
	}
	
	/// <summary>
	/// Compares the selected item with updateLev.to_item_id, the item the chosen level turns it
	/// into. Each line shows the current value, followed by the size of the improvement only when
	/// there is one.
	/// </summary>
	private void ShowCurentUpdateDate()
	{
		if(checkItemId >= 0)
		{
			mdl_Upgrade_Item updateLev = curentUpgrade[curentCheckUpgrade];
			
			mdl_Item tempItem = ItemManager.GetItem(checkItemId);
			mdl_Shop_Item smdl_cur = ShopManager.GetItemShop(tempItem.id);
			mdl_Shop_Item smdl = ShopManager.GetItemShop(updateLev.to_item_id);
			
			l_item_name.text = tempItem.show_name;
			
			// For armour types, the name gets the upgraded item's status appended. The armour gain
			// is computed as upgraded minus current, and the weight drop as current minus
			// upgraded, so both differences are positive when they improve.
			if(tempItem.type == "armor_head" || tempItem.type == "armor_body" || tempItem.type == "armor_legs")
			{
				Models.mdl_Item_Armor tempArmorCur = (Models.mdl_Item_Armor)tempItem;
				Models.mdl_Item_Armor tempArmorUpdate = (Models.mdl_Item_Armor)ItemManager.GetItem(updateLev.to_item_id);
				l_item_name.text += " "+ItemManager.GetItemStatus(tempArmorUpdate.up_type);
				
				l_item_desc.text = Localizer.GetText("upgrade.mdl_armor_text");
				l_item_stat.text = string.Empty;
				
				// For example, armour going from 20 to 25 adds "20 (+5)" wrapped in an NGUI colour
				// tag, while equal values add just the number.
				int armorStatDif = tempArmorUpdate.armor - tempArmorCur.armor;
				l_item_stat.text += tempArmorCur.armor.ToString();
				
				if(armorStatDif > 0)
				{
					l_item_stat.text += " [ff0018](+"+armorStatDif+")[-]\n";
				}else{
					l_item_stat.text += "\n";
				}
				
				// For example, weight going from 10 to 8 gives 10 - 8 = 2 and shows "10 (-2)". A
				// heavier upgrade shows just "10".
				int itemWeightDif = tempArmorCur.weight - tempArmorUpdate.weight;
				l_item_stat.text += tempArmorCur.weight.ToString();
				
				if(itemWeightDif > 0)
				{
					l_item_stat.text += " [ff0018](-"+itemWeightDif+")[-]\n";
				}else{
					l_item_stat.text += "\n";
				}
				
			}else if(tempItem.type == "machine_gun" || tempItem.type == "shoot_gun" || tempItem.type == "choper"){
				
				Models.mdl_Item_Machine_Gun tempMGCur = (Models.mdl_Item_Machine_Gun)tempItem;
				Models.mdl_Item_Machine_Gun tempMGUpdate = (Models.mdl_Item_Machine_Gun)ItemManager.GetItem(updateLev.to_item_id);
				l_item_name.text += " "+ItemManager.GetItemStatus(tempMGUpdate.up_type);
				l_item_desc.text = Localizer.GetText("upgrade.mdl_mg_text");
				l_item_stat.text = string.Empty;
				
				int itemWeightDif = tempMGCur.weight - tempMGUpdate.weight;
				l_item_stat.text += tempMGCur.weight.ToString();
				
				if(itemWeightDif > 0)
				{
					l_item_stat.text += " [ff0018](-"+itemWeightDif+")[-]\n";
				}else{
					l_item_stat.text += "\n";
				}
				
				int apDif = tempMGCur.actionPoints - tempMGUpdate.actionPoints;
				l_item_stat.text += tempMGCur.actionPoints.ToString();
				
				if(apDif > 0)
				{
					l_item_stat.text += " [ff0018](-"+apDif+")[-]\n";
				}else{
					l_item_stat.text += "\n";
				}
				
				// The first range value is shown as a drop, computed as current minus upgraded.
				// The second range value is shown as a gain, computed as upgraded minus current.
				int dmg1_1Dif = tempMGCur.range[0] - tempMGUpdate.range[0];
				l_item_stat.text += tempMGCur.range[0].ToString();
				
				if(dmg1_1Dif > 0)
				{
					l_item_stat.text += " [ff0018](-"+dmg1_1Dif+")[-] - ";
				}else{
					l_item_stat.text += " - ";
				}
				int dmg2_1Dif = tempMGUpdate.range[1] - tempMGCur.range[1];
				l_item_stat.text += tempMGCur.range[1].ToString();
				
				if(dmg2_1Dif > 0)
				{
					l_item_stat.text += " [ff0018](+"+dmg2_1Dif+")[-]\n";
				}else{
					l_item_stat.text += "\n";
				}
				
				// The two shot damage pairs and the accuracy pair are all computed as upgraded
				// minus current, so each positive difference is a gain.
				int dmg1_1DifMAx = tempMGUpdate.shotDmg1[0] - tempMGCur.shotDmg1[0];
				int dmg1_1DifMIn = tempMGUpdate.shotDmg1[1] - tempMGCur.shotDmg1[1];
				
				int dmg2_1DifMAx = tempMGUpdate.shotDmg2[0] - tempMGCur.shotDmg2[0];
				int dmg2_1DifMIn = tempMGUpdate.shotDmg2[1] - tempMGCur.shotDmg2[1];
				
				l_item_stat.text += tempMGCur.shotDmg1[0].ToString();
				
				if(dmg1_1DifMAx > 0)
				{
					l_item_stat.text += " [ff0018](+"+dmg1_1DifMAx+")[-] - ";
				}
				
				l_item_stat.text += tempMGCur.shotDmg1[1].ToString();
				
				if(dmg1_1DifMIn > 0)
				{
					l_item_stat.text += " [ff0018](+"+dmg1_1DifMIn+")[-]\n";
				}
				
				l_item_stat.text += tempMGCur.shotDmg2[0].ToString();
				
				if(dmg2_1DifMAx > 0)
				{
					l_item_stat.text += " [ff0018](+"+dmg2_1DifMAx+")[-] - ";
				}
				
				l_item_stat.text += tempMGCur.shotDmg2[1].ToString();
				
				if(dmg2_1DifMIn > 0)
				{
					l_item_stat.text += " [ff0018](+"+dmg2_1DifMIn+")[-]\n";
				}else{
					l_item_stat.text += "\n";
				}
				
				int accDifMax = tempMGUpdate.accuracy[0] - tempMGCur.accuracy[0];
				int accDifMin = tempMGUpdate.accuracy[1] - tempMGCur.accuracy[1];
				l_item_stat.text += tempMGCur.accuracy[0].ToString();
				
				if(accDifMax > 0)
				{
					l_item_stat.text += " [ff0018](+"+accDifMax+")[-] - ";
				}else{
					l_item_stat.text += " - ";
				}
				
				l_item_stat.text += tempMGCur.accuracy[1].ToString();
				
				if(accDifMin > 0)
				{
					l_item_stat.text += " [ff0018](+"+accDifMin+")[-]\n";
				}else{
					l_item_stat.text += "\n";
				}
				
			}else if(tempItem.type == "explosion")
			{
				Models.mdl_Item_Explosion tempMGCur = (Models.mdl_Item_Explosion)tempItem;
				Models.mdl_Item_Explosion tempMGUpdate = (Models.mdl_Item_Explosion)ItemManager.GetItem(updateLev.to_item_id);
				l_item_name.text += " "+ItemManager.GetItemStatus(tempMGUpdate.up_type);
				l_item_desc.text = Localizer.GetText("upgrade.mdl_mg_text");
				l_item_stat.text = string.Empty;
				
				int itemWeightDif = tempMGCur.weight - tempMGUpdate.weight;
				l_item_stat.text += tempMGCur.weight.ToString();
				
				if(itemWeightDif > 0)
				{
					l_item_stat.text += " [ff0018](-"+itemWeightDif+")[-]\n";
				}else{
					l_item_stat.text += "\n";
				}
				
				int apDif = tempMGCur.actionPoints - tempMGUpdate.actionPoints;
				l_item_stat.text += tempMGCur.actionPoints.ToString();
				
				if(apDif > 0)
				{
					l_item_stat.text += " [ff0018](-"+apDif+")[-]\n";
				}else{
					l_item_stat.text += "\n";
				}
				
				int dmg2_1Dif = tempMGUpdate.range[1] - tempMGCur.range[1];
				l_item_stat.text += tempMGCur.range[1].ToString();
				
				if(dmg2_1Dif > 0)
				{
					l_item_stat.text += " [ff0018](+"+dmg2_1Dif+")[-]\n";
				}else{
					l_item_stat.text += "\n";
				}
				
				int dmg1_1DifMAx = tempMGUpdate.shotDmg1[0] - tempMGCur.shotDmg1[0];
				int dmg1_1DifMIn = tempMGUpdate.shotDmg1[1] - tempMGCur.shotDmg1[1];
				
				int dmg2_1DifMAx = tempMGUpdate.shotDmg2[0] - tempMGCur.shotDmg2[0];
				int dmg2_1DifMIn = tempMGUpdate.shotDmg2[1] - tempMGCur.shotDmg2[1];
				
				l_item_stat.text += tempMGCur.shotDmg1[0].ToString();
				
				if(dmg1_1DifMAx > 0)
				{
					l_item_stat.text += " [ff0018](+"+dmg1_1DifMAx+")[-] - ";
				}
				
				l_item_stat.text += tempMGCur.shotDmg1[1].ToString();
				
				if(dmg1_1DifMIn > 0)
				{
					l_item_stat.text += " [ff0018](+"+dmg1_1DifMIn+")[-]\n";
				}
				
				l_item_stat.text += tempMGCur.shotDmg2[0].ToString();
				
				if(dmg2_1DifMAx > 0)
				{
					l_item_stat.text += " [ff0018](+"+dmg2_1DifMAx+")[-] - ";
				}
				
				l_item_stat.text += tempMGCur.shotDmg2[1].ToString();
				
				if(dmg2_1DifMIn > 0)
				{
					l_item_stat.text += " [ff0018](+"+dmg2_1DifMIn+")[-]\n";
				}else{
					l_item_stat.text += "\n";
				}
				
				int accDifMax = tempMGUpdate.accuracy[0] - tempMGCur.accuracy[0];
				int accDifMin = tempMGUpdate.accuracy[1] - tempMGCur.accuracy[1];
				l_item_stat.text += tempMGCur.accuracy[0].ToString();
				
				if(accDifMax > 0)
				{
					l_item_stat.text += " [ff0018](+"+accDifMax+")[-] - ";
				}else{
					l_item_stat.text += " - ";
				}
				
				l_item_stat.text += tempMGCur.accuracy[1].ToString();
				
				if(accDifMin > 0)
				{
					l_item_stat.text += " [ff0018](+"+accDifMin+")[-]\n";
				}else{
					l_item_stat.text += "\n";
				}
			}
			
			// Chance for the game-currency price, with the premium bonus effect[3] added when
			// curent_up holds a premium index.
			float up_cosff = updateLev.g_chance;
			if(PlayerManager._PlayerData.curent_up > -1)
			{
				up_cosff += Parsers.BankParser.premium_list[PlayerManager._PlayerData.curent_up].effect[3];
			}
			
			((UILabel)b_buy_game.transform.FindChild("Label").GetComponent<UILabel>()).text = "[bee22d]"+updateLev.g_cost+"[-]";
			((UILabel)b_buy_game.transform.FindChild("Label2").GetComponent<UILabel>()).text =  Manager.UpgradeManager.GetUpChance(updateLev.g_chance);
			
			float up_cosff_2 = updateLev.r_chnce;
			if(PlayerManager._PlayerData.curent_up > -1)
			{
				up_cosff_2 += Parsers.BankParser.premium_list[PlayerManager._PlayerData.curent_up].effect[3];
			}
			
			((UILabel)b_buy_real.transform.FindChild("Label").GetComponent<UILabel>()).text ="[bee22d]"+ updateLev.r_cost+"[-]";
			((UILabel)b_buy_real.transform.FindChild("Label2").GetComponent<UILabel>()).text = Manager.UpgradeManager.GetUpChance(updateLev.r_chnce);
		}
		
	}
	
	/// <summary>
	/// Rebuilds all three grids, then repositions them once the frame ends.
	/// </summary>
	public void UpdatePanel()
	{
		ShowAllChars();
		ShowAllItem();
		ShowAllCharItem();
		StartCoroutine(Reposition());
	}
	
	/// <summary>
	/// Clears the selection, the description and stat labels, the confirm popup, the model preview
	/// and the buy buttons. The selected level is left as it was.
	/// </summary>
	private void Zero()
	{
		checkItemId = -1;
		l_item_desc.text = string.Empty;
		l_item_stat.text  = string.Empty;
		popUp.transform.localPosition = new Vector3(-5000f, 0f, 0f);
		shopModels.ShowWeaponUpdate("none",0,1);
		
		b_buy_game.GetComponent<Show_Hide_Button>().HideUpgrade();
		b_buy_real.GetComponent<Show_Hide_Button>().HideUpgrade();
		
	}

	/// <summary>
	/// Can be called without a panel instance. It stores the character and raises a flag that
	/// Update picks up on the panel's next frame to rebuild the character's item grid.
	/// </summary>
	public static void ReupdateSelectChar(int chrId)
	{
		Debug.Log(curentCheckChar);
		curentCheckChar = chrId;
		upNewSetChar = true;	
	}

	/// <summary>
	/// Frame flags set from static code and cleared by Update once handled.
	/// </summary>
	private static bool upNewSetChar = false;
	public static bool isReset = false;
	public static bool isReupdate = false;
	
	private static pnl_Shop_Models shopModels;
	
	/// <summary>
	/// Objects passed to Destroy are only removed at the end of the frame. Repositioning after
	/// WaitForEndOfFrame therefore lays out only the rows made in this rebuild.
	/// </summary>
	IEnumerator Reposition(){
		
		isReUpdateGrid = false;
		
		yield return new WaitForEndOfFrame();
		g_all_item_grid.repositionNow = true;
		g_cur_item_grid.repositionNow = true;
		g_char_grid.repositionNow = true;
		
		
		
	}
	
	/// <summary>
	/// Performs the redraws that static callers requested through the flags. Each flag is cleared
	/// after its work runs, so every request is handled once.
	/// </summary>
	void Update(){
		
		if(upNewSetChar)
		{
			ShowAllCharItem();
			upNewSetChar = false;
		}
		
		if(isReupdate)
		{
			ShowCurentUpdateDate();
			isReupdate = false;
		}
		
		// The i_text label is cleared on every frame while an item is selected.
		if(checkItemId != -1){
			i_text.text = string.Empty;
		}
		
	}
}

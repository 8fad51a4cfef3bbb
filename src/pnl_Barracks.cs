/*
 * Drives the barracks screen: it lists the player's characters, shows the selected character's
 * stats, skills and rank, and lays out that character's items in inventory and equipment grids.
 * Start finds every widget under the "Charachter", "AllItem" and "SelectCharItems" children and
 * loads the item and character-button prefabs. The static curentCheck index picks which entry of
 * PlayerManager's character list every display describes. ShowAllChars, ShowAllItem and
 * ShowCharSkill rebuild the display when a PlayerManager event fires or when the static
 * isReUpdateGrid flag is set. Reposition then lays the grids out a frame later, and Update shows
 * or hides the placeholder sprites of empty equipment slots every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Models;
using Utilit;
using Manager;

/// <summary>
/// Several labels and sprites are static so that the static SetCurentCheckItem can fill the
/// item-info area. They are assigned in Start, so they point at the widgets of the instance that
/// ran Start most recently.
/// </summary>
public class pnl_Barracks : MonoBehaviour {

    /// <summary>
    /// Receives items whose location slot is "none"; ShowAllItem puts them here whichever character
    /// is selected.
    /// </summary>
    private UIGrid g_all_item_grid;
    /// <summary>
    /// Receives items whose location reads "&lt;index&gt;,inventory" for the selected character;
    /// Update shows l_rText while this grid has no children.
    /// </summary>
    private UIGrid g_cur_item_grid;
    /// <summary>
    /// Holds one button per character; ShowAllChars moves it off screen while it rebuilds the
    /// buttons.
    /// </summary>
    private UIGrid g_char_grid;
    /// <summary>
    /// Local position of the character grid, recorded in Start before anything moves it; Reposition
    /// puts the grid back here after ShowAllChars has parked it at x = 5000.
    /// </summary>
    private Vector3 start_tr;

    /// <summary>
    /// Equipment slot grids fill from the location slots "left", "right", "head", "body" and
    /// "legs". Update checks each one's child count to decide whether its placeholder sprite is
    /// shown.
    /// </summary>
    private UIGrid g_left_hend;
    private UIGrid g_right_hend;
    private UIGrid g_head;
    private UIGrid g_body;
    private UIGrid g_legs;
    
    /// <summary>
    /// Load bar; ShowCharSkill sets its x scale between 0 and 194 in proportion to the weight
    /// carried.
    /// </summary>
    private UISprite s_capacity;
    private UISprite s_rank_ico;

    /// <summary>
    /// l_capacity_1 shows the current load. The other four mark 50%, 70%, 90% and 100% of total
    /// capacity, the same steps GetoOverload uses.
    /// </summary>
    private UILabel l_capacity_1;
    private UILabel l_capacity_2;
    private UILabel l_capacity_3;
    private UILabel l_capacity_4;
    private UILabel l_capacity_5;

    private BasicControl b_add_skills;
    private BasicControl b_statistic;
    private BasicControl b_minus_w_skills;
    private BasicControl b_add_char;

    private GameObject go_item;
    private GameObject go_char;

    /// <summary>
    /// slider shows progress through the current level's XP band and r_slider shows progress
    /// through the current rank band; both are set in ShowCharSkill.
    /// </summary>
    private UISlider slider;
    private UISlider r_slider;

    /// <summary>
    /// l_skils and l_skils2 sit side by side. l_skils2 fills only the rows that hold a second value
    /// for the weapon's other fire mode.
    /// </summary>
    private UILabel l_skils;
    private UILabel l_skils2;
    private UILabel l_skils_count;
    private UILabel l_w_skils;
    private UILabel l_char_text;
    private UILabel l_char_level;
    private UILabel l_char_name;

    private UILabel l_wp_skill_text;

    private UILabel l_rank;
    private UILabel l_rank_name;

    private UILabel l_iText;
    private UILabel l_rText;
    /// <summary>
    /// These item-info labels are static so SetCurentCheckItem can write to them without an
    /// instance.
    /// </summary>
    private static UILabel l_Item_Inform;
    private static UILabel l_Item_Inform_count;
    private static UILabel l_Item_Inform_count2;
    private static UILabel l_Item_name;

    /// <summary>
    /// s_item_img shows the selected item's picture and stays transparent until SetCurentCheckItem
    /// runs. The other five are slot placeholders that Update hides once their grid holds an item.
    /// </summary>
    private static UISprite s_item_img;
    private static UISprite s_item_head;
    private static UISprite s_item_body;
    private static UISprite s_item_legs;
    private static UISprite s_item_hend;
    private static UISprite s_item_knif;
    private List<GameObject> itemGo;
    private List<GameObject> charGo;
    /// <summary>
    /// Index into the current user's characters list, not a character ID. Every lookup in this
    /// class reads characters[curentCheck], so it must stay within that list's bounds; Start resets
    /// it to 0.
    /// </summary>
    public static int curentCheck;
    /// <summary>
    /// ID of the item shown in the info area; -1 means nothing is selected, and Update shows the
    /// l_iText hint only in that case.
    /// </summary>
    public static int curenSet = -1;
    public static bool isShowOverloadMsg = true;

    /// <summary>
    /// When true, Update rebuilds the whole screen. The flag is cleared inside Reposition, which
    /// runs up to its first yield in the same frame it is started.
    /// </summary>
    public static bool isReUpdateGrid;
    /// <summary>
    /// One-shot request for a relayout only; Update starts Reposition and clears the flag straight
    /// away.
    /// </summary>
    public static bool isReposition;

    /// <summary>
    /// Scroll bar of the character list, assigned in the inspector; Reposition scrolls it back to
    /// the top once.
    /// </summary>
    public UIScrollBar char_slide;

    /// <summary>
    /// Set once the first scroll reset has happened, so later relayouts keep the user's scroll
    /// position; Start clears it.
    /// </summary>
    public bool slidePossition;
    /// <summary>
    /// OnEnable runs before Start on the first activation, so these events can arrive before any
    /// widget is found; OnUpdateSkillEvent checks for that.
    /// </summary>
    void OnEnable()
    {
        PlayerManager.PlayerDataLoad += new EventHandler(OnUpdateSkillEvent);
        PlayerManager.CharLifeUpdateEvent += new EventHandler(OnUpdateLifeEvent);
    }

    /// <summary>
    /// Removing a freshly built EventHandler works because delegates compare equal by target and
    /// method. While hidden, the panel stops reacting to data loads.
    /// </summary>
    void OnDisable()
    {
        PlayerManager.PlayerDataLoad -= new EventHandler(OnUpdateSkillEvent);
        PlayerManager.CharLifeUpdateEvent -= new EventHandler(OnUpdateLifeEvent);
    }

	void Start () 
    {
        slidePossition = false;
        isShowOverloadMsg = true;
        // Copies the inspector array into a static field so the static SetLine can reach it.
        line_sprite_static = line_sprite;
        // levels[n] is the XP total shown as the goal at level n, and levels[n - 1] is the lower
        // edge of that band. At level 3 the band is 325 to 600.
        levels = new int[50]{0, 125, 325,600, 950, 1375, 1900, 2525, 3250, 4075, 5025, 6100, 7300, 8625, 10050, 11625, 13350, 15225, 17250, 19425, 21775, 24300, 27000, 29875, 32950, 36275, 39850, 43675, 47750, 52075, 56700, 61625, 66850, 72375, 78200, 84400, 90975, 97925, 105250, 112950, 121150, 129850, 139050, 148750, 158950, 169900, 181600, 194050, 207250, 221200};
        curentCheck = 0;
        isReUpdateGrid = false;
        itemGo = new List<GameObject>();
        charGo = new List<GameObject>();
        // ShowCharSkill calls this model component's ReUpdatePlayer with the selected index before
        // filling any label.
        pmm = transform.FindChild("Charachter").FindChild("Player").GetComponent<PlayerMdlMngr>();
        //------------------------------BUTTONS----------------------------
        b_add_skills = (BasicControl)transform.FindChild("Charachter").FindChild("B_AddSkills").GetComponent("BasicControl");
        // All four buttons share ButtonClickHandler, which tells them apart by comparing the
        // sender with each stored reference.
        b_add_skills.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));        //add hendler to button

        b_minus_w_skills = (BasicControl)transform.FindChild("Charachter").FindChild("B_MinusWSkills").GetComponent("BasicControl");
        b_minus_w_skills.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));        //add hendler to button

        b_statistic = (BasicControl)transform.FindChild("Charachter").FindChild("B_CharMore").GetComponent("BasicControl");
        b_statistic.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));        //add hendler to button

        b_add_char = (BasicControl)transform.FindChild("Charachter").FindChild("B_Add_Char").GetComponent("BasicControl");
        b_add_char.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));        //add hendler to button

        //---------------------------- SLIDERS ---------------------------
        slider = (UISlider)transform.FindChild("Charachter").FindChild("Progress Bar").GetComponent("UISlider");
        r_slider = (UISlider)transform.FindChild("Charachter").FindChild("Progress Bar2").GetComponent("UISlider");

        //-----------------------LABELS--------------------------------------
        l_skils = (UILabel)transform.FindChild("Charachter").FindChild("LabelSkils").GetComponent("UILabel");
        l_skils2 = (UILabel)transform.FindChild("Charachter").FindChild("LabelSkils2").GetComponent("UILabel");
        l_w_skils = (UILabel) transform.FindChild("Charachter").FindChild("LabelWSkils").GetComponent("UILabel");
        l_wp_skill_text = (UILabel)transform.FindChild("Charachter").FindChild("wp_skill_text").GetComponent("UILabel");

        l_char_text = (UILabel) transform.FindChild("Charachter").FindChild("CharText").GetComponent("UILabel");
        l_skils_count = (UILabel)transform.FindChild("Charachter").FindChild("B_AddSkills").FindChild("Label").GetComponent("UILabel");
        l_rank = (UILabel)transform.FindChild("Charachter").FindChild("charRank").GetComponent("UILabel");
        l_rank_name = (UILabel)transform.FindChild("Charachter").FindChild("RankName").GetComponent("UILabel");
        l_Item_Inform = (UILabel)transform.FindChild("Charachter").FindChild("item_info_text").GetComponent("UILabel");
        l_Item_Inform_count = (UILabel)transform.FindChild("Charachter").FindChild("item_info_text_count").GetComponent("UILabel");
        l_Item_Inform_count2 = (UILabel)transform.FindChild("Charachter").FindChild("item_info_text_count2").GetComponent("UILabel");
        l_Item_name = (UILabel)transform.FindChild("Charachter").FindChild("item_name").GetComponent("UILabel");
        l_iText = (UILabel)transform.FindChild("Charachter").FindChild("iText").GetComponent("UILabel");
        l_rText = (UILabel)transform.FindChild("Charachter").FindChild("rText").GetComponent("UILabel");
        //---------------------SPRITES-------------------
        s_item_img = (UISprite)transform.FindChild("Charachter").FindChild("ItemSpr").GetComponent("UISprite");
        s_rank_ico = (UISprite)transform.FindChild("Charachter").FindChild("RankIco").GetComponent("UISprite");
        s_item_head = (UISprite)transform.FindChild("Charachter").FindChild("BHead").GetComponent("UISprite");
        s_item_body = (UISprite)transform.FindChild("Charachter").FindChild("BBody").GetComponent("UISprite");
        s_item_legs = (UISprite)transform.FindChild("Charachter").FindChild("BLeg").GetComponent("UISprite");
        s_item_hend = (UISprite)transform.FindChild("Charachter").FindChild("rHend").GetComponent("UISprite");
        s_item_knif = (UISprite)transform.FindChild("Charachter").FindChild("lHend").GetComponent("UISprite");
        l_char_level = (UILabel)transform.FindChild("Charachter").FindChild("charLvl").GetComponent("UILabel");
        l_char_name = (UILabel)transform.FindChild("Charachter").FindChild("CharName").GetComponent("UILabel");

        //----------------------GRIDS-----------------------------------
        g_all_item_grid = (UIGrid)transform.FindChild("AllItem").FindChild("AllItemPanel").FindChild("AllItemGrid").GetComponent("UIGrid");
        g_cur_item_grid = (UIGrid)transform.FindChild("SelectCharItems").FindChild("CharItemPanel").FindChild("CurentCharItemGrid").GetComponent("UIGrid");
        g_char_grid = (UIGrid)transform.FindChild("Charachter").FindChild("CharPanel").FindChild("CharGrid").GetComponent("UIGrid");
        // Captured before ShowAllChars first moves the grid, so Reposition has a real home
        // position to restore.
        start_tr = g_char_grid.transform.localPosition;
        g_left_hend = (UIGrid)transform.FindChild("Charachter").FindChild("l_hend_grid").GetComponent("UIGrid");
        g_right_hend = (UIGrid)transform.FindChild("Charachter").FindChild("r_hend_grid").GetComponent("UIGrid");

        s_capacity = (UISprite)transform.FindChild("Charachter").FindChild("Capacity").GetComponent("UISprite");

        g_head = (UIGrid)transform.FindChild("Charachter").FindChild("b_head").GetComponent("UIGrid");
        g_body = (UIGrid)transform.FindChild("Charachter").FindChild("b_body").GetComponent("UIGrid");
        g_legs = (UIGrid)transform.FindChild("Charachter").FindChild("b_legs").GetComponent("UIGrid");


        //---------------------CAPACITY LABELS-------------------
        l_capacity_1 = (UILabel)transform.FindChild("Charachter").FindChild("l_t_s").GetComponent("UILabel");
        l_capacity_2 = (UILabel)transform.FindChild("Charachter").FindChild("l_t_s1").GetComponent("UILabel");
        l_capacity_3 = (UILabel)transform.FindChild("Charachter").FindChild("l_t_s2").GetComponent("UILabel");
        l_capacity_4 = (UILabel)transform.FindChild("Charachter").FindChild("l_t_s3").GetComponent("UILabel");
        l_capacity_5 = (UILabel)transform.FindChild("Charachter").FindChild("l_t_s4").GetComponent("UILabel");

		// Prefabs that ShowAllItem and ShowAllChars instantiate, one copy per item and one per
		// character.
		go_item = (GameObject)Resources.Load ("Pref/Panels/Item", typeof(GameObject));
		go_char = (GameObject)Resources.Load ("Pref/Panels/B_Char", typeof(GameObject));
        // Alpha 0 hides the item picture until an item is selected.
        s_item_img.color = new Color(1,1,1,0);
        
	}

    /// <summary>
    /// Compares target by reference with the four stored buttons. A click from any other control
    /// does nothing.
    /// </summary>
    void ButtonClickHandler(object target, EventArgs args)
    {
        // Both skill buttons save the inventory through ShopManager first, then pass the selected
        // character object itself to InterfaseManager.
        if (target == b_add_skills)
        {
            ShopManager.SaveInventar();
            InterfaseManager.AddSkillToChar(PlayerManager.GetCurentUser().characters[curentCheck]);
        }
        else if (target == b_minus_w_skills)
        {
            ShopManager.SaveInventar();
            InterfaseManager.MinusSkillToChar(PlayerManager.GetCurentUser().characters[curentCheck]);
        }
        else if (target == b_statistic)
        {
            // The About panel receives the list index, not the character ID.
            transform.FindChild("About").GetComponent<pnl_About>().Show(curentCheck);
        }
        else if (target == b_add_char)
        {
            // Three checks run in order: a fixed limit of 15 characters, the level-based limit
            // from CanAddChar, then the price. Each failure shows its own localized message key.
            if (PlayerManager._PlayerData.characters.Count < 15)
            {
                if (this.CanAddChar())
                {
                    // Both cost lists are indexed by the number of characters already owned, so a
                    // player with 5 characters is charged the entries at index 5.
                    int c_credits = pnl_Add_Char.g_cost_list[PlayerManager._PlayerData.characters.Count];
                    int c_gold = pnl_Add_Char.r_cost_list[PlayerManager._PlayerData.characters.Count];
                    // Enough of either currency is sufficient to open the add-character panel.
                    if (c_credits <= PlayerManager._PlayerData.credits || c_gold <= PlayerManager._PlayerData.gold)
                    {
                        transform.FindChild("AddChar").GetComponent<pnl_Add_Char>().Init("add");
                    }
                    else
                    {
                        InterfaseManager.ShowServerMsg2("global.no_money_fo_this");
                    }
                }
                else
                {
                    InterfaseManager.ShowServerMsg2("global.char_buy_lvl");
                }
            }
            else
            {
                InterfaseManager.ShowServerMsg2("global.char_buy_max");
            }
        }
    }

    /// <summary>
    /// The limit starts at 4 and grows with the highest level among the player's characters. The
    /// first step adds 5 at level 6, and single steps follow at 7, 8, 9, 10, 12 and 15. At level 9
    /// the limit is 4 + 5 + 1 + 1 + 1 = 12, and from level 15 it is 15, which matches the hard
    /// limit checked by the caller.
    /// </summary>
    private bool CanAddChar()
    {
        int max_char = 4;
        int c_lvl = PlayerManager.GetMaxCharLvl();

        if (c_lvl >= 6)
            max_char += 5;
        if (c_lvl >= 7)
            max_char += 1;
        if (c_lvl >= 8)
            max_char += 1;
        if (c_lvl >= 9)
            max_char += 1;
        if (c_lvl >= 10)
            max_char += 1;
        if (c_lvl >= 12)
            max_char += 1;
        if (c_lvl >= 15)
            max_char += 1;

        if (PlayerManager._PlayerData.characters.Count < max_char)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Fills the static item-info area for item id. The branch depends on the item's kind, tested
    /// in order: shooting weapon, ammo, armor, medic, explosion. An item that matches none of them
    /// keeps the previous kind's description text while its name and picture change.
    /// </summary>
    public static void SetCurentCheckItem(int id, mdl_Inventory_Item mii)
    {
        // Alpha 1 makes the item picture visible from the first selection onward.
        s_item_img.color = new Color(1,1,1,1);
        curenSet = id;
        mdl_Item curent_item = ItemManager.GetItem(curenSet);
        // The display name gets a suffix that ItemManager derives from up_type.
        l_Item_name.text = curent_item.show_name + ItemManager.GetItemStatus(curent_item.up_type);
        s_item_img.spriteName = curent_item.img;
        if(ItemManager.IsShootWeapon(curent_item.type))
        {
            // The cast assumes every type that IsShootWeapon accepts is stored as
            // mdl_Item_Machine_Gun.
            mdl_Item_Machine_Gun curent_gun = (mdl_Item_Machine_Gun)ItemManager.GetItem(curenSet);
            l_Item_Inform.text = Localizer.GetText("character.text.mdl_mg_text");
            if(curent_gun.up_type > 0)
            {
                l_Item_Inform.text += "\n" + Localizer.GetText("global.up_item_msg");
            }
            // Rows are ammo name, shot count, weight, action points, weapon skill, far range,
            // second damage range, second accuracy and special. The far-range row is the sixth
            // line.
            l_Item_Inform_count.text = ItemManager.GetItem(curent_gun.ammo_id).show_name + "\n" + curent_gun.shotCount + "\n" + curent_gun.weight + "\n" + curent_gun.actionPoints + " " + Localizer.GetText("global.move_point") + "\n" + ItemManager.GetWPSkill(curent_gun.name) + "\n" + curent_gun.range[1] + "\n" + curent_gun.shotDmg2[0] + " - " + curent_gun.shotDmg2[1] + "\n" + curent_gun.accuracy[1] + "%\n" + ItemManager.GetSpecial(curent_gun.name);
            // Five leading newlines push the first-mode range, damage and accuracy down to line
            // six, level with their second-mode values in the other label.
            l_Item_Inform_count2.text = "\n\n\n\n\n" + curent_gun.range[0] + "\n" + curent_gun.shotDmg1[0] + " - " + curent_gun.shotDmg1[1] + "\n" + curent_gun.accuracy[0] + "%\n";
        }
        else if (ItemManager.GetItemObjectType(curent_item) == typeof(mdl_Item_Ammo))
        {
            // Ammo, armor and medic show a single column, so the second label is emptied.
            l_Item_Inform_count2.text = string.Empty;
            mdl_Item_Ammo curent_gun = (mdl_Item_Ammo)ItemManager.GetItem(curenSet);
            l_Item_Inform.text = Localizer.GetText("character.text.mdl_ammo_text");
            // This is the only branch that reads mii; it uses the stack amount of that inventory
            // entry. For the other kinds mii is never dereferenced.
            l_Item_Inform_count.text = mii.amount + "\n" + curent_gun.weight + "\n";
        }
        else if (ItemManager.GetItemObjectType(curent_item) == typeof(mdl_Item_Armor))
        {
            l_Item_Inform_count2.text = string.Empty;
            mdl_Item_Armor curent_gun = (mdl_Item_Armor)ItemManager.GetItem(curenSet);
            l_Item_Inform.text = Localizer.GetText("character.text.mdl_armor_text");
            if(curent_gun.up_type > 0)
            {
                l_Item_Inform.text += "\n" + Localizer.GetText("global.up_item_msg");
            }
            l_Item_Inform_count.text = curent_gun.armor + "\n" + curent_gun.weight + "\n";
        }
        else if (ItemManager.GetItemObjectType(curent_item) == typeof(mdl_Item_Medic))
        {
            l_Item_Inform_count2.text = string.Empty;
            mdl_Item_Medic curent_gun = (mdl_Item_Medic)ItemManager.GetItem(curenSet);
            l_Item_Inform.text = Localizer.GetText("character.text.mdl_medic_text");
            // Medic rows are healing amount with a plus sign, weight and action points.
            l_Item_Inform_count.text = "+" + curent_gun.medication + "\n" + curent_gun.weight + "\n" + curent_gun.actionPoints + " " + Localizer.GetText("global.move_point") + "\n";
        }
        else if (ItemManager.GetItemObjectType(curent_item) == typeof(mdl_Item_Explosion))
        {
            // The second label is not cleared here because it is overwritten a few lines below.
            mdl_Item_Explosion curent_gun = (mdl_Item_Explosion)ItemManager.GetItem(curenSet);
            l_Item_Inform.text = Localizer.GetText("character.text.mdl_explo_text");
            if (curent_gun.up_type > 0)
            {
                l_Item_Inform.text += "\n" + Localizer.GetText("global.up_item_msg");
            }
            l_Item_Inform_count.text = ItemManager.GetItem(curent_gun.ammo_id).show_name + "\n" + curent_gun.shotCount + "\n" + curent_gun.weight + "\n" + curent_gun.actionPoints + " " + Localizer.GetText("global.move_point") + "\n" + ItemManager.GetWPSkill(curent_gun.name) + "\n" + curent_gun.radius + "\n" + curent_gun.range[1] + "\n" + curent_gun.shotDmg2[0] + " - " + curent_gun.shotDmg2[1] + "\n" + curent_gun.accuracy[1] + "%\n" + ItemManager.GetSpecial(curent_gun.name);
            // Six leading newlines instead of five because explosives have an extra radius row
            // before the far range.
            l_Item_Inform_count2.text = "\n\n\n\n\n\n" + curent_gun.range[0] + "\n" + curent_gun.shotDmg1[0] + " - " + curent_gun.shotDmg1[1] + "\n" + curent_gun.accuracy[0] + "%\n";
        }
    }

    /// <summary>
    /// Clamps a level to 49, the last index of the 50-entry levels table, so level 50 and above
    /// read the top threshold.
    /// </summary>
    int GetMaxLvl(int lvl)
    {
        if (lvl >= 50)
            return 49;
        else
            return lvl;
    }

    /// <summary>
    /// Caps XP at 221200, the value of levels[49], so the XP label and the slider stop at the top
    /// of the table.
    /// </summary>
    int GetMaxXPPoint(int point)
    {
        if (point > 221200)
        {
            return 221200;
        }
        else
        {
            return point;
        }
    }

    /// <summary>
    /// Refreshes every stat label of the selected character. The order matters: l_rank_name is
    /// filled before l_char_name copies it, and overload is computed before the moves row uses it.
    /// </summary>
    public void ShowCharSkill()
    {
        pmm.ReUpdatePlayer(curentCheck);
        mdl_Character curent_character = PlayerManager.GetCurentUser().characters[curentCheck];

        //-----------WEAPON SKILLS TEXT---------------------
        l_wp_skill_text.text = pnl_Barracks.GetWPSkill() + "[ffc600]" + Localizer.GetText("wp_skills.w_text_to") + "[-]";
        //------------RANK-------------------------------
        if (curent_character.ch_rank >= 100000)
        {
            l_rank.text = PlayerManager.rankXpList[PlayerManager.GetRankLvl(curent_character.ch_rank)] + " " + PlayerManager.GetRankName(PlayerManager.GetRankLvl(curent_character.ch_rank));
            l_rank_name.text = PlayerManager.GetRankName(PlayerManager.GetRankLvl(curent_character.ch_rank));
        }
        else if (curent_character.ch_rank > 0)
        {
            l_rank.text = PlayerManager.GetRankName(PlayerManager.GetRankLvl(curent_character.ch_rank) - 1) + " " + curent_character.ch_rank + "/" + PlayerManager.rankXpList[PlayerManager.GetRankLvl(curent_character.ch_rank)] + " " + PlayerManager.GetRankName(PlayerManager.GetRankLvl(curent_character.ch_rank));
            l_rank_name.text = PlayerManager.GetRankName(PlayerManager.GetRankLvl(curent_character.ch_rank) - 1);
        }
        else if (curent_character.ch_rank == 0)
        {
            l_rank.text = PlayerManager.GetRankName(0) + " " + curent_character.ch_rank + "/" + PlayerManager.rankXpList[1] + " " + PlayerManager.GetRankName(1);
            l_rank_name.text = PlayerManager.GetRankName(0);
        }
        else if (curent_character.ch_rank < 0)
        {
            // A negative rank value is printed in red through the NGUI colour tag.
            l_rank.text = PlayerManager.GetRankName(0) + " " + "[ff0000]" + curent_character.ch_rank + "[-]" + "/" + PlayerManager.rankXpList[1] + " " + PlayerManager.GetRankName(1);
            l_rank_name.text = PlayerManager.GetRankName(0);
        }

        l_char_name.text = curent_character.ch_name + "(" + curent_character.ch_level + ")  " + l_rank_name.text;
        // ЛВЛ
        if(curent_character.ch_level < 50)
        {
            // Below level 50 the label reads capped XP over the level goal, so level 3 with 450 XP
            // reads "450/600 XP".
            l_char_level.text = GetMaxXPPoint(curent_character.ch_exp) + "/" + levels[GetMaxLvl(curent_character.ch_level)] + " XP";
        }
        else
        {
          // At level 50 and above only the top threshold, 221200, is shown.
          l_char_level.text = levels[GetMaxLvl(curent_character.ch_level)] + " XP";  
        }
        // The rank icon's sprite name is "p_" followed by the icon level from PlayerManager.
        s_rank_ico.spriteName = "p_" + PlayerManager.GetRankLvlIco(curent_character.ch_rank);

        // Fraction of the current level band. At level 3 with 450 XP it is (450 - 325) / (600 -
        // 325) ≈ 0.45.
        slider.sliderValue = (1.0f / (float)(levels[GetMaxLvl(curent_character.ch_level)] - levels[GetMaxLvl(curent_character.ch_level) - 1])) * ((float)GetMaxXPPoint(curent_character.ch_exp) - (float)levels[GetMaxLvl(curent_character.ch_level) - 1]);
        //RANK
        if (curent_character.ch_rank >= 100000)
        {
            r_slider.sliderValue = 1;
        }
        else if (curent_character.ch_rank > 0)
        {
            // The same band fraction for rank. With neighbouring thresholds of 500 and 1500 and a
            // rank of 1000 it would be 0.5.
            r_slider.sliderValue = (1.0f / (float)(PlayerManager.rankXpList[PlayerManager.GetRankLvl(curent_character.ch_rank)] - PlayerManager.rankXpList[PlayerManager.GetRankLvl(curent_character.ch_rank) - 1])) * ((float)curent_character.ch_rank - (float)PlayerManager.rankXpList[PlayerManager.GetRankLvl(curent_character.ch_rank) - 1]);
        }
        else if (curent_character.ch_rank <= 0)
        {
            r_slider.sliderValue = 0;
        }

        // Values under 0.1 snap to an empty bar and values over 1 are clamped, since the rank can
        // exceed the threshold that bounds its band.
        if (r_slider.sliderValue < 0.1f)
        {
            r_slider.sliderValue = 0;
        }
        if (r_slider.sliderValue > 1)
        {
            r_slider.sliderValue = 1;
        }
        //--------------- Skils

        int skils_max = (int)((float)20 + (float)((curent_character.ch_level - 1)) * (float)5f);
        int wp_skill_max = 0;
        // Total weapon skill cap grows by 5 per level up to 270 at level 34, then by 10 per level:
        // 330 at level 40. It is clamped to 400 from level 47.
        if (curent_character.ch_level <= 34)
            wp_skill_max = 105 + (curent_character.ch_level - 1) * 5;
        else
            wp_skill_max = 270 + (curent_character.ch_level - 34) * 10;

        if (wp_skill_max > 400)
            wp_skill_max = 400;

        if (skils_max > 100)
            skils_max = 100;

        // Sum of all seven class skills, shown against wp_skill_max in gold at the bottom of
        // l_w_skils.
        float curent_w_skils = curent_character.ch_w_skils.w_hand
            + curent_character.ch_w_skils.w_light
            + curent_character.ch_w_skils.w_automatic
            + curent_character.ch_w_skils.w_sniper
            + curent_character.ch_w_skils.w_throwing
            + curent_character.ch_w_skils.w_heavy
            + curent_character.ch_w_skils.w_shotgun;

        // c_dmg holds eight values from GetCurentDmg: first-mode and second-mode damage minimums
        // at 0 and 1, maximums at 2 and 3, far range at 4, near range at 5, and the two accuracies
        // at 6 and 7.
        List<int> c_dmg = GetCurentDmg();
        // The overload penalty of 0, 3, 6 or 9 is taken off the moves row below.
        int overload = this.GetoOverload();

        // Rows are life (current/max), defense including worn armor, moves minus overload,
        // visibility, medication percent, a blank row, then range, damage span and accuracy of the
        // second fire mode. Each skill adds the "add" value of the purchased level from
        // SkillsConfigParser.
        l_skils.text = curent_character.curentLife +
            "/" + (curent_character.ch_sk_life + SkillsConfigParser._skillsList["life"][curent_character.ch_skill_buy.skill_life_lvl].add) +
            "\n" + (curent_character.ch_sk_defense + SkillsConfigParser._skillsList["defense"][curent_character.ch_skill_buy.skill_defense_lvl].add + GetCurentDressedArmor()) +
            "\n" + ((curent_character.ch_sk_moves + SkillsConfigParser._skillsList["moves"][curent_character.ch_skill_buy.skill_moves_lvl].add) - overload) +
            "\n" + (curent_character.ch_sk_visibility + SkillsConfigParser._skillsList["visibility"][curent_character.ch_skill_buy.skill_visibility_lvl].add) +
            "\n+" + (curent_character.ch_sk_medication + SkillsConfigParser._skillsList["medication"][curent_character.ch_skill_buy.skill_medication_lvl].add) + "%" +
            "\n\n" + c_dmg[4] + "\n" + c_dmg[1] + "-" + c_dmg[3] + " \n" + c_dmg[7] + "%\n";

        // Six newlines bring the first-mode range, damage and accuracy level with the matching
        // rows of l_skils.
        l_skils2.text = "\n\n\n\n\n\n" + c_dmg[5] + " |" + "\n" + c_dmg[0] + "-" + c_dmg[2]+ " |\n" + c_dmg[6] + "% |";

        // "{0:0.##}" prints at most two decimals and drops trailing zeros, so 12.5 prints as
        // "12.5" and 12.0 as "12".
        l_w_skils.text = string.Format("{0:0.##}", curent_character.ch_w_skils.w_hand) + "/" + skils_max + "\n" +
            string.Format("{0:0.##}", curent_character.ch_w_skils.w_light) + "/" + skils_max + "\n" +
            string.Format("{0:0.##}", curent_character.ch_w_skils.w_automatic) + "/" + skils_max + "\n" +
            string.Format("{0:0.##}", curent_character.ch_w_skils.w_sniper) + "/" + skils_max + "\n" +
            string.Format("{0:0.##}", curent_character.ch_w_skils.w_throwing) + "/" + skils_max + "\n" +
            string.Format("{0:0.##}", curent_character.ch_w_skils.w_heavy) + "/" + skils_max + "\n" +
            string.Format("{0:0.##}", curent_character.ch_w_skils.w_shotgun) + "/" + skils_max + "\n\n"
            + "[ffc600]" + string.Format("{0:0.##}", curent_w_skils) + "/" + wp_skill_max + "[-]";


        l_skils_count.text = Utilit.Localizer.GetText("character.text.chr_add_skill_point");

        /////check canity
        float scale_canity = (float)194 / (float)(curent_character.ch_sk_capacity + SkillsConfigParser._skillsList["capacity"][curent_character.ch_skill_buy.skill_capacity_lvl].add) * (float)PlayerManager.GetCurentCharCapacity(curentCheck);
        if (scale_canity > 194)
        {
            scale_canity = 194;
        }
        s_capacity.transform.localScale = new Vector3(scale_canity, 4.0f, 1);

        //------------CAPACITY LABELS-----------
        l_capacity_1.text = PlayerManager.GetCurentCharCapacity(curentCheck).ToString();
        // Threshold labels truncate to int, so a capacity of 75 gives 37, 52, 67 and 75.
        l_capacity_2.text = ((int)((float)(curent_character.ch_sk_capacity + SkillsConfigParser._skillsList["capacity"][curent_character.ch_skill_buy.skill_capacity_lvl].add) * (float)0.5)).ToString();
        l_capacity_3.text = ((int)((float)(curent_character.ch_sk_capacity + SkillsConfigParser._skillsList["capacity"][curent_character.ch_skill_buy.skill_capacity_lvl].add) * (float)0.7)).ToString();
        l_capacity_4.text = ((int)((float)(curent_character.ch_sk_capacity + SkillsConfigParser._skillsList["capacity"][curent_character.ch_skill_buy.skill_capacity_lvl].add) * (float)0.9)).ToString();
        l_capacity_5.text = ((int)(curent_character.ch_sk_capacity + SkillsConfigParser._skillsList["capacity"][curent_character.ch_skill_buy.skill_capacity_lvl].add)).ToString();
    }

    /// <summary>
    /// Moves penalty for the selected character's load, checked from the highest step down so the
    /// first match wins. With a capacity of 100, a load of 95 gives 9, 75 gives 6, 50 gives 3 and
    /// 49 gives 0.
    /// </summary>
    private int GetoOverload()
    {
        mdl_Character curent_character = PlayerManager.GetCurentUser().characters[curentCheck];

        int current_capacity = PlayerManager.GetCurentCharCapacity(curentCheck);

        int capacity = curent_character.ch_sk_capacity + SkillsConfigParser._skillsList["capacity"][curent_character.ch_skill_buy.skill_capacity_lvl].add;

        if (capacity * (float)0.9 <= current_capacity)
        {
            return 9;
        }
        if (capacity * (float)0.7 <= current_capacity)
        {
            return 6;
        }
        if (capacity * (float)0.5 <= current_capacity)
        {
            return 3;
        }
        return 0;
    }

    /// <summary>
    /// Destroys the old character buttons and builds one per character, sorted by XP from highest
    /// to lowest.
    /// </summary>
    public void ShowAllChars()
    {
        // Moves the grid off screen so the rebuild is not seen; Reposition restores start_tr.
        g_char_grid.transform.localPosition = new Vector3(5000, 0, 0);
        for (int i = 0; charGo.Count > 0 && i < charGo.Count; i++)
        {
            Destroy(charGo[i].gameObject);
        }
        charGo = new List<GameObject>();
        g_char_grid.repositionNow = true;

        // Sorting a copy leaves the order of PlayerManager's own list, which curentCheck indexes,
        // unchanged.
        List<mdl_Character> c_l = new List<mdl_Character>(PlayerManager._PlayerData.characters);
		
		c_l.Sort(delegate( mdl_Character ply1, mdl_Character ply2)
		{
			// Comparing ply2 with ply1 reverses the usual order, so the most experienced character
			// comes first.
			return (ply2.ch_exp).CompareTo(ply1.ch_exp);
		});
		
        foreach (mdl_Character c in c_l)
		{
			GameObject go_t_char = (GameObject)UnityEngine.Object.Instantiate (go_char, new Vector3(-5000,0,0),transform.rotation);
			charGo.Add (go_t_char);
			go_t_char.transform.parent = g_char_grid.transform;
			go_t_char.transform.localScale = new Vector3(1,1,1);
		
			// The button gets the character ID, name and level, not the list index.
			go_t_char.GetComponent <pnl_Button_Char>().Init (c.ch_ID,c.ch_name,c.ch_level);
		}

    }

    /// <summary>
    /// Destroys the previous item instances and creates one per inventory entry in the grid that
    /// matches its location. Entries that belong to another character, or that name an unknown
    /// slot, get no instance. It ends by starting Reposition.
    /// </summary>
    public void ShowAllItem(List<mdl_Inventory_Item> inventoryItem)
    {
        for (int i = 0; itemGo.Count > 0 && i < itemGo.Count; i++)
        {
            Destroy(itemGo[i].gameObject);
        }
        itemGo = new List<GameObject>();
        g_all_item_grid.repositionNow = true;

        foreach (mdl_Inventory_Item imi in inventoryItem)
		{
			// Location has the form "<character index>,<slot>", for example "2,head", where tmp[0]
			// is compared with curentCheck. The code expects a comma, or tmp[1] does not exist.
			string[] tmp = imi.location.Split (',');
			// Items in "none" go into the shared grid without their index being read.
			if(tmp[1] == "none")
			{
				GameObject go_item_act = (GameObject)UnityEngine.Object.Instantiate (go_item, transform.position, transform.rotation);
				itemGo.Add(go_item_act);
				go_item_act.transform.parent = g_all_item_grid.transform;
				go_item_act.transform.localScale = new Vector3(1,1,1);
				// New items start far off screen until the grid's repositioning places them.
				go_item_act.transform.localPosition = new Vector3(100000, 0,0);
				
                go_item_act.GetComponent<pnl_Items>().Init(imi);
                go_item_act.GetComponent<pnl_Items>().ReUpdate();
			}
			else if(tmp[1] == "inventory" && curentCheck == Int32.Parse(tmp[0]))
            {
                GameObject go_item_act = (GameObject)UnityEngine.Object.Instantiate(go_item, transform.position, transform.rotation);
                itemGo.Add(go_item_act);
                go_item_act.transform.parent = g_cur_item_grid.transform;
                go_item_act.transform.localScale = new Vector3(1, 1, 1);
                go_item_act.transform.localPosition = new Vector3(100000, 0, 0);

                go_item_act.GetComponent<pnl_Items>().Init(imi);
                go_item_act.GetComponent<pnl_Items>().ReUpdate();
            }
            else if (tmp[1] == "left" && curentCheck == Int32.Parse(tmp[0]))
            {
                GameObject go_item_act = (GameObject)UnityEngine.Object.Instantiate(go_item, transform.position, transform.rotation);
                itemGo.Add(go_item_act);
                go_item_act.transform.parent = g_left_hend.transform;
                go_item_act.transform.localScale = new Vector3(1, 1, 1);
                go_item_act.transform.localPosition = new Vector3(100000, 0, 0);
                // Only left-hand items get their collider centre moved to z = -100.
                go_item_act.transform.GetComponent<BoxCollider>().center = new Vector3(0,0,-100);
                go_item_act.GetComponent<pnl_Items>().Init(imi);
                go_item_act.GetComponent<pnl_Items>().ReUpdate();
            }
            else if (tmp[1] == "right" && curentCheck == Int32.Parse(tmp[0]))
            {
                GameObject go_item_act = (GameObject)UnityEngine.Object.Instantiate(go_item, transform.position, transform.rotation);
                itemGo.Add(go_item_act);
                go_item_act.transform.parent = g_right_hend.transform;
                go_item_act.transform.localScale = new Vector3(1, 1, 1);
                go_item_act.transform.localPosition = new Vector3(100000, 0, 0);

                go_item_act.GetComponent<pnl_Items>().Init(imi);
                go_item_act.GetComponent<pnl_Items>().ReUpdate();
            }
            else if (tmp[1] == "head" && curentCheck == Int32.Parse(tmp[0]))
            {
                GameObject go_item_act = (GameObject)UnityEngine.Object.Instantiate(go_item, transform.position, transform.rotation);
                itemGo.Add(go_item_act);
                go_item_act.transform.parent = g_head.transform;
                go_item_act.transform.localScale = new Vector3(1, 1, 1);
                go_item_act.transform.localPosition = new Vector3(100000, 0, 0);

                go_item_act.GetComponent<pnl_Items>().Init(imi);
                go_item_act.GetComponent<pnl_Items>().ReUpdate();
            }
            else if (tmp[1] == "body" && curentCheck == Int32.Parse(tmp[0]))
            {
                GameObject go_item_act = (GameObject)UnityEngine.Object.Instantiate(go_item, transform.position, transform.rotation);
                itemGo.Add(go_item_act);
                go_item_act.transform.parent = g_body.transform;
                go_item_act.transform.localScale = new Vector3(1, 1, 1);
                go_item_act.transform.localPosition = new Vector3(100000, 0, 0);

                go_item_act.GetComponent<pnl_Items>().Init(imi);
                go_item_act.GetComponent<pnl_Items>().ReUpdate();
            }
            else if (tmp[1] == "legs" && curentCheck == Int32.Parse(tmp[0]))
            {
                GameObject go_item_act = (GameObject)UnityEngine.Object.Instantiate(go_item, transform.position, transform.rotation);
                itemGo.Add(go_item_act);
                go_item_act.transform.parent = g_legs.transform;
                go_item_act.transform.localScale = new Vector3(1, 1, 1);
                go_item_act.transform.localPosition = new Vector3(100000, 0, 0);

                go_item_act.GetComponent<pnl_Items>().Init(imi);
                go_item_act.GetComponent<pnl_Items>().ReUpdate();
            }
		}

        g_all_item_grid.repositionNow = true;
        // Grid layout is requested again one frame later in Reposition, after the destroyed
        // children are gone.
        StartCoroutine (Reposition ());
    }

    /// <summary>
    /// Relayout coroutine used by ShowAllItem and by Update.
    /// </summary>
    IEnumerator Reposition()
    {
        // StartCoroutine runs this part at once, so the flag is already false when Update returns,
        // and a rebuild happens once per request.
        isReUpdateGrid = false;
        // Unity removes destroyed objects at the end of the frame, so layout waits until the grids
        // hold only the new children.
        yield return new WaitForEndOfFrame();
        g_all_item_grid.repositionNow = true;
        g_cur_item_grid.repositionNow = true;
        g_left_hend.repositionNow = true;
        g_right_hend.repositionNow = true;
        g_body.repositionNow = true;
        g_head.repositionNow = true;
        g_legs.repositionNow = true;
        g_char_grid.repositionNow = true;
        // Undoes the off-screen parking done by ShowAllChars.
        g_char_grid.transform.localPosition = start_tr;
        // The short delay lets the list settle before the scroll bar is reset. The reset happens
        // only once, because slidePossition then stays true.
        yield return new WaitForSeconds(0.1f);
        if (!slidePossition)
        {
            char_slide.scrollValue = 0;
            slidePossition = true;
        }
        
    }

    /// <summary>
    /// Life changes refresh only the stat labels, then announce any pending level-up.
    /// </summary>
    void OnUpdateLifeEvent(object sender, System.EventArgs e)
    {
        ShowCharSkill();
        CheckLvl();
    }

    /// <summary>
    /// PlayerManager.isNewLvl holds the index of a character that has just levelled up, or -1. The
    /// message names that character, plays the level-up sound and resets the value to -1 so it
    /// shows only once.
    /// </summary>
    private static void CheckLvl()
    {
        if (PlayerManager.isNewLvl > -1)
        {
            string tmp = Localizer.GetText("global.level_up");
            Debug.Log(PlayerManager.isNewLvl);
            // Replaces %NAME% in the localized text with the character's name.
            tmp = tmp.Replace("%NAME%", PlayerManager._PlayerData.characters[(int)PlayerManager.isNewLvl].ch_name);
            InterfaseManager.ShowServerMsg(tmp);
            NGUITools.PlaySound(SoundManager.wSound["Novy_level_i_zvanie"], 1, 1);
            PlayerManager.isNewLvl = -1;
        }
    }

    /// <summary>
    /// Full rebuild after player data loads: character list, all items, then stats.
    /// </summary>
    void OnUpdateSkillEvent(object sender, System.EventArgs e)
    {
        // Stops the rebuild when the event arrives before Start has found the grids.
        if (g_char_grid == null) return;
        ShowAllChars();
        ShowAllItem(PlayerManager._PlayerData.allPlayerItems);
        ShowCharSkill();
        // Request another layout of the character list after the rebuild.
        g_char_grid.repositionNow = true;
    }

    /// <summary>
    /// Sums the armor values of the head, body and legs items of the selected character. A
    /// left-hand item named "Shield" adds a fixed 60.
    /// </summary>
    private int GetCurentDressedArmor()
    {
        int result = 0;
        foreach (mdl_Inventory_Item imi in PlayerManager._PlayerData.allPlayerItems)
        {
            string[] tmp = imi.location.Split(',');

            if (tmp[1] == "head" && curentCheck == Int32.Parse(tmp[0]))
            {
                // The casts assume that anything in a head, body or legs slot is stored as
                // mdl_Item_Armor.
                mdl_Item_Armor cur_act = (mdl_Item_Armor)ItemManager.GetItem(imi.id);
                result += cur_act.armor;
            }
            else if (tmp[1] == "body" && curentCheck == Int32.Parse(tmp[0]))
            {
                mdl_Item_Armor cur_act = (mdl_Item_Armor)ItemManager.GetItem(imi.id);
                result += cur_act.armor;
            }
            else if (tmp[1] == "legs" && curentCheck == Int32.Parse(tmp[0]))
            {
                mdl_Item_Armor cur_act = (mdl_Item_Armor)ItemManager.GetItem(imi.id);
                result += cur_act.armor;
            }
            else if (tmp[1] == "left" && curentCheck == Int32.Parse(tmp[0]))
            {
                mdl_Item tp = ItemManager.GetItem(imi.id);
                if (tp.name == "Shield")
                {
                    result += 60;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Builds the eight values listed above from the first left-hand weapon of the selected
    /// character. A minimum gains half of the increased_dmg percentage plus the weapon-skill
    /// coefficient as a percentage, and a maximum gains the full percentage plus twice the
    /// coefficient. With a minimum of 10, increased_dmg 20 and coefficient 30 this gives 10 + 1 =
    /// 11, then 11 + 3 = 14. A maximum of 20 gives 20 + 4 = 24, then 24 + 12 = 36.
    /// </summary>
    private List<int> GetCurentDmg()
    {
        List<int> result = new List<int>();
        int dmg = 0;
        mdl_Character curent_character = PlayerManager._PlayerData.characters[curentCheck];

        foreach (mdl_Inventory_Item imi in PlayerManager._PlayerData.allPlayerItems)
        {
            string[] tmp = imi.location.Split(',');

            // Only left-hand items are read, and the method returns at the first shooting weapon,
            // "choper" or explosive it finds.
            if (tmp[1] == "left" && curentCheck == Int32.Parse(tmp[0]))
            {
                // Items of type "choper" go through this branch too and are cast to
                // mdl_Item_Machine_Gun.
                if (ItemManager.IsShootWeapon(ItemManager.GameItemList[imi.id].type) || ItemManager.GameItemList[imi.id].type == "choper")
                {
                    mdl_Item_Machine_Gun cur_act = (mdl_Item_Machine_Gun)ItemManager.GameItemList[imi.id];
                    dmg = (int)(cur_act.shotDmg1[0] + ((cur_act.shotDmg1[0] / 100f) * (SkillsConfigParser._skillsList["increased_dmg"][curent_character.ch_skill_buy.skill_increased_lvl].add * 0.5f)));
                    dmg = dmg + (int)(cur_act.shotDmg1[0] / 100f * PlayerManager.GetSkillCofBuyWeaponName(cur_act.name, curentCheck));
                    result.Add(dmg);
                    dmg = (int)(cur_act.shotDmg2[0] + ((cur_act.shotDmg2[0] / 100f) * (SkillsConfigParser._skillsList["increased_dmg"][curent_character.ch_skill_buy.skill_increased_lvl].add * 0.5f)));
                    dmg = dmg + (int)(cur_act.shotDmg2[0] / 100f * PlayerManager.GetSkillCofBuyWeaponName(cur_act.name, curentCheck));
                    result.Add(dmg);
                    dmg = (int)(cur_act.shotDmg1[1] + ((cur_act.shotDmg1[1] / 100f) * SkillsConfigParser._skillsList["increased_dmg"][curent_character.ch_skill_buy.skill_increased_lvl].add));
                    dmg = dmg + (int)(cur_act.shotDmg1[1] / 100f * (PlayerManager.GetSkillCofBuyWeaponName(cur_act.name, curentCheck) * 2));
                    result.Add(dmg);
                    dmg = (int)(cur_act.shotDmg2[1] + ((cur_act.shotDmg2[1] / 100f) * SkillsConfigParser._skillsList["increased_dmg"][curent_character.ch_skill_buy.skill_increased_lvl].add));
                    dmg = dmg + (int)(cur_act.shotDmg2[1] / 100f * (PlayerManager.GetSkillCofBuyWeaponName(cur_act.name, curentCheck) * 2));
                    result.Add(dmg);
                    //добавка за розпаходжаність
                    if (cur_act.name != "Shield")
                    { result.Add(cur_act.range[1] + SkillsConfigParser._skillsList["fire_range"][curent_character.ch_skill_buy.skill_fire_range_lvl].add); }
                    else
                    {
                        // For a Shield the far range gets no fire_range bonus, and the second-mode
                        // minimum and maximum copy the first-mode ones, so both modes show the
                        // same damage.
                        result.Add(cur_act.range[1]);
                        result[1] = result[0];
                        result[3] = result[2];
                    }
                    // Near range never gets the fire_range bonus. Both accuracies get the
                    // purchased accuracy add.
                    result.Add(cur_act.range[0]);
                    result.Add(cur_act.accuracy[0] + SkillsConfigParser._skillsList["accuracy"][curent_character.ch_skill_buy.skill_accuracy_lvl].add);
                    result.Add(cur_act.accuracy[1] + SkillsConfigParser._skillsList["accuracy"][curent_character.ch_skill_buy.skill_accuracy_lvl].add);
                    return result;
                }
                else if (ItemManager.GameItemList[imi.id].type == "explosion")
                {
                    mdl_Item_Explosion cur_act = (mdl_Item_Explosion)ItemManager.GameItemList[imi.id];
                    dmg = (int)(cur_act.shotDmg1[0] + ((cur_act.shotDmg1[0] / 100f) * (SkillsConfigParser._skillsList["increased_dmg"][curent_character.ch_skill_buy.skill_increased_lvl].add * 0.5f)));
                    dmg = dmg + (int)(cur_act.shotDmg1[0] / 100f * PlayerManager.GetSkillCofBuyWeaponName(cur_act.name, curentCheck));
                    result.Add(dmg);
                    dmg = (int)(cur_act.shotDmg2[0] + ((cur_act.shotDmg2[0] / 100f) * (SkillsConfigParser._skillsList["increased_dmg"][curent_character.ch_skill_buy.skill_increased_lvl].add * 0.5f)));
                    dmg = dmg + (int)(cur_act.shotDmg2[0] / 100f * PlayerManager.GetSkillCofBuyWeaponName(cur_act.name, curentCheck));
                    result.Add(dmg);
                    dmg = (int)(cur_act.shotDmg1[1] + ((cur_act.shotDmg1[1] / 100f) * SkillsConfigParser._skillsList["increased_dmg"][curent_character.ch_skill_buy.skill_increased_lvl].add));
                    dmg = dmg + (int)(cur_act.shotDmg1[1] / 100f * (PlayerManager.GetSkillCofBuyWeaponName(cur_act.name, curentCheck) * 2));
                    result.Add(dmg);
                    dmg = (int)(cur_act.shotDmg2[1] + ((cur_act.shotDmg2[1] / 100f) * SkillsConfigParser._skillsList["increased_dmg"][curent_character.ch_skill_buy.skill_increased_lvl].add));
                    dmg = dmg + (int)(cur_act.shotDmg2[1] / 100f * (PlayerManager.GetSkillCofBuyWeaponName(cur_act.name, curentCheck) * 2));
                    result.Add(dmg);
                    if (cur_act.name != "Hammer")// добавка з розпаходжаності 
                    { result.Add(cur_act.range[1] + SkillsConfigParser._skillsList["fire_range"][curent_character.ch_skill_buy.skill_fire_range_lvl].add); }
                    else
                    {
                        // A Hammer is handled as the Shield is above: no range bonus, and the
                        // second-mode damage copies the first.
                        result.Add(cur_act.range[1]);
                        result[1] = result[0];
                        result[3] = result[2];
                    }
                    result.Add(cur_act.range[0]);
                    result.Add(cur_act.accuracy[0] + SkillsConfigParser._skillsList["accuracy"][curent_character.ch_skill_buy.skill_accuracy_lvl].add);
                    result.Add(cur_act.accuracy[1] + SkillsConfigParser._skillsList["accuracy"][curent_character.ch_skill_buy.skill_accuracy_lvl].add);
                    return result;
                }
            }
        }
        // Without a usable left-hand item, the values come from the item stored under key 999 in
        // GameItemList, with the same bonus formulas.
        mdl_Item_Machine_Gun tmp_cur_act = (mdl_Item_Machine_Gun)ItemManager.GameItemList[999];
        dmg = (int)(tmp_cur_act.shotDmg1[0] + ((tmp_cur_act.shotDmg1[0] / 100f) * (SkillsConfigParser._skillsList["increased_dmg"][curent_character.ch_skill_buy.skill_increased_lvl].add * 0.5f)));
        dmg = dmg + (int)(tmp_cur_act.shotDmg1[0] / 100f * PlayerManager.GetSkillCofBuyWeaponName(tmp_cur_act.name, curentCheck));
            result.Add(dmg);
        dmg = (int)(tmp_cur_act.shotDmg2[0] + ((tmp_cur_act.shotDmg2[0] / 100f) * (SkillsConfigParser._skillsList["increased_dmg"][curent_character.ch_skill_buy.skill_increased_lvl].add * 0.5f)));
        dmg = dmg + (int)(tmp_cur_act.shotDmg2[0] / 100f * PlayerManager.GetSkillCofBuyWeaponName(tmp_cur_act.name, curentCheck));
            result.Add(dmg);
        dmg = (int)(tmp_cur_act.shotDmg1[1] + ((tmp_cur_act.shotDmg1[1] / 100f) * SkillsConfigParser._skillsList["increased_dmg"][curent_character.ch_skill_buy.skill_increased_lvl].add));
        dmg = dmg + (int)(tmp_cur_act.shotDmg1[1] / 100f * (PlayerManager.GetSkillCofBuyWeaponName(tmp_cur_act.name, curentCheck) * 2));
        result.Add(dmg);
        dmg = (int)(tmp_cur_act.shotDmg2[1] + ((tmp_cur_act.shotDmg2[1] / 100f) * SkillsConfigParser._skillsList["increased_dmg"][curent_character.ch_skill_buy.skill_increased_lvl].add));
        dmg = dmg + (int)(tmp_cur_act.shotDmg2[1] / 100f * (PlayerManager.GetSkillCofBuyWeaponName(tmp_cur_act.name, curentCheck) * 2));
        result.Add(dmg);
        // In the fallback both ranges are fixed at 1 instead of read from the item.
        result.Add(1);
        result.Add(1);
        result.Add(tmp_cur_act.accuracy[0] + SkillsConfigParser._skillsList["accuracy"][curent_character.ch_skill_buy.skill_accuracy_lvl].add);
        result.Add(tmp_cur_act.accuracy[1] + SkillsConfigParser._skillsList["accuracy"][curent_character.ch_skill_buy.skill_accuracy_lvl].add);
        return result;
    }
	// Update is called once per frame
	void Update ()
    {
        // A full rebuild plus a separate Reposition, on top of the one ShowAllItem starts. The
        // first Reposition clears the flag, so this runs in one frame only.
        if (isReUpdateGrid)
        {
            ShowAllChars();
            ShowAllItem(PlayerManager._PlayerData.allPlayerItems);
            ShowCharSkill();
            StartCoroutine(Reposition());
        }
        // Layout only, with no rebuild, for callers that moved items between grids themselves.
        if (isReposition)
        {
            StartCoroutine(Reposition());
            isReposition = false;
        }
        //---------- ITEM Inform sprites
        Color col_true = new Color(1, 1, 1, 1);
        // Placeholder sprites are opaque while their slot grid is empty and transparent once it
        // holds an item.
        Color col_false = new Color(1, 1, 1, 0);

        if (g_left_hend.transform.childCount > 0)
        {
            s_item_knif.color = col_false;
        }
        else
        {
            s_item_knif.color = col_true;
        }

        if (g_right_hend.transform.childCount > 0)
        {
            s_item_hend.color = col_false;
        }
        else
        {
            s_item_hend.color = col_true;
        }

        if (g_head.transform.childCount > 0)
        {
            s_item_head.color = col_false;
        }
        else
        {
            s_item_head.color = col_true;
        }

        if (g_body.transform.childCount > 0)
        {
            s_item_body.color = col_false;
        }
        else
        {
            s_item_body.color = col_true;
        }
        if (g_legs.transform.childCount > 0)
        {
            s_item_legs.color = col_false;
        }
        else
        {
            s_item_legs.color = col_true;
        }

        // The "nothing selected" hint shows only while curenSet is -1.
        if(curenSet == -1)
        {
            l_iText.color = new Color(l_iText.color.r, l_iText.color.g, l_iText.color.b, 1); 
        }
        else
        {
            l_iText.color = new Color(l_iText.color.r, l_iText.color.g, l_iText.color.b, 0);
        }

        // The hint beside the character inventory shows only while that grid has no children.
        if (g_cur_item_grid.transform.childCount == 0)
        {
            l_rText.color = new Color(l_rText.color.r, l_rText.color.g, l_rText.color.b, 1);
        }
        else
        {
            l_rText.color = new Color(l_rText.color.r, l_rText.color.g, l_rText.color.b, 0);
        }
    }

    /// <summary>
    /// Joins the localized "_up" names of each weapon class whose class value is 2, each padded
    /// with spaces. It returns an empty string when none qualifies.
    /// </summary>
    public string GetCharMasters()
    {
        string result = string.Empty;
        mdl_Character curent_char = PlayerManager.GetCurentUser().characters[curentCheck];
        
        if (curent_char.ch_w_skils.class_hand == 2)
        {
            result += " " + Utilit.Localizer.GetText("wp_skills.w_hand_up") + " ";
        }

        if (curent_char.ch_w_skils.class_light == 2)
        {
            result += " " + Utilit.Localizer.GetText("wp_skills.w_light_up") + " ";
        }
        if (curent_char.ch_w_skils.class_automatic == 2)
        {
            result += " " + Utilit.Localizer.GetText("wp_skills.w_automatic_up") + " ";
        }
        if (curent_char.ch_w_skils.class_sniper == 2)
        {
            result += " " + Utilit.Localizer.GetText("wp_skills.w_sniper_up") + " ";
        }
        if (curent_char.ch_w_skils.class_throwing == 2)
        {
            result += " " + Utilit.Localizer.GetText("wp_skills.w_throwing_up") + " ";
        }
        if (curent_char.ch_w_skils.class_heavy == 2)
        {
            result += " " + Utilit.Localizer.GetText("wp_skills.w_heavy_up") + " ";
        }
        if (curent_char.ch_w_skils.class_shotgun == 2)
        {
            result += " " + Utilit.Localizer.GetText("wp_skills.w_shotgun_up") + " ";
        }
        return result;
    }

    /// <summary>
    /// One line for each of the seven weapon classes. A class value of 2 gives the "_up" text in
    /// gold, and any other value gives the plain text in green, using NGUI [rrggbb]…[-] colour
    /// tags.
    /// </summary>
    public static string GetWPSkill()
    {
        string result = string.Empty;
        mdl_Character curent_char = PlayerManager.GetCurentUser().characters[curentCheck];
        if (curent_char.ch_w_skils.class_hand == 2)
        {
            result += "[ffc600]" + Utilit.Localizer.GetText("wp_skills.w_hand_up") + "[-]\n";
        }
        else
        {
            result += "[2fc63a]" + Utilit.Localizer.GetText("wp_skills.w_hand") + "[-]\n";
        }

        if (curent_char.ch_w_skils.class_light == 2)
        {
            result += "[ffc600]" + Utilit.Localizer.GetText("wp_skills.w_light_up") + "[-]\n";
        }
        else
        {
            result += "[2fc63a]" + Utilit.Localizer.GetText("wp_skills.w_light") + "[-]\n";
        }
        if (curent_char.ch_w_skils.class_automatic == 2)
        {
            result += "[ffc600]" + Utilit.Localizer.GetText("wp_skills.w_automatic_up") + "[-]\n";
        }
        else
        {
            result += "[2fc63a]" + Utilit.Localizer.GetText("wp_skills.w_automatic") + "[-]\n";
        }
        if (curent_char.ch_w_skils.class_sniper == 2)
        {
            result += "[ffc600]" + Utilit.Localizer.GetText("wp_skills.w_sniper_up") + "[-]\n";
        }
        else
        {
            result += "[2fc63a]" + Utilit.Localizer.GetText("wp_skills.w_sniper") + "[-]\n";
        }
        if (curent_char.ch_w_skils.class_throwing == 2)
        {
            result += "[ffc600]" + Utilit.Localizer.GetText("wp_skills.w_throwing_up") + "[-]\n";
        }
        else
        {
            result += "[2fc63a]" + Utilit.Localizer.GetText("wp_skills.w_throwing") + "[-]\n";
        }
        if (curent_char.ch_w_skils.class_heavy == 2)
        {
            result += "[ffc600]" + Utilit.Localizer.GetText("wp_skills.w_heavy_up") + "[-]\n";
        }
        else
        {
            result += "[2fc63a]" + Utilit.Localizer.GetText("wp_skills.w_heavy") + "[-]\n";
        }
        if (curent_char.ch_w_skils.class_shotgun == 2)
        {
            result += "[ffc600]" + Utilit.Localizer.GetText("wp_skills.w_shotgun_up") + "[-]\n";
        }
        else
        {
            result += "[2fc63a]" + Utilit.Localizer.GetText("wp_skills.w_shotgun") + "[-]\n";
        }
        return result;
    }

    /// <summary>
    /// Same lines as GetWPSkill, but each is followed by a blank line, for a layout with double
    /// spacing.
    /// </summary>
    public static string GetWPSkill_2()
    {
        string result = string.Empty;
        mdl_Character curent_char = PlayerManager.GetCurentUser().characters[curentCheck];
        if (curent_char.ch_w_skils.class_hand == 2)
        {
            result += "[ffc600]" + Utilit.Localizer.GetText("wp_skills.w_hand_up") + "[-]\n\n";
        }
        else
        {
            result += "[2fc63a]" + Utilit.Localizer.GetText("wp_skills.w_hand") + "[-]\n\n";
        }

        if (curent_char.ch_w_skils.class_light == 2)
        {
            result += "[ffc600]" + Utilit.Localizer.GetText("wp_skills.w_light_up") + "[-]\n\n";
        }
        else
        {
            result += "[2fc63a]" + Utilit.Localizer.GetText("wp_skills.w_light") + "[-]\n\n";
        }
        if (curent_char.ch_w_skils.class_automatic == 2)
        {
            result += "[ffc600]" + Utilit.Localizer.GetText("wp_skills.w_automatic_up") + "[-]\n\n";
        }
        else
        {
            result += "[2fc63a]" + Utilit.Localizer.GetText("wp_skills.w_automatic") + "[-]\n\n";
        }
        if (curent_char.ch_w_skils.class_sniper == 2)
        {
            result += "[ffc600]" + Utilit.Localizer.GetText("wp_skills.w_sniper_up") + "[-]\n\n";
        }
        else
        {
            result += "[2fc63a]" + Utilit.Localizer.GetText("wp_skills.w_sniper") + "[-]\n\n";
        }
        if (curent_char.ch_w_skils.class_throwing == 2)
        {
            result += "[ffc600]" + Utilit.Localizer.GetText("wp_skills.w_throwing_up") + "[-]\n\n";
        }
        else
        {
            result += "[2fc63a]" + Utilit.Localizer.GetText("wp_skills.w_throwing") + "[-]\n\n";
        }
        if (curent_char.ch_w_skils.class_heavy == 2)
        {
            result += "[ffc600]" + Utilit.Localizer.GetText("wp_skills.w_heavy_up") + "[-]\n\n";
        }
        else
        {
            result += "[2fc63a]" + Utilit.Localizer.GetText("wp_skills.w_heavy") + "[-]\n\n";
        }
        if (curent_char.ch_w_skils.class_shotgun == 2)
        {
            result += "[ffc600]" + Utilit.Localizer.GetText("wp_skills.w_shotgun_up") + "[-]\n\n";
        }
        else
        {
            result += "[2fc63a]" + Utilit.Localizer.GetText("wp_skills.w_shotgun") + "[-]\n\n";
        }
        return result;
    }

    /// <summary>
    /// Makes the first count sprites of line_sprite_static opaque and the rest transparent. With
    /// count 3 and five sprites, 0 to 2 show and 3 and 4 hide; a count of 0 or less hides all of
    /// them.
    /// </summary>
    private static void SetLine(int count)
    {
        for (int i = 0; i < line_sprite_static.Length; i++)
        {
            if (i < count)
            {
                line_sprite_static[i].color = new Color(1, 1, 1, 1);
            }
            else
            {
                line_sprite_static[i].color = new Color(1, 1, 1, 0);
            }
        }
    }

    /// <summary>
    /// Assigned in the inspector; Start copies it into line_sprite_static.
    /// </summary>
    public UISprite[] line_sprite;
    public static UISprite[] line_sprite_static;

    /// <summary>
    /// Filled in Start with 50 ascending XP thresholds; GetMaxLvl and GetMaxXPPoint keep lookups
    /// within its last entry.
    /// </summary>
    int[] levels;

    /// <summary>
    /// Found in Start under "Charachter/Player"; ShowCharSkill asks it to redraw the selected
    /// character.
    /// </summary>
    PlayerMdlMngr pmm;

    static Comparison<mdl_Character> df;
}

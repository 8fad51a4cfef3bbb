/*
 * Lays out the main game screen: Start caches the named child panels into static Transforms, so
 * other panels can reach them through this class's static Show and Change methods. Views are
 * switched by moving panels between the origin and far-off x positions. ChangMenuStatus records
 * the wanted view in MenuStatus and clears isChang; the next Update notices the cleared flag and
 * calls ReUpdateMenu, which moves the panels and refreshes the chosen one. Update also polls
 * PlayerManager flags every frame to open the farm battle popup and promotion messages. The
 * loading screen is placed in Awake and moved away after the player list event fires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Models;
using Manager;
using Utilit;

public class InterfaseManager : Pnl_Basic 
{
    // ссылка на сайт с туториалом.
    public const string TUTORIAL_URL = "http://tutorial.example/guide/";

	//contner transform
	public static Transform t_Menu;
	/// <summary>
	/// These statics are filled in Start, except t_Loading, which is set in Awake. Static methods
	/// below that read them throw a NullReferenceException if called before this component has
	/// started.
	/// </summary>
	public static Transform t_Chat;     
	public static Transform t_Othe;
	public static Transform t_Player_List;
	public static Transform t_Information;
	public static Transform t_Barracks;
	public static Transform t_Map;
	public static Transform t_Shop;	
	public static Transform t_Add_Skill;
	public static Transform t_Bank;
	public static Transform t_Item_Count;	
	public static Transform t_Skill_Add_PopUp;
	public static Transform t_players_detals;
    public static Transform t_Server_Msg;
    public static Transform t_Minus_WSkills;
    public static Transform t_Battle_Menu;
    public static Transform t_Find_Batle_PopUp;
    public static Transform t_Upgrade;
    public static Transform t_Rating;
    public static Transform t_Menu_PopUp;
    public static Transform t_Setting;
    public static Transform t_Admin_Send;
    public static Transform t_Friends;
    public static Transform t_Friends_PopUp;
    public static Transform t_Loading;
    public static Transform t_Web;
    public static Transform t_Help;
    public static Transform t_Farm_Battle_Req;
    public static Transform t_Bonus_Code;	
    public static Transform t_Mail_Sys;

    /// <summary>
    /// Read by ShowHideBattle to choose the menu position; reset to false in Start and whenever the
    /// map view (status 0) is laid out.
    /// </summary>
    public static bool isShowBatle = false;
    /// <summary>
    /// Two-element range: set to {1, 5} in Start and replaced with {0, 0} when the map view is laid
    /// out.
    /// </summary>
    public static int[] diapazon = new int[] { 1, 5 };

	//menu status
	public static int MenuStatus = 1;

    /// <summary>
    /// False means the layout for MenuStatus has not been applied yet. Update calls ReUpdateMenu
    /// while it is false, and ReUpdateMenu sets it back to true first, so each change is applied on
    /// a single frame.
    /// </summary>
    public static bool isChang = true;
    public static bool popUpShow = false;

    /// <summary>
    /// All six buttons share ButtonClickHandler, which tells them apart by comparing the event
    /// target with these references.
    /// </summary>
    BasicControl b_set_popup, b_admin_send, b_tutorials, b_code, b_vk, b_fb;

    /// <summary>
    /// Ratio of the 1024x768 reference size to the real screen size, computed in Awake and used to
    /// rescale this root.
    /// </summary>
    public static float coff_y = 0f;
    public static float coff_x = 0f;

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled manager stops receiving
        // PlayerListLoad and does not start the hide coroutine.
        PlayerManager.PlayerListLoad += CloseLoading;
    }
    void OnDisable()
    {
        PlayerManager.PlayerListLoad -= CloseLoading;
    }
    public void CloseLoading(object sender, System.EventArgs e) 
    {
        // Runs as a coroutine so the two one-second waits do not block the event that called it.
        StartCoroutine(WaitAnsHideLoading());
    }
    IEnumerator WaitAnsHideLoading()
    {
        yield return new WaitForSeconds(1f);

        // Hides the loading screen by moving it to x -25000; the object itself stays active.
        t_Loading.localPosition = new Vector3(-25000f, 0f, 0f);

        yield return new WaitForSeconds(1f);

        // The second wait means GetAkciye is requested about two seconds after the player list
        // event.
        ServerInit.photonServer.GetAkciye();
    }
	// Use this for initialization
	void Awake () 
    {
        // Example: a screen 384 pixels high gives coff_y 2, so the y scale below is halved; a
        // 1536-pixel screen gives 0.5 and doubles it. A 2048-pixel width gives coff_x 0.5 and
        // doubles the x scale the same way.
        coff_y = 768f / Screen.height;
        coff_x = 1024f / Screen.width;

        this.transform.localScale = new Vector3(this.transform.localScale.x / coff_x, this.transform.localScale.y / coff_y, this.transform.localScale.z);

        // The loading screen is looked up here, before Start caches the other panels, and placed
        // at the origin with z -650.
        t_Loading = this.transform.FindChild("LoadingScreen").transform;
        t_Loading.localPosition = new Vector3(0, 0, -650);
	}

    void Start()
    {
        FontResizer();

        isShowBatle = false;
        diapazon = new int[]{1,5};

        // MenuStatus starts at 0 (the map) and isChang is cleared, so the first Update arranges
        // the map through ReUpdateMenu; ChangMenuStatus(0) below then matches and does nothing.
        MenuStatus= 0;
        isChang = false;
        popUpShow = false;
		// node refrence
	        
		t_Menu = this.transform.FindChild("Left_Menu").FindChild("Buttons").transform;      //panel menu      
		t_Chat = this.transform.FindChild("Chat").transform;              //panel chat
		t_Othe = this.transform.FindChild("Othe").transform;               //panel other
		t_Player_List = this.transform.FindChild("PlayerList").transform;        //panel player list
		t_Information = this.transform.FindChild("Information").transform;       //panel informaiton
		t_Barracks = this.transform.FindChild("Barracks").transform;          //panel barracks
		t_Map = this.transform.FindChild("Map").transform;                //panel map
		t_Shop = this.transform.FindChild("Shop").transform;               //panel shop
		t_Add_Skill = this.transform.FindChild("AddSkill").transform;           //panel characted skill add
		t_Bank = this.transform.FindChild("Bank").transform;               //panel bank
        t_Item_Count = this.transform.FindChild("ItemCount").transform;          //panel item count
        t_Skill_Add_PopUp = this.transform.FindChild("AddSkillPopUp").transform;      //panel skill add popup
        t_players_detals = this.transform.FindChild("PlayerOnServerDetals").transform;       // players details
        t_Server_Msg = this.transform.FindChild("PushMsg").transform;       //server push msg
        t_Minus_WSkills = this.transform.FindChild("MinusWSkill").transform;
        t_Battle_Menu = this.transform.FindChild("BattleMenu").transform;      // поиск батлов

        // The find-battle popup is a child of BattleMenu, so it moves on and off screen together
        // with that panel.
        t_Find_Batle_PopUp = this.transform.FindChild("BattleMenu").FindChild("BGPopUp").transform; // поиск батлов

        t_Upgrade = this.transform.FindChild("Upgrade").transform;      //обновление лвла

        t_Rating = this.transform.FindChild("Rating").transform;

        t_Menu_PopUp = this.transform.FindChild("OffMenu").transform;
        t_Setting = this.transform.FindChild("Settings").transform;
        t_Admin_Send = this.transform.FindChild("AdminMessagesPopap").transform;
        t_Friends = this.transform.FindChild("Friends").transform;
        t_Friends_PopUp = this.transform.FindChild("FrendPopUp").transform;
        t_Web = this.transform.FindChild("Web").transform;
        t_Help = this.transform.FindChild("HelpTopic").transform;
        t_Farm_Battle_Req = this.transform.FindChild("FarmBattlePopup").transform;
        t_Bonus_Code = this.transform.FindChild("BinusCode").transform;
        t_Mail_Sys = this.transform.FindChild("MailSystem").transform;

        b_set_popup = (BasicControl)this.transform.FindChild("B_UPDown").GetComponent("BasicControl");
        // Each button registers the same handler for "button_click"; the handler branches on which
        // control raised the event.
        b_set_popup.addEventListener("button_click", ButtonClickHandler);

        b_admin_send = (BasicControl)this.transform.FindChild("Othe").FindChild("B_Send_Admin").GetComponent("BasicControl");
        b_admin_send.addEventListener("button_click", ButtonClickHandler);

        b_tutorials = (BasicControl)this.transform.FindChild("B_Tutorial").GetComponent("BasicControl");
        b_tutorials.addEventListener("button_click", ButtonClickHandler);

        b_code = (BasicControl)this.transform.FindChild("B_Code").GetComponent("BasicControl");
        b_code.addEventListener("button_click", ButtonClickHandler);

        b_vk = (BasicControl)this.transform.FindChild("B_VK").GetComponent("BasicControl");
        b_vk.addEventListener("button_click", ButtonClickHandler);
        b_fb = (BasicControl)this.transform.FindChild("B_FB").GetComponent("BasicControl");
        b_fb.addEventListener("button_click", ButtonClickHandler);

        // The menu sits at y -38.5 when isShowBatle is true and at y 0 otherwise; ShowHideBattle
        // reads these values.
        menu_start_pos = new Vector3(0f, -38.5f, 0f);
        menu_no_batle_pos = new Vector3(0f, 0f, 0f);
        ChangMenuStatus(0);

        Screen.showCursor = true;
    }

    private void ButtonClickHandler(object target, System.EventArgs args)
    {
        // Targets are compared by reference. A click from a control not stored in these fields
        // falls through every branch and does nothing.
        if (target == b_set_popup)
        {
            t_Menu_PopUp.GetComponent<pnl_Off_Menu>().Show();
        }
        else if (target == b_admin_send)
        {
            t_Admin_Send.GetComponent<pnl_Admin_Msg>().Show();
        }
        else if (target == b_tutorials)
        {
            Application.OpenURL(TUTORIAL_URL);
        }
        else if (target == b_code)
        {
            t_Bonus_Code.GetComponent<pnl_Bonus_Code>().Show();
        }

        else if (target == b_vk)
        {
            // The last two buttons open external community pages in the system browser.
            Application.OpenURL("http://vk.com/example_game");
        }
        else if (target == b_fb)
        {
            Application.OpenURL("https://www.facebook.com/pages/Example-Game/000000000000000");
        }
    }
    Vector3 menu_start_pos, menu_no_batle_pos;
	// Update is called once per frame
	void Update () 
    {
        // True only for one frame after a ChangMenuStatus or HidePlayers call, which is what makes
        // the layout pass run once per change.
        if (!isChang)
        {
            ReUpdateMenu();
        }

        // Each Escape press asks the off-menu panel to show itself, whatever view is currently
        // active.
        if (Input.GetKeyDown(KeyCode.Escape))
            t_Menu_PopUp.GetComponent<pnl_Off_Menu>().Show();

        // отображение попап
        if (PlayerManager.farm_battle_req)
        {
            // StartCoroutine runs ShowFarmBattlePopUp up to its first yield at once, so
            // farm_battle_req is already false on the next frame. That stops a second popup
            // coroutine from being started.
            StartCoroutine(ShowFarmBattlePopUp());
        }

        // Promotion messages are gated on isNewLvl being -1. The negations make share_1 win over
        // share_2, and share_2 win over share_3, when several are set. The x != 0 test holds a
        // message back while t_Server_Msg sits at x 0. ShowAkciyaMsg clears the flag after showing
        // its message.
        if (PlayerManager.isNewLvl == -1 && PlayerManager.share_1)
        {
            if(t_Server_Msg.transform.localPosition.x != 0)
                ShowAkciyaMsg(1);
        }

        if (PlayerManager.isNewLvl == -1 && PlayerManager.share_2 && !PlayerManager.share_1)
        {
            if (t_Server_Msg.transform.localPosition.x != 0)
                ShowAkciyaMsg(2);
        }

        if (PlayerManager.isNewLvl == -1 && PlayerManager.share_3 && !PlayerManager.share_1 && !PlayerManager.share_2)
        {
            if (t_Server_Msg.transform.localPosition.x != 0)
                ShowAkciyaMsg(3);
        }

    }

    IEnumerator ShowFarmBattlePopUp()
    {
        // Cleared before the two-second wait, not after, for the reason given in Update.
        PlayerManager.farm_battle_req = false;

        yield return new WaitForSeconds(2f);

        // Starts the popup with an empty character selection, then opens it for the player's
        // current farm level.
        PlayerManager._PlayerData.selectedChars = new System.Collections.Generic.List<int>();
        Debug.Log("fdf");
        t_Farm_Battle_Req.GetComponent<pnl_Farm_Battle_Popup>().Show(PlayerManager._PlayerFarm.farm_lvl);
    }

    void FontResizer()
    {
        // GetComponentsInChildren without the includeInactive argument returns labels on active
        // objects only. The null check keeps a label from getting a second FontResizer if this
        // runs again.
        UILabel[] labels = GetComponentsInChildren<UILabel>();
        for (int i = 0; i < labels.Length; i++)
        {
            if (labels[i].gameObject.GetComponent<FontResizer>() == null)
            {
                labels[i].gameObject.AddComponent<FontResizer>();
            }
        }
    }
    public static void ShowSetting() { t_Setting.GetComponent<pnl_Settings>().Show(); }
    /// <summary>
    /// Uses the two positions assigned in Start, so calling it before Start leaves the menu at the
    /// zero vector.
    /// </summary>
    void ShowHideBattle()
    {
        if (isShowBatle)
        {
            t_Menu.localPosition = menu_start_pos;
        }
        else
        {
            t_Menu.localPosition = menu_no_batle_pos;
        }
    }

    public static void FindBatlePopUpShow() { t_Find_Batle_PopUp.GetComponent<pnl_FindBattle_PopUp>().Show(); }
	//Static metodshow methods
	public static void ShowItemCountPanel(mdl_Inventory_Item msi, int to, string locat) { t_Item_Count.GetComponent<pnl_ItemCount>().Show(msi, to, locat); }
    public static void ReloadServerListData()
    {
        // Asks the battle menu panel to request the server room status again.
        t_Battle_Menu.GetComponent<pnl_Battle_Menu>().GetServerRoomStatus();
    }
	/// <summary>
	/// Passes the skill popup component along, so the add-skill panel can open it.
	/// </summary>
	public static void AddSkillToChar(mdl_Character character) { t_Add_Skill.GetComponent<pnl_Add_Skills>().Show(character, t_Skill_Add_PopUp.GetComponent<pnl_Add_Skill_PopUp>()); }
	public static void MinusSkillToChar(mdl_Character character) 
    {
        Debug.Log("Error");
        t_Minus_WSkills.GetComponent<pnl_MinusWSkill>().Show(character);
    }

	/// <summary>
	/// When the friends window is open (show_friends true), the change is always applied, even for
	/// the current status. That re-lays the panels and moves Friends away. Otherwise only a
	/// different status is applied. Both paths reset the left menu button colour with 1 and clear
	/// show_friends.
	/// </summary>
	public static void ChangMenuStatus(int status)
	{
        if (!pnl_Players.show_friends)
        {
            if (MenuStatus != status)
            {
                pnl_LeftMenu.SetButtonCollor(1);
                MenuStatus = status;
                isChang = false;
                pnl_Players.show_friends = false;
            }
        }
        else
        {
            pnl_LeftMenu.SetButtonCollor(1);
            MenuStatus = status;
            isChang = false;
            pnl_Players.show_friends = false;
        }
	}

	public static void ChangCharIdStatus(int id)
	{
		// Stores the selected character id in pnl_Barracks before refreshing its skills and the
		// full item list.
		pnl_Barracks.curentCheck = id;
		t_Barracks.GetComponent<pnl_Barracks>().ShowCharSkill();
		t_Barracks.GetComponent<pnl_Barracks>().ShowAllItem(PlayerManager.GetCurentUser().allPlayerItems);
	}

	public static void ReUpdateCharSkilsData()
	{
		t_Barracks.GetComponent<pnl_Barracks>().ShowCharSkill();
	}

	void ReUpdateMenu()
	{
        // Set before the layout work, so Update runs this only once per change. A ChangMenuStatus
        // made during one of the refresh calls below clears it again, and the layout then repeats
        // on the next frame.
        isChang = true;

		// Each branch puts exactly one view at the origin and moves the others to x -10000.
		// MenuStatus values outside 0 to 6 move nothing, yet are still marked as applied.
		if(MenuStatus == 0)
		{		
			t_Barracks.localPosition = new Vector3(-10000, 0, 0);
			t_Map.localPosition = new Vector3(0, 0, 0);
			t_Shop.localPosition = new Vector3(-10000, 0, 0);
			t_Bank.localPosition = new Vector3(-10000, 0, 0);
            t_Battle_Menu.localPosition = new Vector3(-10000, 0, 0);
            t_Upgrade.localPosition = new Vector3(-10000, 0, 0);
            t_Rating.localPosition = new Vector3(-10000, 0, 0);
            t_Friends.localPosition = new Vector3(-10000, 0, 0);
            t_Mail_Sys.localPosition = new Vector3(-10000, 0, 0);

            // The item list is refreshed only once the player's items have been loaded.
            if (PlayerManager.GetCurentUser().allPlayerItems != null)
            {
            t_Barracks.GetComponent<pnl_Barracks>().ShowAllItem(PlayerManager.GetCurentUser().allPlayerItems);
            }

            isShowBatle = false;
            // Leaving for the map resets the battle flags: the menu position flag becomes false
            // and the range becomes {0, 0}.
            diapazon = new int[2]{0,0};
		}
        else if (MenuStatus == 1)
        {
			t_Barracks.localPosition = new Vector3(0, 0, 0);
			t_Map.localPosition = new Vector3(-10000, 0, 0);
			t_Shop.localPosition = new Vector3(-10000, 0, 0);
			t_Bank.localPosition = new Vector3(-10000, 0, 0);
            t_Battle_Menu.localPosition = new Vector3(-10000, 0, 0);
            t_Upgrade.localPosition = new Vector3(-10000, 0, 0);
            t_Friends.localPosition = new Vector3(-10000, 0, 0);
            t_Rating.localPosition = new Vector3(-10000, 0, 0);
            t_Mail_Sys.localPosition = new Vector3(-10000, 0, 0);

            t_Barracks.GetComponent<pnl_Barracks>().ShowAllChars();
            t_Barracks.GetComponent<pnl_Barracks>().ShowCharSkill();
			t_Barracks.GetComponent<pnl_Barracks>().ShowAllItem(PlayerManager.GetCurentUser().allPlayerItems);
        }
		else if (MenuStatus == 2)
		{
			t_Barracks.localPosition = new Vector3(-10000, 0, 0);
			t_Map.localPosition = new Vector3(-10000, 0, 0);
			t_Shop.localPosition = new Vector3(0, 0, 0);
			t_Bank.localPosition = new Vector3(-10000, 0, 0);
            t_Battle_Menu.localPosition = new Vector3(-10000, 0, 0);
            t_Upgrade.localPosition = new Vector3(-10000, 0, 0);
            t_Rating.localPosition = new Vector3(-10000, 0, 0);
            t_Friends.localPosition = new Vector3(-10000, 0, 0);
            t_Mail_Sys.localPosition = new Vector3(-10000, 0, 0);

            // The shop is flagged for a reset here rather than refreshed directly.
            pnl_Shop.isReset = true;
		}   
		else if (MenuStatus == 3)
		{
			t_Barracks.localPosition = new Vector3(-10000, 0, 0);
			t_Map.localPosition = new Vector3(-10000, 0, 0);
			t_Shop.localPosition = new Vector3(-10000, 0, 0);
			t_Bank.localPosition = new Vector3(0, 0, 0);
            t_Battle_Menu.localPosition = new Vector3(-10000, 0, 0);
            t_Upgrade.localPosition = new Vector3(-10000, 0, 0);
            t_Rating.localPosition = new Vector3(-10000, 0, 0);
            t_Friends.localPosition = new Vector3(-10000, 0, 0);
            t_Mail_Sys.localPosition = new Vector3(-10000, 0, 0);

		}
        else if (MenuStatus == 4)
        {
            t_Barracks.localPosition = new Vector3(-10000, 0, 0);
            t_Map.localPosition = new Vector3(-10000, 0, 0);
            t_Shop.localPosition = new Vector3(-10000, 0, 0);
            t_Bank.localPosition = new Vector3(-10000, 0, 0);
            t_Battle_Menu.localPosition = new Vector3(0, 0, 0);
            // Opening the battle menu flags its characters for reload and rechecks the training
            // date.
            pnl_Battle_Menu.char_reload = true;
            t_Upgrade.localPosition = new Vector3(-10000, 0, 0);
            t_Rating.localPosition = new Vector3(-10000, 0, 0);
            t_Friends.localPosition = new Vector3(-10000, 0, 0);
            t_Mail_Sys.localPosition = new Vector3(-10000, 0, 0);
            pnl_button_trnning.CheckTrenningDate();
        }
        else if (MenuStatus == 5)
        {
            t_Barracks.localPosition = new Vector3(-10000, 0, 0);
            t_Map.localPosition = new Vector3(-10000, 0, 0);
            t_Shop.localPosition = new Vector3(-10000, 0, 0);
            t_Bank.localPosition = new Vector3(-10000, 0, 0);
            t_Battle_Menu.localPosition = new Vector3(-10000, 0, 0);
            t_Rating.localPosition = new Vector3(-10000, 0, 0);       
            t_Upgrade.localPosition = new Vector3(0, 0, 0);
            t_Friends.localPosition = new Vector3(-10000, 0, 0);
            t_Mail_Sys.localPosition = new Vector3(-10000, 0, 0);
            t_Upgrade.GetComponent<pnl_Upgrade>().UpdatePanel();
        }

        else if (MenuStatus == 6)
        {
            t_Barracks.localPosition = new Vector3(-10000, 0, 0);
            t_Map.localPosition = new Vector3(-10000, 0, 0);
            t_Shop.localPosition = new Vector3(-10000, 0, 0);
            t_Bank.localPosition = new Vector3(-10000, 0, 0);
            t_Battle_Menu.localPosition = new Vector3(-10000, 0, 0);
            t_Upgrade.localPosition = new Vector3(-10000, 0, 0);
            t_Rating.localPosition = new Vector3(0, 0, 0);
            t_Friends.localPosition = new Vector3(-10000, 0, 0);
            t_Mail_Sys.localPosition = new Vector3(-10000, 0, 0);
            t_Rating.GetComponent<pnl_Rating>().Show();
        }
	}

	public static void SowPlayersDetals(string name)
	{
		// Unknown names do nothing. A known player is wrapped in a one-entry dictionary, because
		// the details panel's Show takes a dictionary.
		if(PlayerManager._OnlinePlayers.ContainsKey(name))
		{
				mdl_Player_On_server player = PlayerManager._OnlinePlayers[name];
				pnl_Chars_Detals pn = t_players_detals.GetComponent<pnl_Chars_Detals>();
				Dictionary<string, mdl_Player_On_server> b = new Dictionary<string, mdl_Player_On_server>();
   				b.Add(name, player);
   				pn.Show(b);
		}
	}

    public static void ShowServerMsg(string msg)
    {
        t_Server_Msg.GetComponent<pnl_PushMsg>().Init(msg);
    }

    public static void ShowServerMsg2(string msg)
    {
        t_Server_Msg.GetComponent<pnl_PushMsg>().Init2(msg);
    }

	public static void ReUpdatePlayerOnServerData()
	{
		t_Player_List.GetComponent<pnl_Players>().ReupdateList();
	}

    public static void StartBattle(string mapName)
    {
       // The loading screen is brought back to the origin at z -700 before the battle scene is
       // requested, so it covers the screen while the scene loads.
       t_Loading.localPosition = new Vector3(0f, 0f, -700f);
        Application.LoadLevel(mapName);
    }

    public static void ShowPlayers()
    {
        Debug.Log("show");

        // Hides the same views as ReUpdateMenu, but leaves MenuStatus and isChang untouched.
        // pnl_Friends.Show then rebuilds the list and moves the Friends panel to the origin.
        // HidePlayers undoes this.
        t_Barracks.localPosition = new Vector3(-10000, 0, 0);
        t_Map.localPosition = new Vector3(-10000, 0, 0);
        t_Shop.localPosition = new Vector3(-10000, 0, 0);
        t_Bank.localPosition = new Vector3(-10000, 0, 0);
        t_Battle_Menu.localPosition = new Vector3(-10000, 0, 0);
        t_Upgrade.localPosition = new Vector3(-10000, 0, 0);
        t_Rating.localPosition = new Vector3(-10000, 0, 0);
        t_Mail_Sys.localPosition = new Vector3(-10000f, 0f, 0f);

        t_Friends.GetComponent<pnl_Friends>().Show();
    }

    public static void ShowMails()
    {

        // Same pattern as ShowPlayers, but for mail: the views are hidden here and t_Mail_Sys is
        // left to pnl_Mail_Menu.Show.
        t_Barracks.localPosition = new Vector3(-10000, 0, 0);
        t_Map.localPosition = new Vector3(-10000, 0, 0);
        t_Shop.localPosition = new Vector3(-10000, 0, 0);
        t_Bank.localPosition = new Vector3(-10000, 0, 0);
        t_Battle_Menu.localPosition = new Vector3(-10000, 0, 0);
        t_Upgrade.localPosition = new Vector3(-10000, 0, 0);
        t_Rating.localPosition = new Vector3(-10000, 0, 0);
        t_Friends.localPosition = new Vector3(-10000, 0, 0);

        t_Mail_Sys.GetComponent<pnl_Mail_Menu>().Show();

    }

    public static void HidePlayers()
    {
        // Only clears isChang. The next Update then re-applies the current MenuStatus layout, and
        // for statuses 0 to 6 that moves the Friends and Mail panels back to x -10000.
        isChang = false;
    }

    public static void ShowFriendsPopUp(string p_name)
    {
        t_Friends_PopUp.GetComponent<pnl_Friend_Pop_UP>().Show(p_name);
    }

    public static void ShowWeb() { t_Web.GetComponent<pnl_Web_Pay>().Show(); }


    public static void ShowAkciyaMsg(int id)
    {
        // Ids other than 1, 2 and 3 show nothing and clear no flag.
        if(id == 1)
        {
            ShowServerMsg2("akciya.a_a_1");
            PlayerManager.share_1 = false;
        }
        else if(id == 2)
        {
            ShowServerMsg2("akciya.a_a_2");
            PlayerManager.share_2 = false;
        }
        else if(id == 3)
        {
            ShowServerMsg2("akciya.a_a_3");
            PlayerManager.share_3 = false;
        }
    }


    public static void ShowFarmInfoPopUp(int type, int rm, int bm)
    {
        // A type other than 1 or 2 keeps this empty string, so an empty message is pushed.
        // Example: type 1 with rm 3 and bm 7 replaces "%RM%" with "3" and "%BM%" with "7" in the
        // localized text.
        string result = string.Empty;

        if (type == 1)
        {
            result = Localizer.GetText("farm.farm_atack_1");      
        }      
        else if (type == 2)
        {        
            result = Localizer.GetText("farm.farm_atack_2");
        }

        result = result.Replace("%RM%", rm.ToString());
        result = result.Replace("%BM%", bm.ToString());
        ShowServerMsg(result);
    }
}

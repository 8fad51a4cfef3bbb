/*
 * Drives the in-battle HUD: Awake finds the child panels, buttons, labels and item grids and sends
 * every button click to one handler, and Update copies manager state into button icons, timer text
 * and empty-slot placeholders each frame. Inventory, drop and character panels are shown by moving
 * them to the local origin and hidden by moving them to x = -5000. A shared mode value (0 = plain
 * inventory, 1 = drop, 2 = character equipment) decides what closing or toggling a panel sends
 * through BattleManager. Items are drawn by parsing each item's "characterId,slot" location string
 * and creating a prefab row in the matching grid. Static methods let other code refresh player
 * names, the turn clock, the special-move button and server messages, so Awake must have run to
 * set the static references first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Models;
using Manager;
using System.Timers;

public class MainInterfase : Pnl_Basic {

    #region Properties

    /// <summary>
    /// Holds -1 when no drop target is chosen. ShowAllItemForDrop sets it, and SetDrop reads it to
    /// choose the BattleManager overload that carries an id, then puts it back to -1.
    /// </summary>
    public static int DropId = -1;

    /// <summary>
    /// Stored in PlayerPrefs under "BH". ShowHideHelp flips it between 1 (help shown) and -1
    /// (hidden), and Awake seeds 1 when the key is missing. GetInt returns 0 for a missing key, and
    /// no check here treats 0 as shown.
    /// </summary>
    public static int ShowBattleHelp
    {
        get { return PlayerPrefs.GetInt("BH"); }
        set { PlayerPrefs.SetInt("BH", value); }
    }

    #endregion

    #region Refernce

    #region Trans

    /// <summary>
    /// These panels are visible when their localPosition is the origin and hidden at x = -5000. The
    /// character-panel button tests x != 0 to decide whether its panel is hidden.
    /// </summary>
    Transform t_inventory;
    static Transform t_Item_Count;
    public static Transform t_Awards;
    public static Transform t_Drop;
    public static Transform t_Char;
    public static Transform t_Setting;
    public static Transform t_ServerMsg;
    public static Transform t_Menu_Btl;
    public static Transform t_Loading;

    #endregion Trans

    #region btn

    /// <summary>
    /// Awake registers each control with ButtonClickHandler, which tells them apart only by
    /// comparing the sender reference with these fields.
    /// </summary>
    BasicControl b_end_move;
    static BasicControl b_special;
    BasicControl b_show_radius;
    BasicControl b_chang_weapon;
    BasicControl b_chang_view;
    BasicControl b_end_batle;
    BasicControl b_open_inventory;
    BasicControl b_out;
    BasicControl b_drop_open;
    BasicControl b_char_open;
    BasicControl b_inv_send;
    BasicControl b_info;
    BasicControl b_setting;
    BasicControl b_inventary_close;
    BasicControl b_mark;
    BasicControl b_help;
    BasicControl b_close;

    #endregion btn

    #region timer

    #region UILabel

    /// <summary>
    /// Update rewrites this label every frame with roomTime formatted as minutes:seconds.
    /// </summary>
    UILabel l_moves_time;

    int min = 0;
    int sec = 0;

    #endregion

    #region float

    //общее время
    public static float roomTime = 600f;//600
    //время хода
    public static float turnTime = 150f;

    private float startTime;

    #endregion

    #endregion

    #region bool

    //инвентарь открыт
    public static bool inventoryIsOpen = false;
    //информация о игроках отображена
    public static bool isInfoShow = false;

    #endregion

    #region float

    private float coff;

    #endregion

    #region gridIns

    /// <summary>
    /// The first grid lists the current character's items whose slot is "inventory". The second
    /// lists the entries of outItem, the contents of the drop being looked at.
    /// </summary>
    static UIGrid g_cur_item_grid;
    static UIGrid g_out_item_grid;

    /// <summary>
    /// Every item row in every grid is created from the go_item prefab loaded from Resources in
    /// Awake.
    /// </summary>
    GameObject go_item;
    GameObject go_dropitem;

    /// <summary>
    /// Each list records the objects created in one group of grids, so the next rebuild of that
    /// group can destroy the old rows before adding new ones.
    /// </summary>
    List<GameObject> itemGo;
    List<GameObject> invGo;
    List<GameObject> outGo;

    /// <summary>
    /// ShowAllItemForDrop stores the caller's list here, and ShowAllItem draws it into the drop
    /// grid. SetDrop, CloseInventory and EndTurn replace it with a new empty list.
    /// </summary>
    public static List<mdl_Inventory_Item> outItem;

    /// <summary>
    /// SetDrop checks whether this list is empty, together with DropId, to pick which SendDropItems
    /// overload to call. It is emptied in the same places as outItem.
    /// </summary>
    public static List<mdl_Inventory_Item> inItem;

    public static List<mdl_Inventory_Item> openDrop;
    public static List<mdl_Inventory_Item> invBeckap;

    #endregion

    #region charItemGrid

    /// <summary>
    /// Equipment slot grids on the character panel. Update hides the matching placeholder sprite
    /// whenever one of these grids has at least one child.
    /// </summary>
    static UIGrid g_left_hend;
    static UIGrid g_right_hend;
    static UIGrid g_head;
    static UIGrid g_body;
    static UIGrid g_legs;

    #endregion

    /// <summary>
    /// pName sets the order of lines in both the name label and the time label. Start creates it
    /// empty, and other code fills it.
    /// </summary>
    public static List<string> pName;
    public static List<string> pTime;

    public static UILabel l_p_Name;
    public static UILabel l_p_Time;

    public static UILabel l_loading_text;

    public static UILabel l_turn_now;

    /// <summary>
    /// Static request flag. The next Update clears it and starts one Reposition coroutine.
    /// </summary>
    public static bool isReUpdateGrid = false;

    /// <summary>
    /// StartTimer creates a new Timer on every call, with a 1000 ms interval and AutoReset on.
    /// </summary>
    public static System.Timers.Timer tmr;
    private static bool isEvent = false;

    #endregion References

    public static bool isViewSpButton = false;

    #region MonoBehaviour

    /// <summary>
    /// Reference resolution divided by the actual screen size. For example, on a 2048x1536 screen
    /// both values are 0.5, so the division at the end of Awake doubles the panel's scale.
    /// </summary>
    public float coff_y;
    public float coff_x;

    /// <summary>
    /// Subscribes to the end-turn and inventory-reload events only while the component is enabled.
    /// </summary>
    void OnEnable()
    {
        BattleManager.EndTurnEvent += new EventHandler(EndTurn);
        PlayerManager.PlayerInventoryReloadEvent += new EventHandler(ReloadInventoryEvent);
    }

    void OnDisable()
    {
        // Removing a newly created delegate works because delegates with the same target and
        // method compare equal.
        BattleManager.EndTurnEvent -= new EventHandler(EndTurn);
        PlayerManager.PlayerInventoryReloadEvent -= new EventHandler(ReloadInventoryEvent);
    }

    void Awake()
    {
        // Seeds the help flag on first run, so a fresh install starts with the help overlay at 1.
        if (!PlayerPrefs.HasKey("BH"))
        {
            PlayerPrefs.SetInt("BH", 1);
        }
        // Must run before the final scale change in Awake, which divides by these values.
        coff_y = 768F / Screen.height;
        coff_x = 1024F / Screen.width;
        // Each popup panel starts hidden at x = -5000 until a button or method moves it to the
        // origin.
        t_inventory = transform.FindChild("Inventar").transform;
        t_inventory.localPosition = new Vector3(-5000f, 0f, 0f);
        t_Drop = transform.FindChild("Drop").transform;
        t_Drop.localPosition = new Vector3(-5000f, 0f, 0f);
        t_Char = transform.FindChild("Charachter").transform;
        // Cached in a static field so the static ReUpdate can refresh the character panel without
        // an instance.
        btl_char = transform.FindChild("Charachter").GetComponent<pnl_Battle_Charachter>();
        t_Char.localPosition = new Vector3(-5000f, 0f, 0f);
        t_Awards = transform.FindChild("Awards").transform;
        t_Item_Count = transform.FindChild("ItemCount").transform;
        t_Setting = transform.FindChild("Settings").transform;
        t_ServerMsg = transform.FindChild("PushMsg").transform;
        t_Menu_Btl = transform.FindChild("OffMenu").transform;
        t_Loading = transform.FindChild("LoadingScreen").transform;

        // Several field names differ from their child names: the radius button is the child
        // "b_inventory", b_end_batle is "b_settings" and b_setting is "b_close". The click handler
        // works by field, not by child name.
        b_end_move = (BasicControl)transform.FindChild("b_end_move").GetComponent("BasicControl");
        b_end_move.addEventListener("button_click", ButtonClickHandler);

        b_show_radius = (BasicControl)transform.FindChild("b_inventory").GetComponent("BasicControl");
        b_show_radius.addEventListener("button_click", ButtonClickHandler);

        b_chang_weapon = (BasicControl)transform.FindChild("b_cheng_weapon").GetComponent("BasicControl");
        b_chang_weapon.addEventListener("button_click", ButtonClickHandler);

        b_mark = (BasicControl)transform.FindChild("b_mark").GetComponent("BasicControl");
        b_mark.addEventListener("button_click", ButtonClickHandler);

        b_chang_view = (BasicControl)transform.FindChild("b_view").GetComponent("BasicControl");
        b_chang_view.addEventListener("button_click", ButtonClickHandler);

        b_end_batle = (BasicControl)transform.FindChild("b_settings").GetComponent("BasicControl");
        b_end_batle.addEventListener("button_click", ButtonClickHandler);

        b_open_inventory = (BasicControl)transform.FindChild("b_give").GetComponent("BasicControl");
        b_open_inventory.addEventListener("button_click", ButtonClickHandler);

        b_out = (BasicControl)transform.FindChild("Drop").FindChild("b_out").GetComponent("BasicControl");
        b_out.addEventListener("button_click", ButtonClickHandler);

        b_drop_open = (BasicControl)transform.FindChild("Inventar").FindChild("b_outOpen").GetComponent("BasicControl");
        b_drop_open.addEventListener("button_click", ButtonClickHandler);

        b_char_open = (BasicControl)transform.FindChild("Inventar").FindChild("b_outPl").GetComponent("BasicControl");
        b_char_open.addEventListener("button_click", ButtonClickHandler);

        b_inv_send = (BasicControl)transform.FindChild("Charachter").FindChild("b_outAdd").GetComponent("BasicControl");
        b_inv_send.addEventListener("button_click", ButtonClickHandler);

        b_info = (BasicControl)transform.FindChild("b_Info").GetComponent("BasicControl");
        b_info.addEventListener("button_click", ButtonClickHandler);

        b_special = (BasicControl)transform.FindChild("b_special_move").GetComponent("BasicControl");
        b_special.addEventListener("button_click", ButtonClickHandler);

        b_setting = (BasicControl)transform.FindChild("b_close").GetComponent("BasicControl");
        b_setting.addEventListener("button_click", ButtonClickHandler);

        b_inventary_close = (BasicControl)transform.FindChild("Inventar").FindChild("b_Close").GetComponent("BasicControl");
        b_inventary_close.addEventListener("button_click", ButtonClickHandler);

        b_help = (BasicControl)transform.FindChild("b_help").GetComponent("BasicControl");
        b_help.addEventListener("button_click", ButtonClickHandler);

        // The labels and grids below are looked up once here. The Update and static methods use
        // them without null checks, so each child path must exist in the prefab.
        l_moves_time = (UILabel)transform.FindChild("l_timer").FindChild("Label").GetComponent("UILabel");

        l_turn_now = (UILabel)transform.FindChild("TurnNow").GetComponent("UILabel");
        l_p_Name = (UILabel)transform.FindChild("curentPlayerName").GetComponent("UILabel");
        l_p_Time = (UILabel)transform.FindChild("curentPlayerTime").GetComponent("UILabel");

        l_loading_text = (UILabel)transform.FindChild("LoadingScreen").FindChild("FindText").GetComponent("UILabel");
        // The loading-screen text is set from the localizer before any map loading message
        // replaces it.
        l_loading_text.text = Utilit.Localizer.GetText("global.load_map_1");

        g_cur_item_grid = (UIGrid)transform.FindChild("Inventar").FindChild("InventarPnl").FindChild("inventarGrid").GetComponent("UIGrid");
        g_out_item_grid = (UIGrid)transform.FindChild("Drop").FindChild("outGrid").GetComponent("UIGrid");
        g_left_hend = (UIGrid)transform.FindChild("Charachter").FindChild("l_hend_grid").GetComponent("UIGrid");
        g_right_hend = (UIGrid)transform.FindChild("Charachter").FindChild("r_hend_grid").GetComponent("UIGrid");

        s_item_head = (UISprite)transform.FindChild("Charachter").FindChild("BHead").GetComponent("UISprite");
        s_item_body = (UISprite)transform.FindChild("Charachter").FindChild("BBody").GetComponent("UISprite");
        s_item_legs = (UISprite)transform.FindChild("Charachter").FindChild("BLeg").GetComponent("UISprite");
        s_item_hend = (UISprite)transform.FindChild("Charachter").FindChild("rHend").GetComponent("UISprite");
        s_item_knif = (UISprite)transform.FindChild("Charachter").FindChild("lHend").GetComponent("UISprite");

        g_head = (UIGrid)transform.FindChild("Charachter").FindChild("b_head").GetComponent("UIGrid");
        g_body = (UIGrid)transform.FindChild("Charachter").FindChild("b_body").GetComponent("UIGrid");
        g_legs = (UIGrid)transform.FindChild("Charachter").FindChild("b_legs").GetComponent("UIGrid");

        // Both prefabs are loaded by path from a Resources folder. Only go_item is instantiated in
        // this class.
        go_item = (GameObject)Resources.Load("Pref/Panels/ItemOnBattle", typeof(GameObject));
        go_dropitem = (GameObject)Resources.Load("Pref/Panels/DropOnBattle", typeof(GameObject));

        // Scales the whole HUD by the inverse of coff_x and coff_y, so a layout built for 1024x768
        // keeps its proportions on the actual screen.
        transform.localScale = new Vector3(transform.localScale.x / coff_x, transform.localScale.y / coff_y, transform.localScale.z);
    }

    void Start()
    {
        // Runs on the child labels present at Start. GetComponentsInChildren without arguments
        // skips inactive objects.
        FontResizer();
        SettingManager.show_settings = false;
        isInfoShow = false;
        // Static state survives between battles, so Start resets the menu-lock flag, the info
        // toggle and the name lists each time the HUD loads.
        exit_battle = false;
        pName = new List<string>();
        pTime = new List<string>();
        // BattleManager is initialised before this HUD registers itself with ControlManager.
        BattleManager.Init();
        ControlManager.Interfase(this);
        startTime = 0;
        itemGo = new List<GameObject>();
        invGo = new List<GameObject>();
        outGo = new List<GameObject>();
        // The item lists are created here, so ShowAllItem, SetDrop and the rest can only run after
        // Start.
        openDrop = new List<mdl_Inventory_Item>();
        invBeckap = new List<mdl_Inventory_Item>();
        outItem = new List<mdl_Inventory_Item>();
        inItem = new List<mdl_Inventory_Item>();

        // The initial label matches cameraTouchMove in move mode. b_chang_view flips both the
        // label and the mode together.
        b_chang_view.transform.FindChild("Label").GetComponent<UILabel>().text = Utilit.Localizer.GetText("global.cam_move");
        Screen.showCursor = true;
    }

    /// <summary>
    /// Adds a FontResizer to each child UILabel that does not already have one, so no label gets a
    /// second resizer.
    /// </summary>
    private void FontResizer()
    {
        UILabel[] m_labels;
        m_labels = GetComponentsInChildren<UILabel>();
        foreach (UILabel l in m_labels)
        {
            if (l.gameObject.GetComponent<FontResizer>() == null)
            {
                l.gameObject.AddComponent<FontResizer>();
            }
        }
    }
    /// <summary>
    /// Запуск таймера
    /// </summary>
    /// <param name="charMove">имя игрока который ходит</param>
    public static void StartTimer(string charMove)
    {
        roomTime = roomTime;

        // chrNow is the name of the player whose turn it is. ReUpdatePName uses it to pick the
        // "current" colour, and ReUpdatePTime uses it to choose the line that shows the clock.
        chrNow = charMove;

        tmr = new System.Timers.Timer();
        if (!isEvent)
        {
            isEvent = true;
        }
        tmr.AutoReset = true;
        tmr.Interval = 1000;
        // The clock is reset to 150, and ReUpdatePTime decrements before drawing, so the first
        // display is 149 seconds, shown as 02:29.
        turnTime = 150f;
        ReUpdatePTime(null, null);
        // Names are refreshed after chrNow is updated, so the new current player is coloured as
        // current.
        ReUpdatePName();
    }
    //выбор кол-ва предметов для передачи игроку
    public static void ShowItemCountPanel(mdl_Inventory_Item msi, int to, string locat)
    {
        // Forwards to the item-count panel, which asks how many of item msi to pass to target
        // "to", from the location "locat".
        t_Item_Count.GetComponent<pnl_Item_Count_In_Btl>().Show(msi, to, locat);
    }

    //хандлер событий кнопок
    private void ButtonClickHandler(System.Object target, System.EventArgs args)
    {
        // The end-turn request goes to the server only when the local side may move (canWalk) and
        // every unit has finished walking (allEndWalk).
        if (target == b_end_move)
        {
            if (ControlManager.mapManager.canWalk && ControlManager.mapManager.allEndWalk)
            {
                ServerInit.photonServer.EndTurn();
            }
        }
        else if (target == b_show_radius)
        {
            // The radius and mark buttons only toggle ControlManager state. Update then recolours
            // their icons from that state.
            ControlManager.Radius();
        }
        else if (target == b_mark)
        {
            ControlManager.Mark();
        }
        else if (target == b_chang_weapon)
        {
            // The weapon switch uses the same canWalk and allEndWalk gate as ending a turn.
            if (ControlManager.mapManager.canWalk && ControlManager.mapManager.allEndWalk)
                PlayerManager.ChangWeapon(ControlManager.player.GetComponent<playerMove>());
        }
        else if (target == b_chang_view)
        {
            // Toggles the camera between move and look-around modes and sets the label to match
            // the new mode. Update sets the background sprite from the same flag.
            if (cameraTouchMove.isMove)
            {
                cameraTouchMove.isMove = false;
                b_chang_view.transform.FindChild("Label").GetComponent<UILabel>().text = Utilit.Localizer.GetText("global.cam_around");
            }
            else
            {
                cameraTouchMove.isMove = true;
                b_chang_view.transform.FindChild("Label").GetComponent<UILabel>().text = Utilit.Localizer.GetText("global.cam_move");
            }
        }
        else if (target == b_end_batle)
        {
            // Once exit_battle is set, this button no longer opens the battle menu.
            if (!exit_battle)
            {
                t_Menu_Btl.GetComponent<pnl_Menu_Btl>().Show();
            }
        }
        else if (target == b_open_inventory)
        {
            // When the inventory is open, only character mode (2) sends anything, through
            // UpdateInventoryBody. In every case the mode returns to 0.
            if (inventoryIsOpen)
            {
                if (dropchar_open == 1)
                {
                }
                else if (dropchar_open == 2)
                {
                    UpdateInventoryBody();
                }
                dropchar_open = 0;
            }
            else
            {
                dropchar_open = 0;
                // Stores the current item list reference before opening, so the I-key close path
                // can assign it back.
                invBeckap = PlayerManager._PlayerData.allPlayerItems;
                ShowAllItem(ControlManager.player.GetComponent<playerMove>().chr.ch_ID);
            }
        }
        else if (target == b_out || target == b_drop_open)
        {
            // Clicks on the drop panel's out button and the inventory's drop-open button return
            // with no action.
            return;
        }
        else if (target == b_help)
        {
            ShowHideHelp();
        }
        else if (target == b_char_open)
        {
            // A localPosition.x other than 0 means the character panel is hidden. Opening it sets
            // mode 2, builds the equipment grids, refreshes the character view and hides the drop
            // panel, so the two never overlap.
            if (t_Char.transform.localPosition.x != 0 && ControlManager.mapManager.canWalk && ControlManager.mapManager.allEndWalk)
            {
                dropchar_open = 2;
                t_Char.transform.localPosition = new Vector3(0f, 0f, 0f);
                GenerateCharInv(ControlManager.player.GetComponent<playerMove>().chr.ch_ID);

                btl_char.ReUpdateUpdate(ControlManager.player.GetComponent<playerMove>().chr);
                t_Drop.transform.localPosition = new Vector3(-5000f, 0f, 0f);
            }
            else if (t_Char.transform.localPosition.x == 0 && ControlManager.mapManager.canWalk && ControlManager.mapManager.allEndWalk)
            {
                // Closing the character panel goes back to mode 0 without sending equipment
                // changes. The b_inv_send button is the path that sends them.
                dropchar_open = 0;
                btl_char.ReUpdateUpdate(ControlManager.player.GetComponent<playerMove>().chr);
                t_Char.transform.localPosition = new Vector3(-5000f, 0f, 0f);
                t_Drop.transform.localPosition = new Vector3(-5000f, 0f, 0f);
            }
        }
        else if (target == b_inv_send)
        {
            UpdateInventoryBody();
        }        
        else if (target == b_info)
        {
            if (ControlManager.mapManager.canWalk && ControlManager.mapManager.allEndWalk)
            {

                // Shows or hides player info. While it is shown, Update also calls GetInfo every
                // frame to keep it current.
                if (isInfoShow)
                {
                    isInfoShow = false;
                    IndicatorController.HideInfo();
                }
                else
                {
                    isInfoShow = true;
                    IndicatorController.GetInfo();
                }
            }
        }
        else if (target == b_special)
        {
            // Flips special-move mode. ShowSpecialButton clears it when the current weapon has no
            // special action.
            if (ControlManager.isSpecial)
            {
                ControlManager.isSpecial = false;
            }
            else
            {
                ControlManager.isSpecial = true;
            }
        }
        else if (target == b_setting)
        {
            ShowSettingMenu();
        }
        else if (target == b_inventary_close)
        {
            // What closing does depends on the mode: drop mode (1) sends the drop through SetDrop,
            // character mode (2) sends equipment through UpdateInventoryBody, and mode 0 only
            // hides the panels.
            if (dropchar_open == 1)
            {
                SetDrop();
            }
            
            // крайний случай, когда закрываем окно выбора броней
            else if (dropchar_open == 2)
            {
                UpdateInventoryBody();
            }
            else 
            {
                CloseInventory();
            }
            dropchar_open = 0;
        }
    }

    /// <summary>
    /// Показ настроек (в битве)
    /// </summary>
    public static void ShowSettingMenu()
    {
        // Static, so code without a reference to this HUD can open the in-battle settings panel.
        t_Setting.GetComponent<pnl_Settings>().Show();
    }

    /// <summary>
    /// Сеттер дроп в бой
    /// </summary>
    private void SetDrop()
    {
        // Outside the canWalk and allEndWalk window nothing is sent and the panels stay open,
        // although the caller has already set the mode back to 0.
        if (ControlManager.mapManager.canWalk && ControlManager.mapManager.allEndWalk)
        {
            // With nothing in inItem and no drop id, the overload without a drop id is used.
            // Otherwise DropId is passed too, and it may still be -1 when inItem has entries.
            if (inItem.Count <= 0 && DropId == -1)
            {
                BattleManager.SendDropItems(
                outItem,
                PlayerManager._PlayerData.allPlayerItems,
                ControlManager.player.GetComponent<playerMove>().chr.ch_ID);
            }
            else
            {
                BattleManager.SendDropItems(
                outItem,
                PlayerManager._PlayerData.allPlayerItems,
                ControlManager.player.GetComponent<playerMove>().chr.ch_ID, DropId);
            }
            // Clears the drop state so the next inventory opening starts with no drop selected.
            DropId = -1;
            outItem = new List<mdl_Inventory_Item>();
            inItem = new List<mdl_Inventory_Item>();
            CloseInventory();
        }
    }

    /// <summary>
    /// Обновление одежды гг
    /// </summary>
    private void UpdateInventoryBody()
    {
        // Sends the whole item list for the current character, then hides every panel. Like
        // SetDrop, it does nothing outside the movement window.
        if (ControlManager.mapManager.canWalk && ControlManager.mapManager.allEndWalk)
        {
            BattleManager.SendDropItems(
                    PlayerManager._PlayerData.allPlayerItems,
                    ControlManager.player.GetComponent<playerMove>().chr.ch_ID
                    );
            CloseInventory();
        }
    }

    /// <summary>
    /// Обновление кнопки характера
    /// </summary>
    private void InventarButtonShower()
    {
        // Called every frame from Update. The character-panel button is shown only in mode 0, so
        // it is hidden while a drop or the character panel is open.
        if (dropchar_open == 0)
            b_char_open.GetComponent<Show_Hide_Button>().Show();
        else
            b_char_open.GetComponent<Show_Hide_Button>().Hide();
    }


    void Update()
    {
        InventarButtonShower();

        // While the help overlay is on (1), any touch or left-click flips it to -1. Later frames
        // see -1 and stop toggling.
        if (Input.touchCount > 0 && ShowBattleHelp == 1)
        {
            ShowHideHelp();
        }

        if (Input.GetMouseButtonDown(0) && ShowBattleHelp == 1)
        {
            ShowHideHelp();
        }

        // Refreshes the info indicators every frame while they are shown.
        if(isInfoShow)
        {
            IndicatorController.GetInfo();
        }

        // The flag is cleared before the coroutine starts, so one request gives one reposition.
        if (isReUpdateGrid)
        {
            isReUpdateGrid = false;
            StartCoroutine(Reposition());
        }
        // Only minutes and seconds are shown. For example, roomTime 600 gives 10:00, and 3725
        // gives 02:05 because the hour field is passed but never formatted.
        TimeSpan time = TimeSpan.FromSeconds(roomTime);

        string t = string.Format("{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds, time.Milliseconds);

        l_moves_time.text = t;

        // The clamp comes after the label is written, so a negative value is clamped only from the
        // next frame on.
        if (roomTime < 0)
        {
            roomTime = 0;
        }

        // The end-turn icon turns green whenever the local side may move.
        if (ControlManager.mapManager.canWalk)
        {
            b_end_move.transform.FindChild("Ico").GetComponent<UISprite>().color = Color.green;
        }
        else
        {
            b_end_move.transform.FindChild("Ico").GetComponent<UISprite>().color = Color.white;
        }

        if (ControlManager.isRadius)
        {
            b_show_radius.transform.FindChild("Ico2").GetComponent<UISprite>().color = Color.green;
            b_show_radius.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "icon_radius_on";
        }
        else
        {
            b_show_radius.transform.FindChild("Ico2").GetComponent<UISprite>().color = Color.white;
            b_show_radius.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "icon_radius_off";
        }
        if (ControlManager.isMark)
        {
            b_mark.transform.FindChild("Ico").GetComponent<UISprite>().color = Color.green;
        }
        else
        {
            b_mark.transform.FindChild("Ico").GetComponent<UISprite>().color = Color.white;
        }

        if (cameraTouchMove.isMove)
        {
            b_chang_view.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "farm_batle_check_1";
        }
        else
        {
            b_chang_view.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "farm_batle_check_3";
        }

        if (isInfoShow)
        {
            b_info.transform.FindChild("Ico").GetComponent<UISprite>().color = Color.green;
        }
        else
        {
            b_info.transform.FindChild("Ico").GetComponent<UISprite>().color = Color.white;
        }

        // Both colours are white. colorHide has alpha 0, so a placeholder stays in place but is
        // not visible.
        Color color = new Color(1f,1f,1f,1f);
        Color colorHide = new Color(1f, 1f, 1f, 0f);

        // Each equipment placeholder sprite is hidden while its grid holds an item row and shown
        // while the grid is empty.
        if (g_left_hend.transform.childCount > 0)
        {
            s_item_knif.color =  colorHide;
        }
        else
        {
            s_item_knif.color = color;
        }
        if (g_right_hend.transform.childCount > 0)
        {
            s_item_hend.color =  colorHide;
        }
        else
        {
            s_item_hend.color = color;
        }
        if (g_head.transform.childCount > 0)
        {
            s_item_head.color =  colorHide;
        }
        else
        {
            s_item_head.color = color;
        }
        if (g_body.transform.childCount > 0)
        {
            s_item_body.color =  colorHide;
        }
        else
        {
            s_item_body.color = color;
        }
        if (g_legs.transform.childCount > 0)
        {
            s_item_legs.color =  colorHide;
        }
        else
        {
            s_item_legs.color = color;
        }
    }

    #endregion MonoBehaviour

    #region Public

    /// <summary>
    /// Отображение всех предметов из инвентаря
    /// </summary>
    public void ShowAllItem(int curentCheck)
    {
        // Marks the inventory open and moves it on screen before rebuilding, so the panel shows
        // even if the item list is empty.
        inventoryIsOpen = true;
        t_inventory.localPosition = new Vector3(0f, 0f, 0f);
        // Old rows are destroyed and the list replaced, so rows are never doubled across repeated
        // openings.
        for (int i = 0; itemGo.Count > 0 && i < itemGo.Count; i++)
        {
            Destroy(itemGo[i].gameObject);
        }
        itemGo = new List<GameObject>();
        foreach (mdl_Inventory_Item It in PlayerManager._PlayerData.allPlayerItems)
        {
            // Locations have the form "characterId,slot", for example "12,inventory". A string
            // with no comma makes chLo[1] throw IndexOutOfRangeException.
            string[] chLo = It.location.Split(new char[]{','});
            if (chLo[1] == "inventory")
            {
                // int.Parse runs only for "inventory" items and throws FormatException on a
                // non-numeric id. With curentCheck 12, "12,inventory" is shown and "7,inventory"
                // is skipped.
                if(curentCheck == int.Parse(chLo[0]))
                {
                GameObject go = (GameObject)Instantiate(go_item, transform.position, transform.rotation);
                itemGo.Add(go);
                go.transform.parent = g_cur_item_grid.transform;
                go.transform.localScale = new Vector3(1F, 1F, 1F);
                // New rows start far off to the right. The Reposition coroutine that follows moves
                // them into the grid layout.
                go.transform.localPosition = new Vector3(10000f, 0F, 0F);
                go.GetComponent<pnl_Item_InBattle>().Init(It);
                go.GetComponent<pnl_Item_InBattle>().ReUpdate();
                }
            }
        }

        for (int i = 0; outGo.Count > 0 && i < outGo.Count; i++)
        {
            Destroy(outGo[i].gameObject);
        }
        outGo = new List<GameObject>();
        // Drop entries are filtered by slot only, and no character id is checked.
        foreach (mdl_Inventory_Item It in outItem)
        {
            string[] chLo = It.location.Split(new char[] { ',' });
            if (chLo[1] == "inventory")
            {
                GameObject go = (GameObject)Instantiate(go_item, transform.position, transform.rotation);
                outGo.Add(go);
                go.transform.parent = g_out_item_grid.transform;
                go.transform.localScale = new Vector3(1F, 1F, 1F);
                go.transform.localPosition = new Vector3(10000f, 0F, 0F);
                go.GetComponent<pnl_Item_InBattle>().Init(It);
                go.GetComponent<pnl_Item_InBattle>().ReUpdate();
            }
        }
        // Layout is deferred to the end of the frame, after the rows destroyed above have been
        // removed.
        StartCoroutine(Reposition());
    }
    /// <summary>
    /// Отобразить инв во время боя для дропа
    /// </summary>
    /// <param name="curentCheck"></param>
    public void ShowAllItemForDrop(int curentCheck, List<mdl_Inventory_Item> items, int dId)
    {
        // outItem must be assigned before ShowAllItem runs, because ShowAllItem draws the drop
        // grid from it. The drop panel is shown last, on top of the freshly opened inventory.
        dropchar_open = 1;
        DropId = dId;
        outItem = (items);
        ShowAllItem(ControlManager.player.GetComponent<playerMove>().chr.ch_ID);
        t_Drop.localPosition = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Закрыть инвентарь
    /// </summary>
    public void CloseInventory()
    {
        // Hides all three panels and resets both transfer lists. The caller resets the mode.
        t_inventory.localPosition = new Vector3(-5000f, 0f, 0f);
        t_Drop.transform.localPosition = new Vector3(-5000f, 0f, 0f);
        t_Char.transform.localPosition = new Vector3(-5000f, 0f, 0f);
        inventoryIsOpen = false;
        outItem = new List<mdl_Inventory_Item>();
        inItem = new List<mdl_Inventory_Item>();
    }

    /// <summary>
    /// Ивент Хандлер по совершению конца хода
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void EndTurn(System.Object sender, System.EventArgs e)
    {

        // When a turn ends, the inventory and drop panels close and the transfer lists are
        // cleared. The character panel's position and the mode value are left as they are.
        t_inventory.localPosition = new Vector3(-5000f, 0f, 0f);
        t_Drop.transform.localPosition = new Vector3(-5000f, 0f, 0f);
        inventoryIsOpen = false;
        outItem = new List<mdl_Inventory_Item>();
        inItem = new List<mdl_Inventory_Item>();
    }

    IEnumerator Reposition()
    {
        // Waiting for the end of the frame lets deferred Destroy calls finish, so the grids lay
        // out only the live rows.
        yield return new WaitForEndOfFrame();

        g_cur_item_grid.repositionNow = true;
        g_out_item_grid.repositionNow = true;
        g_left_hend.repositionNow = true;
        g_right_hend.repositionNow = true;
        g_body.repositionNow = true;
        g_head.repositionNow = true;
        g_legs.repositionNow = true;
    }

    public static void ReUpdate()
    {
        // Repositions the grids at once rather than at the end of the frame. The last call needs
        // ControlManager.player to be set.
        g_cur_item_grid.repositionNow = true;
        g_out_item_grid.repositionNow = true;
        g_left_hend.repositionNow = true;
        g_right_hend.repositionNow = true;
        g_body.repositionNow = true;
        g_head.repositionNow = true;
        g_legs.repositionNow = true;
        btl_char.ReUpdateUpdate(ControlManager.player.GetComponent<playerMove>().chr);
    }

    public void ShowAward()
    {
        // Shows the awards panel one second after the call, through a coroutine on this component.
        StartCoroutine(WaitAndShow());
    }

    IEnumerator WaitAndShow()
    {
        yield return new WaitForSeconds(1f);
        t_Awards.GetComponent<pnl_Awards>().ShowAwards();
    }

    public void ReloadInventoryEvent(System.Object sender, System.EventArgs e)
    {
        // Event handler that rebuilds the inventory grid for the current player's character, using
        // the same filter as ShowAllItem, and then rebuilds the equipment grids.
        for (int i = 0; itemGo.Count > 0 && i < itemGo.Count; i++)
        {
            Destroy(itemGo[i].gameObject);
        }
        itemGo = new List<GameObject>();
        foreach (mdl_Inventory_Item It in PlayerManager._PlayerData.allPlayerItems)
        {
            string[] chLo = It.location.Split(new char[] {','});
            if (chLo[1] == "inventory" && ControlManager.player.GetComponent<playerMove>().chr.ch_ID == int.Parse(chLo[0]))
            {
                GameObject go = (GameObject)Instantiate(go_item, transform.position, transform.rotation);
                itemGo.Add(go);
                go.transform.parent = g_cur_item_grid.transform;
                go.transform.localScale = new Vector3(1F, 1F, 1F);
                go.transform.localPosition = new Vector3(10000f, 0F, 0F);
                go.GetComponent<pnl_Item_InBattle>().Init(It);
                go.GetComponent<pnl_Item_InBattle>().ReUpdate();
            }
        StartCoroutine(Reposition());
        }
        GenerateCharInv(ControlManager.player.GetComponent<playerMove>().chr.ch_ID);
    }

    /// <summary>
    /// Rebuilds all five equipment grids for character ch_ID. Each item goes to the grid that
    /// matches its slot, and items in any other slot are skipped.
    /// </summary>
    public void GenerateCharInv(int ch_ID)
    {
        for (int i = 0; invGo.Count > 0 && i < invGo.Count; i++)
        {
            Destroy(invGo[i].gameObject);
        }
        invGo = new List<GameObject>();
        foreach (mdl_Inventory_Item It in PlayerManager._PlayerData.allPlayerItems)
        {
            string[] chLo = It.location.Split(new char[] { ',' });
            // The slot is compared first, so because && short-circuits, int.Parse only runs for
            // items in one of the five equipment slots.
            if (chLo[1] == "right" && ch_ID == int.Parse(chLo[0]))
            {
                GameObject go = (GameObject)Instantiate(go_item, transform.position, transform.rotation);
                invGo.Add(go);
                go.transform.parent = g_right_hend.transform;
                go.transform.localScale = new Vector3(1F, 1F, 1F);
                go.transform.localPosition = new Vector3(10000f, 0F, 0F);
                go.GetComponent<pnl_Item_InBattle>().Init(It);
                go.GetComponent<pnl_Item_InBattle>().ReUpdate();

            }else if (chLo[1] == "left" && ch_ID == int.Parse(chLo[0]))
            {
                GameObject go = (GameObject)Instantiate(go_item, transform.position, transform.rotation);
                invGo.Add(go);
                go.transform.parent = g_left_hend.transform;
                go.transform.localScale = new Vector3(1F, 1F, 1F);
                go.transform.localPosition = new Vector3(10000f, 0F, 0F);
                go.GetComponent<pnl_Item_InBattle>().Init(It);
                go.GetComponent<pnl_Item_InBattle>().ReUpdate();

            }
            else if (chLo[1] == "head" && ch_ID == int.Parse(chLo[0]))
            {
                GameObject go = (GameObject)Instantiate(go_item, transform.position, transform.rotation);
                invGo.Add(go);
                go.transform.parent = g_head.transform;
                go.transform.localScale = new Vector3(1F, 1F, 1F);
                go.transform.localPosition = new Vector3(10000f, 0F, 0F);
                go.GetComponent<pnl_Item_InBattle>().Init(It);
                go.GetComponent<pnl_Item_InBattle>().ReUpdate();
            }
            else if (chLo[1] == "body" && ch_ID == int.Parse(chLo[0]))
            {
                GameObject go = (GameObject)Instantiate(go_item, transform.position, transform.rotation);
                invGo.Add(go);
                go.transform.parent = g_body.transform;
                go.transform.localScale = new Vector3(1F, 1F, 1F);
                go.transform.localPosition = new Vector3(10000f, 0F, 0F);
                go.GetComponent<pnl_Item_InBattle>().Init(It);
                go.GetComponent<pnl_Item_InBattle>().ReUpdate();
            }
            else if (chLo[1] == "legs" && ch_ID == int.Parse(chLo[0]))
            {
                GameObject go = (GameObject)Instantiate(go_item, transform.position, transform.rotation);
                invGo.Add(go);
                go.transform.parent = g_legs.transform;
                go.transform.localScale = new Vector3(1F, 1F, 1F);
                go.transform.localPosition = new Vector3(10000f, 0F, 0F);
                go.GetComponent<pnl_Item_InBattle>().Init(It);
                go.GetComponent<pnl_Item_InBattle>().ReUpdate();
            }
        }
        StartCoroutine(Reposition());
    }

    /// <summary>
    /// Обновление всех players
    /// </summary>
    public static void ReUpdatePName()
    {
        // Rebuilds the name label from scratch, one line per name in pName that matches a
        // character's _PlayerName in mapCharDic. A name with no matching character adds no line.
        l_p_Name.text = string.Empty;
        int index = -1;
        foreach (string pnm in MainInterfase.pName)
        {
            // After the first matching character writes a line, the break stops the inner loop, so
            // each name is written at most once.
            foreach (KeyValuePair<int, mdl_Character> kvp in MapManager_v2.mapCharDic)
			{
                if (pnm == kvp.Value._PlayerName)
                {

                    Color myTeamColor = ControlManager.mapManager.myTeamColor;
    				Color OtheTeamColor = ControlManager.mapManager.OtheTeamColor;

                    string myTeam =     "";
                    string othTeam =    "";
                    string myTeamNow =  "";
                    string othTeamNow = "";

                    // The two palettes swap depending on whether the local team colour is yellow
                    // or blue. Any other team colour leaves every prefix empty, so names appear
                    // without a colour tag.
                    if (myTeamColor == Color.yellow)
                    {
                        myTeam = "[ffff0e]";
                        othTeam = "[cab000]";
                        myTeamNow = "[5ceaff]";
                        othTeamNow = "[5cb0ff]";
                    }
                    else if (myTeamColor == Color.blue)
                    {
                        myTeamNow = "[ffff0e]";
                        othTeamNow = "[cab000]";
                        myTeam = "[5ceaff]";
                        othTeam = "[5cb0ff]";
                    }

                    // The local player is marked current by comparing chrNow with the player name.
                    // Teammates and opponents are compared by character name (ch_name), and
                    // opponents use the other team's palette.
                    if (PlayerManager._PlayerData.name == pnm)
                    {
                        if (chrNow == pnm)
                        {
                            // In NGUI's "[rrggbb]text[-]" markup, "[-]" restores the colour that
                            // was in effect before.
                            l_p_Name.text += myTeam + pnm + "[-]\n";
                        }
                        else
                        {
                            l_p_Name.text += othTeam + pnm + "[-]\n";
                        }
                        break;
                    }
                    else if (kvp.Value.playerTeam == BattleManager.myTeam)
                    {
                        if (chrNow == kvp.Value.ch_name)
                        {
                            l_p_Name.text += myTeam + pnm + "[-]\n";
                        }
                        else
                        {
                            l_p_Name.text += othTeam + pnm + "[-]\n";
                        }
                        break;
                    }
                    else
                    {
                        if (chrNow == kvp.Value.ch_name)
                        {
                            l_p_Name.text += myTeamNow + pnm + "[-]\n";
                        }
                        else
                        {
                            l_p_Name.text += othTeamNow + pnm + "[-]\n";
                        }
                        break;
                    }
                }
			}
        }
    }
    //Обновляем у всех игроков их время ходов (на ходу !только!)
    public static void ReUpdatePTime(System.Object source, System.Timers.ElapsedEventArgs e)
    {
        // Each call removes one second before drawing. From 150 the label reads 02:29, and at 0 it
        // reads 00:00.
        turnTime--;
        l_p_Time.text = string.Empty;
        TimeSpan time = TimeSpan.FromSeconds((int)turnTime);

        string t = string.Format("{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds, time.Milliseconds);

        // Writes one line per pName entry. Only the current player's line gets the green clock and
        // the rest stay blank, so the lines line up with the name label when every name matched.
        foreach (string pnm in pName)
        {
            if (pnm == chrNow)
            {
                l_p_Time.text += "[00ff00]" + t + "[-]\n";
            }
            else
            {
                l_p_Time.text += "\n";
            }
        }

        // When time runs out, only the client whose side may move sends the end-turn request.
        if (turnTime <= 0)
        {
            if (ControlManager.mapManager.canWalk)
			{
				ServerInit.photonServer.EndTurn();
			}
        }
    }

    public static void ShowSpecialButton()
    {
        // Does nothing until a player unit exists in ControlManager.
        if (ControlManager.player != null)
        {
            string curentWeapon = PlayerManager.GetCurentWeaponName(ControlManager.player.GetComponent<playerMove>().chr.ch_ID);

            // Only these weapon names show the special-move button. Every other weapon hides it
            // and turns special mode off.
            if (curentWeapon == "Machinegun" ||
                curentWeapon == "M249" ||
                curentWeapon == "RPG" ||
                curentWeapon == "Grenade" ||
                curentWeapon == "Sniper Rifle" ||
                curentWeapon == "M24" ||
                curentWeapon == "SRNew" ||
                curentWeapon == "MGNew" ||
                curentWeapon == "M16" ||
                curentWeapon == "Crossbow" ||
                curentWeapon == "hkmp5" ||
                curentWeapon == "Scar" ||
                curentWeapon == "SnipShot" ||
                curentWeapon == "M79" ||
                curentWeapon == "MLR"
                )
            {
                b_special.GetComponent<SpecialButton>().Show();
                // Each special weapon gets one of three icons: machine gun, grenade or sniper.
                switch(curentWeapon)
                {
                    case "Machinegun":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_machingun";
                        break;
                    case "M249":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_machingun";
                        break;
                    case "RPG":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_granade";
                        break;
                    case "M79":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_granade";
                        break;
                    case "Grenade":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_granade";
                        break;
                    case "MLR":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_granade";
                        break;
                    case "Sniper Rifle":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_sniper";
                        break;
                    case "M24":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_sniper";
                        break;
                    case "M16":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_sniper";
                        break;
                    case "hkmp5":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_sniper";
                        break;
                    case "Scar":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_sniper";
                        break;
                    case "SnipShot":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_sniper";
                        break;
                    case "MGNew":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_machingun";
                        break;
                    case "SRNew":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_sniper";
                        break;
                    case "Crossbow":
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_sniper";
                        break;
                    default:
                        b_special.transform.FindChild("Ico").GetComponent<UISprite>().spriteName = "a_icon_sniper";
                        break;
                }
            }
            else
            {
                // Special mode is cleared along with hiding the button, so the mode cannot stay on
                // for a weapon that has no special action.
                ControlManager.isSpecial = false;
                b_special.GetComponent<SpecialButton>().Hide();
            }
        }
    }

    public static void ShowServerMsg2(string msg)
    {
        // Passes the message to the push-message panel's Init2.
        t_ServerMsg.GetComponent<pnl_PushMsg>().Init2(msg);
    }

    #endregion Public

    #region Private

    /// <summary>
    /// Keyboard and middle-mouse shortcuts matching the on-screen buttons. None of them act while
    /// the battle chat input has focus.
    /// </summary>
    private void ButtonEvent()
    {
        if (!pnl_Battle_Chat.input.selected)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                // Unlike the button, the E key checks only canWalk and not allEndWalk.
                if (ControlManager.mapManager.canWalk)
                {
                    ServerInit.photonServer.EndTurn();
                }
            }
            else if (Input.GetKeyDown(KeyCode.P))
            {

                if (ControlManager.mapManager.canWalk && ControlManager.mapManager.allEndWalk)
                {
                    if (isInfoShow)
                    {
                        isInfoShow = false;
                        IndicatorController.HideInfo();
                    }
                    else
                    {
                        isInfoShow = true;
                        IndicatorController.GetInfo();
                   }
                }
            }
            else if (Input.GetKeyDown(KeyCode.I))
            {
                if (inventoryIsOpen)
                {
                    PlayerManager._PlayerData.allPlayerItems = invBeckap;
                    CloseInventory();
                }
                else
                {
                    invBeckap = PlayerManager._PlayerData.allPlayerItems;
                    ShowAllItem(ControlManager.player.GetComponent<playerMove>().chr.ch_ID);
                }
            }
            else if (Input.GetKeyDown(KeyCode.W))
            {
                if (ControlManager.mapManager.canWalk && ControlManager.mapManager.allEndWalk)
                    PlayerManager.ChangWeapon(ControlManager.player.GetComponent<playerMove>());
            }
            else if (Input.GetKeyDown(KeyCode.R))
            {
                ControlManager.Radius();
            }
            else if (Input.GetKeyDown(KeyCode.S))
            {
                // S toggles special mode only for the names listed here. This list is shorter than
                // the one in ShowSpecialButton: M79, Crossbow, SRNew and MLR are among those left
                // out.
                string curentWeapon = PlayerManager.GetCurentWeaponName(ControlManager.player.GetComponent<playerMove>().chr.ch_ID);
                if (curentWeapon == "Machinegun" ||
                    curentWeapon == "M249" ||
                    curentWeapon == "RPG" ||
                    curentWeapon == "Grenade" ||
                    curentWeapon == "Sniper Rifle" ||
                    curentWeapon == "MGNew" ||
                    curentWeapon == "M16" ||
                    curentWeapon == "hkmp5" ||
                    curentWeapon == "Scar" ||
                    curentWeapon == "SnipShot" ||
                    curentWeapon == "M24")
                {
                    if (ControlManager.isSpecial)
                    {
                        ControlManager.isSpecial = false;
                    }
                    else
                    {
                        ControlManager.isSpecial = true;
                    }
                }
            }
            else if (Input.GetKeyDown(KeyCode.Escape))
            {

                if (!exit_battle)
                {
                }
            }

            // Holding the middle mouse button switches the camera to look-around mode, and
            // releasing it switches back to move mode, with the label updated each time.
            if (Input.GetMouseButtonDown(2))
            {
                Debug.Log("b2");
                cameraTouchMove.isMove = false;
                b_chang_view.transform.FindChild("Label").GetComponent<UILabel>().text = Utilit.Localizer.GetText("global.cam_around");
            }
            else if (Input.GetMouseButtonUp(2))
            {
                cameraTouchMove.isMove = true;
                b_chang_view.transform.FindChild("Label").GetComponent<UILabel>().text = Utilit.Localizer.GetText("global.cam_move");
            }
        }
    }

    #endregion

    #region Private - PC - Help

    /// <summary>
    /// Flips between 1 and -1. A stored 0 becomes 1.
    /// </summary>
    static void ShowHideHelp()
    {
        if (ShowBattleHelp == 1)
        {
            ShowBattleHelp = -1;
        }
        else
        {
            ShowBattleHelp = 1;
        }
    }

    #endregion

    #region Char Item

    /// <summary>
    /// Placeholder sprites for empty equipment slots. Update fades each one in or out from its
    /// grid's child count.
    /// </summary>
    static UISprite s_item_head;
    static UISprite s_item_body;
    static UISprite s_item_legs;
    static UISprite s_item_hend;
    static UISprite s_item_knif;

    /// <summary>
    /// Set in Awake from the "Charachter" child and used by the button handler and the static
    /// ReUpdate.
    /// </summary>
    public static pnl_Battle_Charachter btl_char;

    #endregion
    #region colorid

    static Dictionary<string, int> de;

    #endregion
    //закрыт
    public static bool exit_battle;
    //какое окошко открыт при дропе на карте
    public int dropchar_open = 0;
    // текущий игрок для отображения
    static string chrNow = string.Empty;
}

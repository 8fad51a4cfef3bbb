/*
 * Runs the farm screen: Start finds child buttons and labels by name, routes every button to one
 * click handler, asks for fresh farm data and starts two repeating timers. Farm state comes from
 * Manager.PlayerManager, and each FarmDataLoadEvent (subscribed only while enabled) refreshes the
 * button states and the resource labels, then sets isFarmLoad. isFarmLoad gates the
 * once-per-second panel update in SetStatusFarm. Build buttons open a shared BuyPopUp panel with a
 * numeric building id, and that id is also the index into FarmParserManager.farm_build_list used
 * for the same button's cost label.
 */
using UnityEngine;
using System;
using DRADELOR.Events;

public class FarmInterfase : MonoBehaviour
{

    /// <summary>
    /// Start fills the controls below by child name, so a renamed or missing child makes Start
    /// throw a NullReferenceException at the GetComponent or addEventListener call that follows.
    /// </summary>
    BasicControl b_Out_Building;
    BasicControl b_Out_Building_2;
    BasicControl b_Gate_Building;
    BasicControl b_Gate_Building_2;
    BasicControl b_Angar;
    BasicControl b_Gate;
    BasicControl b_Tower;
    BasicControl b_Wall;
    BasicControl b_Level_Up;
    BasicControl b_Cashout;
    BasicControl b_Back;
    UILabel aw_g;
    UILabel aw_r;
    UILabel farm_lvl;
    UILabel farm_rang;
    /// <summary>
    /// This field is static, so only one value exists for every instance; it is null until some
    /// instance's Start runs, and the last instance to start sets it.
    /// </summary>
    public static Transform t_ServerMsg;
    Transform g_panel;
    UILabel l_info_txt;
    UILabel l_gate_time;
    UILabel l_about_farm;
    Transform v_panel;
    UILabel l_v_info_txt;
    UILabel l_v_gate_time;
    UILabel curent_rm;
    UILabel curent_bm;
    float coff;
    public float coff_y;
    public float coff_x;
    /// <summary>
    /// Stays false until the first FarmDataLoadEvent is handled, and never goes back to false.
    /// </summary>
    bool isFarmLoad = false;

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so the handler is attached once per enabled period
        // and a disabled or destroyed panel no longer gets farm updates.
        Manager.PlayerManager.FarmDataLoadEvent += FarmDataReloadEvent;
    }

    void OnDisable()
    {
        Manager.PlayerManager.FarmDataLoadEvent -= FarmDataReloadEvent;
    }

    void Awake()
    {
        // The float cast keeps the division fractional: as integers, 768 / Screen.height would be
        // 0 on any screen taller than 768.
        coff_y = (float)768 / Screen.height;
        coff_x = (float)1024 / Screen.width;
        // Dividing by the factors scales the panel with the screen: at 2048x1536 both factors are
        // 0.5, so the x and y scales double while z stays the same.
        transform.localScale = new Vector3(transform.localScale.x / coff_x, transform.localScale.y / coff_y, transform.localScale.z);
    }

    void Start()
    {
        g_panel = transform.FindChild("l_timer").transform;
        v_panel = transform.FindChild("p_timer").transform;
        t_ServerMsg = transform.FindChild("PushMsg").transform;
        // Runs before the lookups below; GetComponentsInChildren without includeInactive skips
        // labels on inactive children.
        FontResizer();
        b_Out_Building = (BasicControl)transform.FindChild("b_Out_Building").GetComponent("BasicControl");
        b_Out_Building.addEventListener("button_click", ButtonClickHandler);

        b_Out_Building_2 = (BasicControl)transform.FindChild("b_Out_Building_2").GetComponent("BasicControl");
        b_Out_Building_2.addEventListener("button_click", ButtonClickHandler);

        b_Gate_Building = (BasicControl)transform.FindChild("b_Gate_Building").GetComponent("BasicControl");
        b_Gate_Building.addEventListener("button_click", ButtonClickHandler);

        b_Gate_Building_2 = (BasicControl)transform.FindChild("b_Gate_Building_2").GetComponent("BasicControl");
        b_Gate_Building_2.addEventListener("button_click", ButtonClickHandler);

        b_Angar = (BasicControl)transform.FindChild("b_Angar").GetComponent("BasicControl");
        b_Angar.addEventListener("button_click", ButtonClickHandler);

        b_Gate = (BasicControl)transform.FindChild("b_Gate").GetComponent("BasicControl");
        b_Gate.addEventListener("button_click", ButtonClickHandler);

        b_Tower = (BasicControl)transform.FindChild("b_Tower").GetComponent("BasicControl");
        b_Tower.addEventListener("button_click", ButtonClickHandler);

        b_Wall = (BasicControl)transform.FindChild("b_Wall").GetComponent("BasicControl");
        b_Wall.addEventListener("button_click", ButtonClickHandler);

        b_Back = (BasicControl)transform.FindChild("b_Back").GetComponent("BasicControl");
        b_Back.addEventListener("button_click", ButtonClickHandler);

        b_Level_Up = (BasicControl)transform.FindChild("b_LevelUp").GetComponent("BasicControl");
        b_Level_Up.addEventListener("button_click", ButtonClickHandler);

        b_Cashout = (BasicControl)transform.FindChild("b_Get_Ress").GetComponent("BasicControl");
        b_Cashout.addEventListener("button_click", ButtonClickHandler);

        aw_g = (UILabel)transform.FindChild("awr_g").GetComponent("UILabel");
        aw_r = (UILabel)transform.FindChild("awr_r").GetComponent("UILabel");
        farm_lvl = (UILabel)transform.FindChild("farm_lvl").GetComponent("UILabel");
        farm_rang = (UILabel)transform.FindChild("farm_rang").GetComponent("UILabel");

        l_info_txt = (UILabel)transform.FindChild("l_timer").FindChild("up_info").GetComponent("UILabel");
        l_gate_time = (UILabel)transform.FindChild("l_timer").FindChild("gate_time").GetComponent("UILabel");

        l_v_info_txt = (UILabel)transform.FindChild("p_timer").FindChild("up_info").GetComponent("UILabel");
        l_v_gate_time = (UILabel)transform.FindChild("p_timer").FindChild("gate_time").GetComponent("UILabel");

        l_about_farm = (UILabel)transform.FindChild("about_farm").GetComponent("UILabel");

        curent_rm = (UILabel)transform.FindChild("rm_c").GetComponent("UILabel");
        curent_bm = (UILabel)transform.FindChild("bm_c").GetComponent("UILabel");
        // SetStatusFarm is polled every second but does nothing until isFarmLoad is set by the
        // first farm data event, which the reload of the farm data loaded before entering raises.
        GetInfoPanel();
        Manager.PlayerManager.UpdateFarmData();
        InvokeRepeating("SetStatusFarm", 0, 1f);
        GetServerRoomStatus();
        // InvokeRepeating finds the method by its string name, so renaming GetServerRoomStatus
        // without updating this string stops the 20-second refresh.
        InvokeRepeating("GetServerRoomStatus", 0, 20f);
    }

    public void GetServerRoomStatus()
    {
        ServerInit.photonServer.GetServerRoomStatus();
    }

    private void FontResizer()
    {
        UILabel[] resizeLabels = GetComponentsInChildren<UILabel>();
        for (int count = 0; count < resizeLabels.Length; count++)
        {
            // The check prevents a second FontResizer on a label that already has one.
            if (resizeLabels[count].gameObject.GetComponent<FontResizer>() == null)
            {
                resizeLabels[count].gameObject.AddComponent<FontResizer>();
            }
        }
    }

    /// <summary>
    /// target is compared by reference with the stored controls, and only the first match acts. A
    /// sender that matches none of them does nothing. Each build branch looks up BuyPopUp again and
    /// passes the same id its cost label reads from farm_build_list, e.g. b_Tower opens id 4 and
    /// shows farm_build_list[4].cost.
    /// </summary>
    void ButtonClickHandler(object target, System.EventArgs args)
    {
        if (target == b_Out_Building)
        {
            transform.FindChild("BuyPopUp").GetComponent<pnl_Buy_Farm_Builds>().Show(1);
        }
        else
            if (target == b_Out_Building_2)
            {
                transform.FindChild("BuyPopUp").GetComponent<pnl_Buy_Farm_Builds>().Show(11);
            }
            else
                if (target == b_Gate_Building)
                {
                    transform.FindChild("BuyPopUp").GetComponent<pnl_Buy_Farm_Builds>().Show(2);
                }
                else
                    if (target == b_Gate_Building_2)
                    {
                        transform.FindChild("BuyPopUp").GetComponent<pnl_Buy_Farm_Builds>().Show(22);
                    }
                    else
                        if (target == b_Angar)
                        {
                            transform.FindChild("BuyPopUp").GetComponent<pnl_Buy_Farm_Builds>().Show(3);
                        }
                        else
                            if (target == b_Gate)
                            {
                                transform.FindChild("BuyPopUp").GetComponent<pnl_Buy_Farm_Builds>().Show(6);
                            }
                            else
                                if (target == b_Tower)
                                {
                                    transform.FindChild("BuyPopUp").GetComponent<pnl_Buy_Farm_Builds>().Show(4);
                                }
                                else
                                    if (target == b_Wall)
                                    {
                                        transform.FindChild("BuyPopUp").GetComponent<pnl_Buy_Farm_Builds>().Show(5);
                                    }
                                    else
                                        if (target == b_Back)
                                        {
                                            // Loading another scene destroys this object, and
                                            // OnDisable then removes the farm event handler.
                                            Application.LoadLevel("game_menu");
                                        }
                                        else
                                            if (target == b_Level_Up)
                                            {
                                                transform.FindChild("BuyPopUp").GetComponent<pnl_Buy_Farm_Builds>().ShowLvlUp();
                                            }
                                            else
                                                if (target == b_Cashout)
                                                {
                                                    transform.FindChild("BuyPopUp").GetComponent<pnl_Buy_Farm_Builds>().ShowCashOutNew();
                                                }
    }

    /// <summary>
    /// The labels and buttons are refreshed before isFarmLoad is set, so the first SetStatusFarm
    /// tick that passes the gate runs with current data.
    /// </summary>
    public void FarmDataReloadEvent(object sender, EventArgs e)
    {
        SetButtonStatus();
        ReupdateAwardStatus();
        isFarmLoad = true;
    }

    void Update()
    {

        if (Input.GetMouseButtonDown(2))
        {
            // Holding mouse button 2 (the middle button) stops camera movement through the static
            // cameraTouchMove.isMove flag, and releasing it starts movement again.
            cameraTouchMove.isMove = false;
        }
        else
            if (Input.GetMouseButtonUp(2))
            {
                cameraTouchMove.isMove = true;
            }

    }
    /// <summary>
    /// The two outer and two gate buildings are unlocked one after another. Each branch checks that
    /// the previous flag is 1 and its own flag is 0, and only that button gets a label and Enable
    /// while the other three are hidden. Example: farm_b_Out_1 = 1 and farm_b_Out_2 = 0 selects the
    /// second branch, so b_Out_Building_2 shows "&lt;name&gt; 2" plus the cost of
    /// farm_build_list[11]. When no branch matches, the last gate button is disabled and the rest
    /// are hidden.
    /// </summary>
    public void SetButtonStatus()
    {
        if (Manager.PlayerManager._PlayerFarm.farm_b_Out_1 == 0)
        {
            b_Out_Building.transform.FindChild("Label").GetComponent<UILabel>().text = Utilit.Localizer.GetText("farm.name_b_pnv") + " 1\n" + Manager.FarmParserManager.farm_build_list[1].cost;
            b_Out_Building.GetComponent<DisableFarmButton>().Enable();
            b_Out_Building_2.GetComponent<DisableFarmButton>().Hide();
            b_Gate_Building.GetComponent<DisableFarmButton>().Hide();
            b_Gate_Building_2.GetComponent<DisableFarmButton>().Hide();
        }
        else
            if (Manager.PlayerManager._PlayerFarm.farm_b_Out_1 == 1 && Manager.PlayerManager._PlayerFarm.farm_b_Out_2 == 0)
            {
                b_Out_Building_2.transform.FindChild("Label").GetComponent<UILabel>().text = Utilit.Localizer.GetText("farm.name_b_pnv") + " 2\n" + Manager.FarmParserManager.farm_build_list[11].cost;
                b_Out_Building.GetComponent<DisableFarmButton>().Hide();
                b_Out_Building_2.GetComponent<DisableFarmButton>().Enable();
                b_Gate_Building.GetComponent<DisableFarmButton>().Hide();
                b_Gate_Building_2.GetComponent<DisableFarmButton>().Hide();
            }
            else
                if (Manager.PlayerManager._PlayerFarm.farm_b_Out_2 == 1 && Manager.PlayerManager._PlayerFarm.farm_b_Out_Gate_1 == 0)
                {
                    b_Gate_Building.transform.FindChild("Label").GetComponent<UILabel>().text = Utilit.Localizer.GetText("farm.name_b_pv") + " 1\n" + Manager.FarmParserManager.farm_build_list[2].cost;
                    b_Out_Building.GetComponent<DisableFarmButton>().Hide();
                    b_Out_Building_2.GetComponent<DisableFarmButton>().Hide();
                    b_Gate_Building.GetComponent<DisableFarmButton>().Enable();
                    b_Gate_Building_2.GetComponent<DisableFarmButton>().Hide();
                }
                else
                    if (Manager.PlayerManager._PlayerFarm.farm_b_Out_Gate_1 == 1 && Manager.PlayerManager._PlayerFarm.farm_b_Out_Gate_2 == 0)
                    {
                        b_Gate_Building_2.transform.FindChild("Label").GetComponent<UILabel>().text = Utilit.Localizer.GetText("farm.name_b_pv") + " 2\n" + Manager.FarmParserManager.farm_build_list[22].cost;
                        b_Out_Building.GetComponent<DisableFarmButton>().Hide();
                        b_Out_Building_2.GetComponent<DisableFarmButton>().Hide();
                        b_Gate_Building.GetComponent<DisableFarmButton>().Hide();
                        b_Gate_Building_2.GetComponent<DisableFarmButton>().Enable();
                    }
                    else
                    {
                        b_Gate_Building_2.GetComponent<DisableFarmButton>().Disable();
                        b_Out_Building.GetComponent<DisableFarmButton>().Hide();
                        b_Out_Building_2.GetComponent<DisableFarmButton>().Hide();
                        b_Gate_Building.GetComponent<DisableFarmButton>().Hide();
                    }
        // Caps: hangar and gate below 4, tower below 10, wall below 40. Under the cap the label
        // shows the next cost; at or above it the button is disabled.
        if (Manager.PlayerManager._PlayerFarm.farm_b_Angar < 4)
        {
            b_Angar.transform.FindChild("Label").GetComponent<UILabel>().text = Utilit.Localizer.GetText("farm.name_b_skl") + "\n" + Manager.FarmParserManager.farm_build_list[3].cost;
        }
        else
        {
            b_Angar.GetComponent<DisableFarmButton>().Disable();
        }
        if (Manager.PlayerManager._PlayerFarm.farm_b_Gate < 4)
        {
            b_Gate.transform.FindChild("Label").GetComponent<UILabel>().text = Utilit.Localizer.GetText("farm.name_b_gate") + "\n" + Manager.FarmParserManager.farm_build_list[6].cost;
        }
        else
        {
            b_Gate.GetComponent<DisableFarmButton>().Disable();
        }
        if (Manager.PlayerManager._PlayerFarm.farm_b_Tower < 10)
        {
            b_Tower.transform.FindChild("Label").GetComponent<UILabel>().text = Utilit.Localizer.GetText("farm.name_b_tower") + "\n" + Manager.FarmParserManager.farm_build_list[4].cost;
        }
        else
        {
            b_Tower.GetComponent<DisableFarmButton>().Disable();
        }
        if (Manager.PlayerManager._PlayerFarm.farm_b_Wall < 40)
        {
            b_Wall.transform.FindChild("Label").GetComponent<UILabel>().text = Utilit.Localizer.GetText("farm.name_b_wall") + "\n" + Manager.FarmParserManager.farm_build_list[5].cost;
        }
        else
        {
            b_Wall.GetComponent<DisableFarmButton>().Disable();
        }
        // Only a level of exactly 6 disables the level-up button.
        if (Manager.PlayerManager._PlayerFarm.farm_lvl == 6)
        {
            b_Level_Up.GetComponent<DisableFarmButton>().Disable();
        }
    }

    /// <summary>
    /// The bracketed hex values are UILabel colour tags and "[-]" closes the current colour. With
    /// 120 produced, storage 500 and an hourly award of 30, the first line reads "120/500" and the
    /// next reads "(+30 &lt;localized per-hour text&gt;)".
    /// </summary>
    public void ReupdateAwardStatus()
    {
        aw_g.text = "[54c410]" + Manager.PlayerManager._PlayerFarm.farm_produce_g + "[-]/[ff3b3b]" + FarmManager.GetStorageRM() + "[-] \n[336e12](+" + GetFarmRMAwards() + " " + Utilit.Localizer.GetText("global.perhour") + ")[-]";

        aw_r.text = "[54c410]" + Manager.PlayerManager._PlayerFarm.farm_produce_r + "[-]/[ff3b3b]" + FarmManager.GetStorageBM() + "[-] \n[336e12](+" + GetFarmBMAwards() + " " + Utilit.Localizer.GetText("global.perhour") + ")[-]";

        farm_lvl.text = Manager.PlayerManager._PlayerFarm.farm_lvl.ToString();
        // Rank is the sum of farm attack and defence.
        farm_rang.text = (Manager.PlayerManager._PlayerFarm.GetFarmAttack() + Manager.PlayerManager._PlayerFarm.GetFarmDeff()).ToString();
        curent_rm.text = Manager.PlayerManager._PlayerData.credits.ToString();
        curent_bm.text = Manager.PlayerManager._PlayerData.gold.ToString();



        string t_about_farm = Utilit.Localizer.GetText("farm.about_farm");
        // The localized template carries %ATACK% and %DEF% placeholders, which are replaced with
        // the current attack and defence values.
        t_about_farm = t_about_farm.Replace("%ATACK%", Manager.PlayerManager._PlayerFarm.GetFarmAttack().ToString());
        t_about_farm = t_about_farm.Replace("%DEF%", Manager.PlayerManager._PlayerFarm.GetFarmDeff().ToString());

        l_about_farm.text = t_about_farm;


    }
    /// <summary>
    /// The timer panel is shown or hidden by moving it rather than deactivating it: y 316 at x 0
    /// when inside access is enabled, otherwise far off at x -11105. Because this runs every
    /// second, the countdown text from GenNextInsideTime updates once per second.
    /// </summary>
    public void SetStatusFarm()
    {
        if (isFarmLoad)
        {
            if (FarmManager.IsInsideEnable())
            {
                v_panel.localPosition = new Vector3(0, 316f, 0);
                l_v_info_txt.text = Utilit.Localizer.GetText("farm.info_txt_04");
                l_v_gate_time.text = Manager.PlayerManager.GenNextInsideTime();
            }
            else
            {
                v_panel.localPosition = new Vector3(-11105.0f, 352f, 0);
            }
        }
    }

    public int GetFarmRMAwards()
    {
        // farm_lvl is used as a 1-based index, so level 1 reads element 0; a level of 0 or one
        // past the table length throws IndexOutOfRangeException.
        return FarmManager.farm_rm_add[Manager.PlayerManager._PlayerFarm.farm_lvl - 1];
    }
    public int GetFarmBMAwards()
    {
        return FarmManager.farm_bm_add[Manager.PlayerManager._PlayerFarm.farm_lvl - 1];
    }

    public static void ShowServerMsg2(string msg)
    {
        // Works only after some instance's Start has set t_ServerMsg.
        t_ServerMsg.GetComponent<pnl_PushMsg>().Init2(msg);
    }

    void GetInfoPanel()
    {
    }
}

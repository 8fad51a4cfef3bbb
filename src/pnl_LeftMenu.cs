/*
 * Runs the left-side menu panel. Start looks up nine child buttons, sends all their clicks to one
 * handler, and stores each button's plain label text so that later restyling can wrap that text in
 * color tags. A click switches the interface through InterfaseManager.ChangMenuStatus and restyles
 * the labels through the static SetButtonCollor overloads. Other classes can call these overloads
 * because the button array and label texts are held in static fields. The fifth button (index 4)
 * also shows status: each frame, Update sets its text to a farm-battle countdown, an animated
 * search caption, or the plain battle caption.
 */
using UnityEngine;
using System.Collections;
using DRADELOR.Events;
using DRADELOR.JSON;
using System.Collections.Generic;
using System;
using Utilit;
using Models;
using Manager;

public class pnl_LeftMenu : MonoBehaviour
{

    private BasicControl b_main;
    private BasicControl b_barracks
        ;
    private BasicControl b_shop;
    private BasicControl b_bank;
    /// <summary>
    /// Public and static so other classes can reach the battle button. It stays null until Start
    /// assigns it.
    /// </summary>
    public static BasicControl b_battle = null;
    private BasicControl b_upgrade;
    private BasicControl b_rating;
    private BasicControl b_farm;
    private BasicControl b_setting;

    private UILabel l_battle_text;
    /// <summary>
    /// Number of dots that GrtCurentPoint draws. It cycles through 1, 2, 3, 4 and back to 1.
    /// </summary>
    private int id_tex = 1;

    /// <summary>
    /// True while the 0.4 second WaitAndDo delay runs. AnimatedText uses it to redraw the search
    /// caption at most once per delay instead of every frame.
    /// </summary>
    private bool isDo = false;

    /// <summary>
    /// Set by RedyToFarmBattlePlayer and cleared by BeckToFindState and by Start. While it is true,
    /// Update shows the countdown, and clicks only react on the battle button.
    /// </summary>
    public static bool start_farm_battle = false;

    /// <summary>
    /// The order of this array fixes the indexes used elsewhere: 0 is b_main and 4 is b_battle.
    /// SetButtonCollor(int), SetButtonCollorTime and the hardcoded index 4 and index 0 styling all
    /// depend on it.
    /// </summary>
    private static BasicControl[] button_list;
    /// <summary>
    /// Parallel to button_list and holds the untagged caption of each button. Every restyle
    /// rebuilds the label text from these entries. Entry 4 is overwritten with the countdown, the
    /// search text or the battle text.
    /// </summary>
    private static List<string> button_name_list;

    public UIFont h18;
    public UIFont h18b;

    /// <summary>
    /// Static copies of the inspector fonts, because the static restyling methods cannot read
    /// instance fields. They are null until Start runs.
    /// </summary>
    public static UIFont helios_18;
    public static UIFont helios_18b;

    /// <summary>
    /// Last countdown span set by ReupdateLoadFarmBattleTime. Update reads it every frame while a
    /// farm battle is pending.
    /// </summary>
    public static TimeSpan ts;

    /// <summary>
    /// Index last styled by SetButtonCollor(int) or SetButtonCollorTime. SetButtonCollor(int) skips
    /// its work when asked for this same index again. Its default is 0.
    /// </summary>
    public static int last_button_color_set;

	// Use this for initialization
	void Start ()
    {
        // The flag is static, so it outlives a scene reload. Clearing it here stops a new panel
        // from starting in countdown mode.
        start_farm_battle = false;

        // Static methods use these copies for every label they restyle.
        helios_18 = h18;
        helios_18b = h18b;
        
        // Each lookup assumes a child named Buttons with the named button under it. A missing
        // child makes FindChild return null, and the chained call then throws.
        b_main = (BasicControl)transform.FindChild("Buttons").FindChild("B_Menu").GetComponent("BasicControl");
        b_main.addEventListener("button_click", ButtonClickHandler);

        b_barracks = (BasicControl)transform.FindChild("Buttons").FindChild("B_Barracks").GetComponent("BasicControl");
        b_barracks.addEventListener("button_click", ButtonClickHandler);

        b_shop = (BasicControl)transform.FindChild("Buttons").FindChild("B_Shop").GetComponent("BasicControl");
        b_shop.addEventListener("button_click", ButtonClickHandler);

        b_bank = (BasicControl)transform.FindChild("Buttons").FindChild("B_Bank").GetComponent("BasicControl");
        b_bank.addEventListener("button_click", ButtonClickHandler);

        b_battle = (BasicControl)transform.FindChild("Buttons").FindChild("B_Battle").GetComponent("BasicControl");
        b_battle.addEventListener("button_click", ButtonClickHandler);

        b_upgrade = (BasicControl)transform.FindChild("Buttons").FindChild("B_Upgrade").GetComponent("BasicControl");
        b_upgrade.addEventListener("button_click", ButtonClickHandler);

        b_rating = (BasicControl)transform.FindChild("Buttons").FindChild("B_Rating").GetComponent("BasicControl");
        b_rating.addEventListener("button_click", ButtonClickHandler);

        b_farm = (BasicControl)transform.FindChild("Buttons").FindChild("B_Farm").GetComponent("BasicControl");
        b_farm.addEventListener("button_click", ButtonClickHandler);

        b_setting = (BasicControl)transform.FindChild("Buttons").FindChild("B_Settings").GetComponent("BasicControl");
        b_setting.addEventListener("button_click", ButtonClickHandler);

        // This is the same Label object that button_list[4] restyles. Writes from AnimatedText and
        // from SetButtonCollor therefore overwrite each other.
        l_battle_text = (UILabel)transform.FindChild("Buttons").FindChild("B_Battle").FindChild("Label").GetComponent("UILabel");

        button_list = new BasicControl[] { b_main, b_barracks, b_shop, b_bank, b_battle, b_upgrade, b_rating, b_farm, b_setting };

        button_name_list = new List<string>();

        for (int i = 0; i < button_list.Length; i++ )
        {
            // The texts are read before any color tag is applied, so each entry holds the bare
            // caption that restyling wraps later.
            button_name_list.Add(((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).text);
        }

        // The initial menu state is applied after a delay, not inside Start.
        StartCoroutine(WaitAndDoThis());
	}

    IEnumerator WaitAndDoThis()
    {
        // Waits 0.2 seconds, then applies the same state a barracks click would: status 1 with the
        // barracks button highlighted.
        yield return new WaitForSeconds(0.2f);

        InterfaseManager.ChangMenuStatus(1);
        SetButtonCollor(b_barracks);
    }

    private void ButtonClickHandler(object target, EventArgs args)
    {
        // While a popup is shown or a farm battle is pending, none of the normal actions below
        // run.
        if (!InterfaseManager.popUpShow && !start_farm_battle)
        {

            if (target == b_main)
            {
                // Quick battle is ignored while a battle search is already active.
                if (!pnl_FindBattle_PopUp.isBattleFind)
                {
                    // Quick battle is only offered below level 6. From level 6 up, only the level
                    // message is shown.
                    if (PlayerManager._PlayerData.level < 6)
                    {
                        // The required life is character 0's ch_sk_life plus the "add" value of
                        // the "life" skill entry at that character's bought skill level. For
                        // example, base 100 with an add of 20 needs curentLife of at least 120.
                        int sk_life = (PlayerManager._PlayerData.characters[0].ch_sk_life + SkillsConfigParser._skillsList["life"][PlayerManager._PlayerData.characters[0].ch_skill_buy.skill_life_lvl].add);

                        // With too little life, only a message is shown and no search starts.
                        if (PlayerManager._PlayerData.characters[0].curentLife < sk_life)
                        {
                            InterfaseManager.ShowServerMsg2("global.fast_batel_popup_life");
                        }
                        else
                        {
                            // Sets the same level range {1, 5} and room 1 as the battle button, so
                            // the search runs in the first range.
                            InterfaseManager.diapazon = new int[] { 1, 5 };
                            PlayerManager._PlayerData.player_lvl_room = 1;
                            ServerInit.photonServer.SetCurentDiapazone(1);
                            InterfaseManager.ReloadServerListData();
                            // Resets the selection, then registers only character 0 before opening
                            // the search popup and asking the server for an opponent.
                            PlayerManager._PlayerData.selectedChars = new List<int>();
                            ServerInit.photonServer.AddToCheckList(PlayerManager._PlayerData.characters[0].ch_ID);
                            InterfaseManager.FindBatlePopUpShow();
                            ServerInit.photonServer.GetFindOponent(11);

                            // After the search starts, the view switches to the battle menu and
                            // the battle button is highlighted.
                            InterfaseManager.ChangMenuStatus(4);
                            SetButtonCollor(b_battle);

                            InterfaseManager.ShowServerMsg2("global.fast_batel_popup_ok");
                        }
                    }
                    else
                    {
                        InterfaseManager.ShowServerMsg2("global.fast_batel_popup_lvl");
                    }
                }
            }
            else if (target == b_barracks)
            {
                InterfaseManager.ChangMenuStatus(1);
                SetButtonCollor(b_barracks);
            }
            else if (target == b_shop)
            {
                // Raised before the shop is shown so that it refreshes the item inventory.
                pnl_Shop.isUpdateItemInventory = true;
                InterfaseManager.ChangMenuStatus(2);
                SetButtonCollor(b_shop);
            }
            else if (target == b_bank)
            {
                InterfaseManager.ChangMenuStatus(3);
                SetButtonCollor(b_bank);
                // The multiplier notice appears only when GOLD_COFF is above 1. For example, with
                // a value of 2 the %COFF% placeholder becomes "2".
                if (ServerInit.photonServer.GOLD_COFF > 1)
                {
                    string text = Localizer.GetText("global.up_buy_gold_coff");
                    text = text.Replace("%COFF%", ServerInit.photonServer.GOLD_COFF.ToString());
                    InterfaseManager.ShowServerMsg(text);
                }
            }
            else if (target == b_battle)
            {
                InterfaseManager.ChangMenuStatus(4);
                SetButtonCollor(b_battle);
                InterfaseManager.diapazon = new int[] { 1, 5 };
                PlayerManager._PlayerData.player_lvl_room = 1;
                ServerInit.photonServer.SetCurentDiapazone(1);
                InterfaseManager.ReloadServerListData();
            }
            else if (target == b_upgrade)
            {
                InterfaseManager.ChangMenuStatus(5);
                SetButtonCollor(b_upgrade);
            }
            else if (target == b_rating)
            {
                InterfaseManager.ChangMenuStatus(6);
                SetButtonCollor(b_rating);
            }
            else if (target == b_farm)
            {

                // The farm cannot be opened while a battle search is active.
                if (!pnl_FindBattle_PopUp.isBattleFind)
                {
                    // A value of exactly 1 loads the FarmMap scene. Any other value opens the
                    // purchase popup found under the child FarmBuyPopap.
                    if (PlayerManager._PlayerData.isFarmBuy == 1)
                    {
                        Application.LoadLevel("FarmMap");
                    }
                    else
                    {
                        ((pnl_Farm_Buy_PopUp)transform.FindChild("FarmBuyPopap").GetComponent<pnl_Farm_Buy_PopUp>()).Show();
                    }
                }
                else
                {
                    InterfaseManager.ShowServerMsg2("global.no_do_this_farm");
                }
            }
            else if (target == b_setting)
            {
                InterfaseManager.ShowSetting();
            }

        }
        else
        {
            // Reached when a popup is shown or a farm battle is pending. Only a pending farm
            // battle with a click on the battle button does anything here, and it sends the same
            // request that the countdown sends when it reaches 1.
            if (start_farm_battle)
            {
                if (target == b_battle)
                {
                    ServerInit.photonServer.FarmRequestAnsver(55);
                }
            }
        }
    }

    /// <summary>
    /// Restyles every button by comparing GameObject names with the given button. The matching
    /// button gets the highlight tag and the bold font, and all others get the normal tag and font.
    /// Two overrides are then applied on each pass. Index 4 gets its search tag while a search is
    /// active, and index 0 always gets its own tag and bold font. As a result, b_main never shows
    /// the selected or normal style. This overload does not update last_button_color_set.
    /// </summary>
    public static void SetButtonCollor(BasicControl button)
    {
        //bef8ae color_yel
        //ffc947 color_org

        for (int i = 0; i < button_list.Length; i++)
        {
            UILabel lab = ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>());

            if (button.name == button_list[i].name)
            {   //Set Yel
                ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).text = "[bef8ae]" + button_name_list[i] + "[-]";
                ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).font = helios_18b;
                ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).MakePixelPerfect();

                // Casting a Unity Object to bool gives false when GetComponent found nothing.
                // Resize therefore runs only on labels that have a FontResizer.
                if ((bool)button_list[i].transform.FindChild("Label").GetComponent<FontResizer>())
                {
                    button_list[i].transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                }
               
            }
            else
            {
                ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).text = "[48ae2e]" + button_name_list[i] + "[-]";
                ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).font = helios_18;
                ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).MakePixelPerfect();

                if ((bool)button_list[i].transform.FindChild("Label").GetComponent<FontResizer>())
                {
                    button_list[i].transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                }
            }


            // While a search is active, the battle button keeps its search color whichever button
            // is selected.
            if (pnl_FindBattle_PopUp.isBattleFind)
            {
                ((UILabel)button_list[4].transform.FindChild("Label").GetComponent<UILabel>()).text = "[FFCC00]" + button_name_list[4] + "[-]";
                ((UILabel)button_list[4].transform.FindChild("Label").GetComponent<UILabel>()).font = helios_18;
                ((UILabel)button_list[4].transform.FindChild("Label").GetComponent<UILabel>()).MakePixelPerfect();

                if ((bool)button_list[4].transform.FindChild("Label").GetComponent<FontResizer>())
                {
                    button_list[4].transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                }
            }


            // At i == 0 the main button is restyled again, after the selected or normal style was
            // applied, so its own tag always wins.
            if (i == 0)
            {
                ((UILabel)button_list[0].transform.FindChild("Label").GetComponent<UILabel>()).text = "[ffc947]" + button_name_list[0] + "[-]";
                ((UILabel)button_list[0].transform.FindChild("Label").GetComponent<UILabel>()).font = helios_18b;
                ((UILabel)button_list[0].transform.FindChild("Label").GetComponent<UILabel>()).MakePixelPerfect();

                if ((bool)button_list[0].transform.FindChild("Label").GetComponent<FontResizer>())
                {
                    button_list[0].transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                }
            }
        }
    }

    /// <summary>
    /// Does the same styling keyed by array index. When id equals last_button_color_set, the call
    /// does nothing, even if button_name_list changed in the meantime. Update calls it every frame,
    /// so repeated calls cost only the comparison. SetButtonCollorTime is the variant that always
    /// redraws.
    /// </summary>
    public static void SetButtonCollor(int id)
    {
        if (last_button_color_set != id)
        {
            last_button_color_set = id;
            //bef8ae color_yel
            //ffc947 color_org

            for (int i = 0; i < button_list.Length; i++)
            {
                UILabel lab = ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>());

                if (id == i)
                {   //Set Yel
                    ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).text = "[bef8ae]" + button_name_list[i] + "[-]";
                    ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).font = helios_18b;
                    ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).MakePixelPerfect();

                   if( (bool)button_list[i].transform.FindChild("Label").GetComponent<FontResizer>())
                   {
                    button_list[i].transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                   }

                }
                else
                {
                    ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).text = "[48ae2e]" + button_name_list[i] + "[-]";
                    ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).font = helios_18;
                    ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).MakePixelPerfect();

                    if ((bool)button_list[i].transform.FindChild("Label").GetComponent<FontResizer>())
                    {
                        button_list[i].transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                    }
                }


                if (pnl_FindBattle_PopUp.isBattleFind)
                {
                    ((UILabel)button_list[4].transform.FindChild("Label").GetComponent<UILabel>()).text = "[FFCC00]" + button_name_list[4] + "[-]";
                    ((UILabel)button_list[4].transform.FindChild("Label").GetComponent<UILabel>()).font = helios_18;
                    ((UILabel)button_list[4].transform.FindChild("Label").GetComponent<UILabel>()).MakePixelPerfect();

                    if ((bool)button_list[4].transform.FindChild("Label").GetComponent<FontResizer>())
                    {
                        button_list[4].transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                    }
                }


                if (i == 0)
                {
                    ((UILabel)button_list[0].transform.FindChild("Label").GetComponent<UILabel>()).text = "[ffc947]" + button_name_list[0] + "[-]";
                    ((UILabel)button_list[0].transform.FindChild("Label").GetComponent<UILabel>()).font = helios_18b;
                    ((UILabel)button_list[0].transform.FindChild("Label").GetComponent<UILabel>()).MakePixelPerfect();

                    if ((bool)button_list[0].transform.FindChild("Label").GetComponent<FontResizer>())
                    {
                        button_list[0].transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Always redraws and records id, with no early exit. Unlike the other overloads, it has no
    /// final step that forces index 0 into its own style, so b_main gets the selected or normal
    /// style like any other button.
    /// </summary>
    public static void SetButtonCollorTime(int id)
    {
        last_button_color_set = id;
            //bef8ae color_yel
            //ffc947 color_org

            for (int i = 0; i < button_list.Length; i++)
            {
                UILabel lab = ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>());

                if (id == i)
                {   //Set Yel
                    ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).text = "[bef8ae]" + button_name_list[i] + "[-]";
                    ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).font = helios_18b;
                    ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).MakePixelPerfect();

                    if ((bool)button_list[i].transform.FindChild("Label").GetComponent<FontResizer>())
                    {
                        button_list[i].transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                    }
                }
                else
                {
                    ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).text = "[48ae2e]" + button_name_list[i] + "[-]";
                    ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).font = helios_18;
                    ((UILabel)button_list[i].transform.FindChild("Label").GetComponent<UILabel>()).MakePixelPerfect();

                    if ((bool)button_list[i].transform.FindChild("Label").GetComponent<FontResizer>())
                    {
                        button_list[i].transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                    }
                }


                if (pnl_FindBattle_PopUp.isBattleFind)
                {
                    ((UILabel)button_list[4].transform.FindChild("Label").GetComponent<UILabel>()).text = "[FFCC00]" + button_name_list[4] + "[-]";
                    ((UILabel)button_list[4].transform.FindChild("Label").GetComponent<UILabel>()).font = helios_18;
                    ((UILabel)button_list[4].transform.FindChild("Label").GetComponent<UILabel>()).MakePixelPerfect();

                    if ((bool)button_list[4].transform.FindChild("Label").GetComponent<FontResizer>())
                    {
                        button_list[4].transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                    }
                }
            }
    }

    /// <summary>
    /// Shows status 1 and highlights index 1 (b_barracks). It then raises the flag so that Update
    /// starts rendering the countdown on the battle button.
    /// </summary>
    public static void RedyToFarmBattlePlayer()
    {
        InterfaseManager.ChangMenuStatus(1);
        SetButtonCollor(1);
        start_farm_battle = true;
    }

    /// <summary>
    /// Once the flag is cleared, the next Update restores the search or battle caption on button 4
    /// as soon as that text differs.
    /// </summary>
    public static void BeckToFindState()
    {
        start_farm_battle = false;
    }


    /// <summary>
    /// t is in seconds. Building a DateTime from the span's ticks lets "mm:ss" print minutes and
    /// seconds. For example, t = 75 gives "01:15". Hours are not printed, so 3675 also gives
    /// "01:15". Nothing happens unless a farm battle is pending.
    /// </summary>
    public static void ReupdateLoadFarmBattleTime(int t)
    {
        if (start_farm_battle)
        {
            ts = TimeSpan.FromSeconds(t);
            DateTime dtDateTime = new DateTime(ts.Ticks);
            button_name_list[4] = dtDateTime.ToString("mm:ss");
            SetButtonCollorTime(4);

            // When the countdown reaches 1, the same request as a battle-button click is sent
            // without user input.
            if (t == 1)
            {
                ServerInit.photonServer.FarmRequestAnsver(55);
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        // Re-renders the stored ts into entry 4 each frame. Because SetButtonCollor(int) skips an
        // unchanged index, the visible label mostly changes through SetButtonCollorTime calls from
        // ReupdateLoadFarmBattleTime.
        if (start_farm_battle)
        {
            DateTime dtDateTime = new DateTime(ts.Ticks);
            button_name_list[4] = dtDateTime.ToString("mm:ss");
            SetButtonCollor(4);
        }
        else
        {
            // During a search, the dots animate, and the base caption is switched to the search
            // text once, when it differs.
            if (pnl_FindBattle_PopUp.isBattleFind)
            {
                AnimatedText();

                if (button_name_list[4] != Localizer.GetText("global.find_battle_text"))
                {
                    button_name_list[4] = Localizer.GetText("global.find_battle_text");
                    SetButtonCollor(4);
                }
            }
            else
            {
                // When idle, the battle caption is restored only if entry 4 holds other text, so
                // most frames cost just a comparison.
                if (button_name_list[4] != Localizer.GetText("global.battle_text"))
                {
                    l_battle_text.text = Localizer.GetText("global.battle_text");
                    button_name_list[4] = Localizer.GetText("global.battle_text");
                    SetButtonCollor(4);
                }
            }
        }
    }

    /// <summary>
    /// Writes straight to the battle label with dots on both sides of the search text. The isDo
    /// flag limits updates to one per WaitAndDo delay.
    /// </summary>
    public void AnimatedText()
    {
        if (!isDo)
        {
            isDo = true;
            // GrtCurentPoint is called with false first and true second, so both sides get the
            // same number of dots before the counter advances.
            l_battle_text.text = "[FFCC00]" + GrtCurentPoint(false) + Localizer.GetText("global.find_battle_text") + GrtCurentPoint(true) + "[-]";
            StartCoroutine(WaitAndDo());
        }
    }

    public IEnumerator WaitAndDo()
    {
        yield return new WaitForSeconds(0.4f);
        isDo = false;
    }

    /// <summary>
    /// Returns id_tex dots. With st true, the counter then advances, and any value above 4 wraps
    /// back to 1. For example, at id_tex 4 both calls return "....", and the counter goes 5 and
    /// then 1.
    /// </summary>
    public string GrtCurentPoint(bool st)
    {
        string text = string.Empty;

        for (int i = 0; i < id_tex; i++)
        {
            text += ".";
        }

        if (st)
        {
            id_tex++;
        }

        if (id_tex > 4)
        {
            id_tex = 1;
        }

        return text;
    }

}

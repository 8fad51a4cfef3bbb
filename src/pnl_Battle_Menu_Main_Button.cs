/*
 * Drives a battle menu panel with six level-range buttons and four category buttons, all wired to
 * one click handler in Start. A range click works only when it is not the room already stored in
 * player_lvl_room and PlayerManager.IsCharOnDiapazon accepts its bounds. It then writes the bounds
 * to InterfaseManager.diapazon, stores the 1-based room number, passes that number to the Photon
 * server object, reloads the server list, restyles the buttons and raises NewDiapazonSetEvent. A
 * category click puts the matching pnl_Battle_Menu panel at the origin, moves the other three to x
 * = -2000 and restyles the category buttons. The static curent_set and curent_set_cat expose the
 * selection to other components, and Start must run before any click because it fills the button
 * fields and lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRADELOR.Events;
using Holoville.HOTween;
using Utilit;
using Manager;

public class pnl_Battle_Menu_Main_Button : MonoBehaviour
{
	/// <summary>
	/// Category buttons in the order Trening, One_Battle, Team_Battle, Ferm_Battle; a button's
	/// index here is the id ReupdateCatButton takes and the value stored in curent_set_cat.
	/// </summary>
	public List<GameObject> categotyList;
    /// <summary>
    /// Range buttons B_D_1 to B_D_6 in order; index 0 to 5 is the id ReupdateDiapazonButton takes,
    /// one less than the room number the click handler stores.
    /// </summary>
    public List<GameObject> diapazonList;
	/// <summary>
	/// Label fonts: helios_22 and helios_25b for unselected and selected category buttons,
	/// helios_16 and helios_18b for unselected and selected range buttons.
	/// </summary>
	public UIFont helios_22;
    public UIFont helios_25b;
    public UIFont helios_16;
    public UIFont helios_18b;
    /// <summary>
    /// Raised with null sender and null args after a range change has been stored and the buttons
    /// restyled, so handlers such as pnl_Battle_Stat_Counetr.StatUpdate already see the new
    /// curent_set.
    /// </summary>
    public static event EventHandler NewDiapazonSetEvent;

    private BasicControl d_1;
    private BasicControl d_2;
    private BasicControl d_3;
    private BasicControl d_4;
    private BasicControl d_5;
    private BasicControl d_6;
    private BasicControl cat_1;
    private BasicControl cat_2;
    private BasicControl cat_3;
    private BasicControl cat_4;   
    /// <summary>
    /// Background colours of the first category button and the first range button, read once in
    /// Start.
    /// </summary>
    private Color becap_color;
    private Color becap_color_2;
    /// <summary>
    /// Index of the selected category in categotyList, set by ReupdateCatButton; starts at 1,
    /// matching the One_Battle selection Start makes.
    /// </summary>
    public static int curent_set_cat = 1;
    /// <summary>
    /// Holds the instance whose Start ran last.
    /// </summary>
    public static pnl_Battle_Menu_Main_Button pbmmb;
	/// <summary>
	/// 0-based index of the selected range button, set by ReupdateDiapazonButton; readers add 1 to
	/// get the room number, so clicking B_D_3 stores room 3 and curent_set 2.
	/// </summary>
	public static int curent_set = 0; 

	void Start () {
        pbmmb = this;
        // Replaces any lists assigned in the Inspector with empty ones, so both lists hold only
        // the children found below, in the order they are added.
        categotyList = new List<GameObject>();
	    diapazonList = new List<GameObject>();

        // Each child is looked up by name; if a name is missing, FindChild returns null and the
        // GetComponent call throws, which stops Start before the later buttons are wired.
        d_1 = (BasicControl)transform.FindChild("B_D_1").GetComponent("BasicControl");
        d_1.addEventListener("button_click", ButtonClickHandler);
        
        d_2 = (BasicControl)transform.FindChild("B_D_2").GetComponent("BasicControl");
        d_2.addEventListener("button_click", ButtonClickHandler);
        
        d_3 = (BasicControl)transform.FindChild("B_D_3").GetComponent("BasicControl");
        d_3.addEventListener("button_click", ButtonClickHandler);
        
        d_4 = (BasicControl)transform.FindChild("B_D_4").GetComponent("BasicControl");
        d_4.addEventListener("button_click", ButtonClickHandler);
        
        d_5 = (BasicControl)transform.FindChild("B_D_5").GetComponent("BasicControl");
        d_5.addEventListener("button_click", ButtonClickHandler);
        
        d_6 = (BasicControl)transform.FindChild("B_D_6").GetComponent("BasicControl");
        d_6.addEventListener("button_click", ButtonClickHandler);

        // The add order defines the ids: B_D_1 is index 0 and B_D_6 is index 5.
        diapazonList.Add(d_1.gameObject);
        diapazonList.Add(d_2.gameObject);
        diapazonList.Add(d_3.gameObject);
        diapazonList.Add(d_4.gameObject);
        diapazonList.Add(d_5.gameObject);
        diapazonList.Add(d_6.gameObject);

        cat_1 = (BasicControl)transform.FindChild("Trening").GetComponent("BasicControl");
        cat_1.addEventListener("button_click", ButtonClickHandler);

        cat_2 = (BasicControl)transform.FindChild("One_Battle").GetComponent("BasicControl");
        cat_2.addEventListener("button_click", ButtonClickHandler);

        cat_3 = (BasicControl)transform.FindChild("Team_Battle").GetComponent("BasicControl");
        cat_3.addEventListener("button_click", ButtonClickHandler);

        cat_4 = (BasicControl)transform.FindChild("Ferm_Battle").GetComponent("BasicControl");
        cat_4.addEventListener("button_click", ButtonClickHandler);

        becap_color = cat_1.transform.FindChild("Background").GetComponent<UISprite>().color;
        becap_color_2 = d_1.transform.FindChild("Background").GetComponent<UISprite>().color;

        categotyList.Add (cat_1.gameObject);
        categotyList.Add(cat_2.gameObject);
        categotyList.Add(cat_3.gameObject);
        categotyList.Add(cat_4.gameObject);

        // Only the One_Battle panel is placed here; the other three keep their scene positions
        // until a category is clicked, and ReupdateCatButton(1) below highlights the matching
        // button.
        pnl_Battle_Menu.t_OneBattle.localPosition = new Vector3(0f, 0f, 0f);
        // Styles range button 0 as selected and sets curent_set to 0, without touching
        // player_lvl_room or the server.
        ReupdateDiapazonButton(0);
		ReupdateCatButton(1);
	}

	/// <summary>
	/// Restyles every category button by its list index. The one equal to catId gets the
	/// bt_y_button sprite, a dark label colour and helios_25b; the rest get bt_dp_none, a green
	/// colour and helios_22. An id outside 0 to 3 leaves all four unselected but is still stored in
	/// curent_set_cat.
	/// </summary>
	void ReupdateCatButton(int catId)
	{
		int i = 0;
		curent_set_cat = catId;
		foreach(GameObject g in categotyList)
		{
			if(i == catId)
			{
				g.transform.FindChild ("Background").GetComponent<UISprite>().spriteName = "bt_y_button";
				// The text comes from a localizer key built from the object name, so Team_Battle
				// gives global.btl_menu_Team_Battle, wrapped in an NGUI colour tag that [-]
				// closes.
				g.transform.FindChild ("Label").GetComponent<UILabel>().text = "[7a4001]"+ Localizer.GetText("global.btl_menu_"+g.name)+ "[-]";
                g.transform.FindChild("Label").GetComponent<UILabel>().font = helios_25b;
                // MakePixelPerfect after the font swap resizes the label to the new font before
                // the optional FontResizer adjusts it.
                g.transform.FindChild("Label").GetComponent<UILabel>().MakePixelPerfect();
                // FontResizer is optional; the Unity object bool check skips Resize when the label
                // has none.
                if (g.transform.FindChild("Label").GetComponent<FontResizer>())
                {
                    g.transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                }

			}
			else
			{
				g.transform.FindChild ("Background").GetComponent<UISprite>().spriteName = "bt_dp_none";
                g.transform.FindChild("Label").GetComponent<UILabel>().text = "[6ab24e]" + Localizer.GetText("global.btl_menu_" + g.name) + "[-]";
                g.transform.FindChild("Label").GetComponent<UILabel>().font = helios_22;
				g.transform.FindChild ("Label").GetComponent<UILabel>().MakePixelPerfect();
                if (g.transform.FindChild("Label").GetComponent<FontResizer>())
                {
                    g.transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                }
			}
			
			
			i++;
		}
	}

	/// <summary>
	/// Same pattern for range buttons: index dId gets the bt_db_check sprite, helios_18b and a
	/// light colour on both Label and Label2, while the others get bt_dp_none, helios_16 and a
	/// green colour. Each button needs Label and Label2 children.
	/// </summary>
	void ReupdateDiapazonButton(int dId)
	{
        curent_set = dId;
        int i = 0;
        foreach (GameObject g in diapazonList)
        {
            if (i == dId)
            {
                g.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "bt_db_check";
                g.transform.FindChild("Label").GetComponent<UILabel>().font = helios_18b;
                g.transform.FindChild("Label").GetComponent<UILabel>().MakePixelPerfect();
                g.transform.FindChild("Label").GetComponent<UILabel>().color = new Color32(233, 251, 199, 255);
                g.transform.FindChild("Label2").GetComponent<UILabel>().color = new Color32(233, 251, 199, 255);
                if (g.transform.FindChild("Label").GetComponent<FontResizer>())
                {
                    g.transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                }
            }
            else
            {
                g.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "bt_dp_none";
                g.transform.FindChild("Label").GetComponent<UILabel>().font = helios_16;
                g.transform.FindChild("Label").GetComponent<UILabel>().MakePixelPerfect();
                g.transform.FindChild("Label").GetComponent<UILabel>().color = new Color32(166, 239, 158, 255);
                g.transform.FindChild("Label2").GetComponent<UILabel>().color = new Color32(166, 239, 158, 255);
                if (g.transform.FindChild("Label").GetComponent<FontResizer>())
                {
                    g.transform.FindChild("Label").GetComponent<FontResizer>().Resize();
                }
            }


            i++;
        }
	}

	/// <summary>
	/// Compares the sender against every stored button in turn; a sender that matches none of them
	/// passes through with no effect.
	/// </summary>
	void ButtonClickHandler(object target, EventArgs args)
	{	
		if(target == d_1)
		{
            // Clicking the range that is already the stored room does nothing. Otherwise the
            // change happens only when IsCharOnDiapazon accepts levels 1 to 5, and a refusal shows
            // the global.no_char_on_dizn message and changes nothing.
            if (Manager.PlayerManager._PlayerData.player_lvl_room != 1)
            {
                if (PlayerManager.IsCharOnDiapazon(1, 5))
                {
                    // Order matters: diapazon, room and server range are stored before the list
                    // reload and the restyle, and the event fires last so listeners read the
                    // updated curent_set.
                    InterfaseManager.diapazon = new int[2] { 1, 5 };
                    Manager.PlayerManager._PlayerData.player_lvl_room = 1;
                    ServerInit.photonServer.SetCurentDiapazone(1);
                    InterfaseManager.ReloadServerListData();
                    ReupdateDiapazonButton(0);

                    if (NewDiapazonSetEvent != null)
                    {
                        NewDiapazonSetEvent(null, null);
                    }
                }
                else
                {
                    InterfaseManager.ShowServerMsg2("global.no_char_on_dizn");
                }
            }
		}
		
		// The remaining range branches repeat this with rooms 2 to 6 and bounds 6-10, 11-15,
		// 16-25, 26-40 and 41-50, passing the room number minus one to ReupdateDiapazonButton.
		if(target == d_2)
		{
            if (Manager.PlayerManager._PlayerData.player_lvl_room != 2)
            {
                if (PlayerManager.IsCharOnDiapazon(6, 10))
                {
                    InterfaseManager.diapazon = new int[2] { 6, 10 };
                    Manager.PlayerManager._PlayerData.player_lvl_room = 2;
                    ServerInit.photonServer.SetCurentDiapazone(2);
                    InterfaseManager.ReloadServerListData();
                    ReupdateDiapazonButton(1);
                    if (NewDiapazonSetEvent != null)
                    {
                        NewDiapazonSetEvent(null, null);
                    }
                }
                else
                {
                    InterfaseManager.ShowServerMsg2("global.no_char_on_dizn");
                }
            }
		}

        if (target == d_3)
        {
            if (Manager.PlayerManager._PlayerData.player_lvl_room != 3)
            {
                if (PlayerManager.IsCharOnDiapazon(11, 15))
                {
                    InterfaseManager.diapazon = new int[2] { 11, 15 };
                    Manager.PlayerManager._PlayerData.player_lvl_room = 3;
                    ServerInit.photonServer.SetCurentDiapazone(3);
                    InterfaseManager.ReloadServerListData();
                    ReupdateDiapazonButton(2);
                    if (NewDiapazonSetEvent != null)
                    {
                        NewDiapazonSetEvent(null, null);
                    }
                }
                else
                {
                    InterfaseManager.ShowServerMsg2("global.no_char_on_dizn");
                }
            }
        }
        if (target == d_4)
        {
            if (Manager.PlayerManager._PlayerData.player_lvl_room != 4)
            {
                if (PlayerManager.IsCharOnDiapazon(16, 25))
                {
                    InterfaseManager.diapazon = new int[2] { 16, 25 };
                    Manager.PlayerManager._PlayerData.player_lvl_room = 4;
                    ServerInit.photonServer.SetCurentDiapazone(4);
                    InterfaseManager.ReloadServerListData();
                    ReupdateDiapazonButton(3);
                    if (NewDiapazonSetEvent != null)
                    {
                        NewDiapazonSetEvent(null, null);
                    }
                }
                else
                {
                    InterfaseManager.ShowServerMsg2("global.no_char_on_dizn");
                }
            }
        }
        if (target == d_5)
        {
            if (Manager.PlayerManager._PlayerData.player_lvl_room != 5)
            {
                if (PlayerManager.IsCharOnDiapazon(26, 40))
                {
                    InterfaseManager.diapazon = new int[2] { 26, 40 };
                    Manager.PlayerManager._PlayerData.player_lvl_room = 5;
                    ServerInit.photonServer.SetCurentDiapazone(5);
                    InterfaseManager.ReloadServerListData();
                    ReupdateDiapazonButton(4);
                    if (NewDiapazonSetEvent != null)
                    {
                        NewDiapazonSetEvent(null, null);
                    }
                }
                else
                {
                    InterfaseManager.ShowServerMsg2("global.no_char_on_dizn");
                }
            }
        }
        if (target == d_6)
        {
            if (Manager.PlayerManager._PlayerData.player_lvl_room != 6)
            {
                if (PlayerManager.IsCharOnDiapazon(41, 50))
                {
                    InterfaseManager.diapazon = new int[2] { 41, 50 };
                    Manager.PlayerManager._PlayerData.player_lvl_room = 6;
                    ServerInit.photonServer.SetCurentDiapazone(6);
                    InterfaseManager.ReloadServerListData();
                    ReupdateDiapazonButton(5);
                    if (NewDiapazonSetEvent != null)
                    {
                        NewDiapazonSetEvent(null, null);
                    }
                }
                else
                {
                    InterfaseManager.ShowServerMsg2("global.no_char_on_dizn");
                }
            }
        }

        
        // In each category branch the chosen panel goes to the origin and the other three go to x
        // = -2000; ReupdateCatButton then gets the 0-based index, so cat_1 is 0 and cat_4 is 3.
        if (target == cat_1)
        {
            pnl_Battle_Menu.t_Trening.localPosition = new Vector3(0f, 0f, 0f);
            pnl_Battle_Menu.t_OneBattle.localPosition = new Vector3(-2000f, 0f, 0f);
            pnl_Battle_Menu.t_TeamBattle.localPosition = new Vector3(-2000f, 0f, 0f);
            pnl_Battle_Menu.t_Farm.localPosition = new Vector3(-2000f, 0f, 0f);
            ReupdateCatButton(0);
        }

        if (target == cat_2)
        {
            pnl_Battle_Menu.t_Trening.localPosition = new Vector3(-2000f, 0f, 0f);
            pnl_Battle_Menu.t_OneBattle.localPosition = new Vector3(0, 0f, 0f);
            pnl_Battle_Menu.t_TeamBattle.localPosition = new Vector3(-2000f, 0f, 0f);
            pnl_Battle_Menu.t_Farm.localPosition = new Vector3(-2000f, 0f, 0f);
            ReupdateCatButton(1);
        }

        if (target == cat_3)
        {
            pnl_Battle_Menu.t_Trening.localPosition = new Vector3(-2000f, 0f, 0f);
            pnl_Battle_Menu.t_TeamBattle.localPosition = new Vector3(0f, 0f, 0f);
            pnl_Battle_Menu.t_OneBattle.localPosition = new Vector3(-2000f, 0f, 0f);
            pnl_Battle_Menu.t_Farm.localPosition = new Vector3(-2000f, 0f, 0f);
            ReupdateCatButton(2);
        }

        if (target == cat_4)
        {
            pnl_Battle_Menu.t_Trening.localPosition = new Vector3(-2000f, 0f, 0f);
            pnl_Battle_Menu.t_TeamBattle.localPosition = new Vector3(-2000f, 0f, 0f);
            pnl_Battle_Menu.t_OneBattle.localPosition = new Vector3(-2000f, 0f, 0f);
            pnl_Battle_Menu.t_Farm.localPosition = new Vector3(0f, 0f, 0f);
            ReupdateCatButton(3);
        }
	}

	void Update () {
	
	}
}

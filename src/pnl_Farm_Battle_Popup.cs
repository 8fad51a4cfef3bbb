/*
 * Shows a timed prompt to join a farm battle and lists the player's characters for a level range
 * so that three can be picked. Show puts the panel on screen, starts a 60-second countdown ticked
 * by InvokeRepeating and fills the grid through ShowAllChars. Update reveals the accept button
 * only while exactly three characters are selected. Accepting sends answer 33, while declining or
 * running out of time sends 22; every exit moves the panel off screen and stops the countdown.
 * Start must run before Show, because Show uses the controls Start caches.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Manager;
using Models;
using Utilit;

public class pnl_Farm_Battle_Popup : MonoBehaviour
{
    private BasicControl b_Buy;
    private BasicControl b_Cancel;

    private UILabel l_text;

    private GameObject go_char;
    private List<GameObject> charGo;

    private pnl_MyGrid g_char_grid; 

    /// <summary>
    /// Seconds left on the countdown, reset to 60 by Show and decremented once per tick.
    /// </summary>
    private int time_sec = 60;

    private bool showbutton;

    /// <summary>
    /// Localized template containing %COUNT%, kept so every tick can refresh the selection count.
    /// </summary>
    private string txt;
    void OnEnable()
    {
      
    }

    void OnDisable()
    {
        // Stops the countdown when the panel is disabled.
        CancelInvoke("OneSecTimeRemain");
    }

	void Start ()
	{
        b_Buy = (BasicControl)transform.FindChild("B_Buy").GetComponent("BasicControl");
        b_Buy.addEventListener("button_click", ButtonClickHandler);

        b_Cancel = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
        b_Cancel.addEventListener("button_click", ButtonClickHandler);

	    g_char_grid = (pnl_MyGrid)transform.FindChild("PlayerGrid").GetComponent("pnl_MyGrid");

        go_char = (GameObject)Resources.Load("Pref/Panels/B_Char_FarmBattle", typeof(GameObject));

	    charGo = new List<GameObject>();

        l_text = (UILabel)transform.FindChild("Label").GetComponent("UILabel");

	}
    /// <summary>
    /// Recreates the character buttons for range dp, ordered by ch_exp from highest to lowest. For
    /// example, experience values 500, 1200 and 800 are listed as 1200, 800, 500.
    /// </summary>
    public void ShowAllChars(int dp)
    {
        for (int i = 0; charGo.Count > 0 && i < charGo.Count; i++)
        {
            Destroy(charGo[i].gameObject);
        }
        charGo = new List<GameObject>();

        var chr = PlayerManager.GetSpecialDiapazoneChar(dp);

        chr.Sort(delegate(mdl_Character ply1, mdl_Character ply2)
                {return ply2.ch_exp.CompareTo(ply1.ch_exp);});
        foreach (mdl_Character c in chr)
        {
            // Buttons spawn off screen at x -5000 until the grid lays them out.
            GameObject objNew = (GameObject)Instantiate(go_char, new Vector3(-5000, 0, 0), transform.rotation);
            charGo.Add(objNew);
            objNew.transform.parent = g_char_grid.transform;
            objNew.transform.localScale = new Vector3(1, 1, 1);
            objNew.GetComponent<pnl_Char_FarmBattle>().Init(c);
        }

        g_char_grid.isReposition = true;
    }

    void Update()
    {
        if (PlayerManager._PlayerData.selectedChars != null)
        {
            // Accept is offered only at exactly three selections. Before the list exists, the
            // button keeps whatever state it had.
            if (PlayerManager._PlayerData.selectedChars.Count == 3)
            {
                b_Buy.GetComponent<Show_Hide_Button>().Show();
            }
            else
            {
                b_Buy.GetComponent<Show_Hide_Button>().Hide();
            }
        }
    }

    void ButtonClickHandler(object target, EventArgs args)
    {
        if (target == b_Buy)
        {
            // Accepting answers 33 and sets pnl_LeftMenu.start_farm_battle. The panel is hidden by
            // moving it to x -20000.
            ServerInit.photonServer.FarmRequestAnsver(33);
            CancelInvoke("OneSecTimeRemain");
            transform.localPosition = new Vector3(-20000, 0, 0);
            pnl_LeftMenu.start_farm_battle = true;
            return;
        }
        if (target == b_Cancel)
        {
            // Declining answers 22, the same code that the timeout sends.
            ServerInit.photonServer.FarmRequestAnsver(22);
            CancelInvoke("OneSecTimeRemain");
            transform.localPosition = new Vector3(-20000, 0, 0);
            return;
        }
    }


    public void Show(int dp)
    {
        transform.localPosition = new Vector3(0, 0, -400);
        b_Buy.GetComponent<Show_Hide_Button>().Fade();
        txt = Localizer.GetText("farm.farm_battle_in");
        // %COUNT% shows how many characters are already selected when the popup opens.
        string zam = txt.Replace("%COUNT%", PlayerManager._PlayerData.selectedChars.Count.ToString());
        l_text.text = zam + "\n" + time_sec;


        time_sec = 60;
        // One tick a second on the game loop; a new request starts the count again.
        CancelInvoke("OneSecTimeRemain");
        InvokeRepeating("OneSecTimeRemain", 1f, 1f);
        SoundManager.PlaySound("Sniper_Rifle");
        ShowAllChars(dp);
        PlayerManager.SedDiapazonFromFarmLvl(dp);
    }

    /// <summary>
    /// At zero it declines and hides the popup whatever the selection count, since both branches
    /// do the same thing.
    /// </summary>
    void OneSecTimeRemain()
    {
        // Each tick rewrites the label, so both the selection count and the remaining seconds stay
        // current.
        time_sec--;
        string zam = txt.Replace("%COUNT%", PlayerManager._PlayerData.selectedChars.Count.ToString());
        l_text.text = zam + "\n" + time_sec;

        if (time_sec == 0 && PlayerManager._PlayerData.selectedChars.Count == 3)
        {
            ServerInit.photonServer.FarmRequestAnsver(22);
            transform.localPosition = new Vector3(-20000, 0, 0);
            CancelInvoke("OneSecTimeRemain");
            InterfaseManager.ShowServerMsg2("global.battle_farm_no_time");
        }
        else if (time_sec == 0 && PlayerManager._PlayerData.selectedChars.Count != 3)
        {
            ServerInit.photonServer.FarmRequestAnsver(22);
            transform.localPosition = new Vector3(-20000, 0, 0);
            CancelInvoke("OneSecTimeRemain");
            InterfaseManager.ShowServerMsg2("global.battle_farm_no_time");
        }
    }
}

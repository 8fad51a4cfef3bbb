/*
 * Options menu that closes itself, quits the application, logs out of the account or opens
 * settings. It is shown by moving it to the origin and hidden by moving it to x = -10000. A single
 * click handler tells the four buttons apart by comparing the sender.
 */
using UnityEngine;
using System;

public class pnl_Off_Menu : MonoBehaviour {
    private BasicControl b_close;
    private BasicControl b_exit;
    private BasicControl b_ac;
    private BasicControl b_setting;

    void Start () {
        b_close = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
        b_close.addEventListener ("button_click", ButtonClickHandler);
        b_exit = (BasicControl)transform.FindChild("B_Exit").GetComponent("BasicControl");
        b_exit.addEventListener ("button_click", ButtonClickHandler);
        b_ac = (BasicControl)transform.FindChild("B_Acaunt_Set").GetComponent("BasicControl");
        b_ac.addEventListener("button_click", ButtonClickHandler);
        b_setting = (BasicControl)transform.FindChild("B_Setting").GetComponent("BasicControl");
        b_setting.addEventListener("button_click", ButtonClickHandler);
    }
    private void ButtonClickHandler ( object target, EventArgs args )
    {
        if (target == b_close)
        {
            transform.localPosition = new Vector3(-10000f,0f,-690f);
        }
        else if (target == b_exit)
        {
            // A running opponent search is cancelled on the server with GetFindOponent(0), and its
            // flag is cleared, before the application quits. The account button does the same
            // before logging out.
            if (pnl_FindBattle_PopUp.isBattleFind)
            {
                ServerInit.photonServer.GetFindOponent(0);
                pnl_FindBattle_PopUp.isBattleFind = false;
            }
            Application.Quit();
        }
        else if (target == b_ac)
        {
            if (pnl_FindBattle_PopUp.isBattleFind)
            {
                ServerInit.photonServer.GetFindOponent(0);
                pnl_FindBattle_PopUp.isBattleFind = false;
            }
            ServerInit.photonServer.QuitAccount();
            // The account is quit on the server before the menu scene is loaded.
            Application.LoadLevel("menu");
        }
        else if (target == b_setting)
        {
            InterfaseManager.ShowSetting();
            // The menu moves away after settings are shown, so only the settings stay on screen.
            transform.localPosition = new Vector3(-10000f, 0f, -690f);
        }
    }
    public void Show()
    {
        transform.localPosition = new Vector3(0,0,-690);
    }
    void Update(){}
}

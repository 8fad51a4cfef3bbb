/*
 * Location picker with two buttons. Each sets a level range (1–5 or 6–10) and room 1 or 2 on
 * InterfaseManager, PlayerData and the server. It then raises isShowBatle, switches the menu to
 * status 1 and reloads the server list.
 */
using UnityEngine;
using DRADELOR.Events;
using DRADELOR.JSON;
using System;
using Utilit;
using Manager;

public class pnl_Map : MonoBehaviour
{
    private BasicControl location_1_5;
    private BasicControl location_6_10;

	// Use this for initialization
    void Start()
    {
        location_1_5 = (BasicControl)transform.FindChild("Locations").FindChild("B_Location1").GetComponent("BasicControl");
        location_1_5.addEventListener("button_click", ButtonClickHandler);

        location_6_10 = (BasicControl)transform.FindChild("Locations").FindChild("B_Location2").GetComponent("BasicControl");
        location_6_10.addEventListener("button_click", ButtonClickHandler);
    }

    private void ButtonClickHandler(object target, EventArgs args)
    {
        // Uses the same steps as the left menu's battle button, except that isShowBatle is set and
        // the menu status is 1.
        if (target == location_1_5)
        {
            InterfaseManager.isShowBatle = true;
            InterfaseManager.diapazon = new int[] { 1, 5 };
            PlayerManager._PlayerData.player_lvl_room = 1;
            ServerInit.photonServer.SetCurentDiapazone(1);
            InterfaseManager.ChangMenuStatus(1);
            InterfaseManager.ReloadServerListData();
        }
        else if (target == location_6_10)
        {
            InterfaseManager.isShowBatle = true;
            InterfaseManager.diapazon = new int[] { 6, 10 };
            PlayerManager._PlayerData.player_lvl_room = 2;
            ServerInit.photonServer.SetCurentDiapazone(2);
            InterfaseManager.ChangMenuStatus(1);
            InterfaseManager.ReloadServerListData();
           
        }
    }
}

/*
 * Panel with a close button and a UIGrid for player detail rows; Start resets the shared static
 * flags, creates the lists and loads the CharDetals prefab.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Manager;
using Models;
using Utilit;

public class pnl_Chars_Detals : MonoBehaviour
{
    BasicControl b_close;
    UIGrid g_all_player;
    List<GameObject> playerGO;
    private GameObject player_detals;
    public static string showType = string.Empty;
    public static bool charDetalsShow = false;
    public Dictionary<string, Models.mdl_Player_On_server> plyShowB;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Start()
    {
        charDetalsShow = false;
        showType = string.Empty;
        b_close = transform.FindChild("B_Close").GetComponent<BasicControl>();
        b_close.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        plyShowB = new Dictionary<string, Models.mdl_Player_On_server>();
        g_all_player = transform.FindChild("CutChars").GetComponent<UIGrid>();
        playerGO = new List<GameObject>();
        player_detals = Resources.Load("Pref/Panels/CharDetals", typeof(GameObject)) as GameObject;

    }

    void ButtonClickHandler(object target, EventArgs args)
    {
        if (target == b_close)
        {
            // Closing clears the static charDetalsShow flag and moves the panel to x -5000 instead
            // of disabling it.
            charDetalsShow = false;
            transform.localPosition = new Vector3(-5000, 0, -300);
        }
    }

    public void Show(Dictionary<string, Models.mdl_Player_On_server> plyShow)
    {
    }

    public void ReUpdaeListPlayerDetalsEvent(object sender, System.EventArgs e)
    {
        // Reuses the dictionary kept in plyShowB.
        Show(plyShowB);
    }

    /// <summary>
    /// Waits until the end of the frame before asking the grid to reposition its children.
    /// </summary>
    IEnumerator Reposition()
    {
        yield return new WaitForEndOfFrame();
        g_all_player.repositionNow = true;
    }
}

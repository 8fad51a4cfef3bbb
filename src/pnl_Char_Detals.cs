/*
 * Shows one online player's name, level and status, and lets the user toggle that player's friend
 * and ignore state or open a private chat with them. Init stores the player, fills the label, then
 * runs both refresh handlers directly. While the panel is enabled, the same handlers are
 * subscribed to PlayerManager.PlayerFriendsIgnorUpdateEvent, so button labels and flags follow
 * list changes. The isFriend and isIgnore flags those handlers record decide which value the click
 * handler sends to the server.
 */
using UnityEngine;
using Manager;
using Models;
using Utilit;
using System;

public class pnl_Char_Detals : MonoBehaviour
{
    /// <summary>
    /// The player being shown. Only Init sets it, and both refresh handlers and the click handler
    /// read its name, so Init must run before any of them.
    /// </summary>
    Models.mdl_Player_On_server ply;
    BasicControl b_add_friend, b_add_send_pm, b_add_fight, b_add_ignor;
    UILabel l_player_detals;
    /// <summary>
    /// Set by the refresh handlers to mirror the current ignore and friend lists; the click handler
    /// reads them to pick the value it sends.
    /// </summary>
    bool isIgnore;
    bool isFriend;
    bool isSetVar;

    void Awake()
    {
        // All four buttons share one click handler, which tells them apart by comparing the event
        // target with these fields.
        b_add_friend = transform.FindChild("B_Friend").GetComponent<BasicControl>();
        b_add_friend.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));

        b_add_send_pm = transform.FindChild("B_Privat").GetComponent<BasicControl>();
        b_add_send_pm.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));

        b_add_fight = transform.FindChild("B_Fight").GetComponent<BasicControl>();
        b_add_fight.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));

        b_add_ignor = transform.FindChild("B_Ignor").GetComponent<BasicControl>();
        b_add_ignor.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));

        l_player_detals = transform.FindChild("detals").GetComponent<UILabel>();
    }

    void OnEnable()
    {
        // Both handlers listen to one event, which covers friend and ignore changes together.
        // OnDisable removes equal delegates, so a disabled panel stops refreshing.
        Manager.PlayerManager.PlayerFriendsIgnorUpdateEvent +=new EventHandler(ReInitIgnorEvent);
        Manager.PlayerManager.PlayerFriendsIgnorUpdateEvent +=new EventHandler(ReInitFriendsEvent);
       
    }

    void OnDisable()
    {
        Manager.PlayerManager.PlayerFriendsIgnorUpdateEvent -=new EventHandler(ReInitIgnorEvent);
        Manager.PlayerManager.PlayerFriendsIgnorUpdateEvent -=new EventHandler(ReInitFriendsEvent);
    }

    public void Init(mdl_Player_On_server p)
    {
        ply = p;
       l_player_detals.text = ply.name+" ("+ply.level+") status - "+ply.player_status;
        // Calling the handlers directly with null arguments makes the labels match the lists at
        // once, without waiting for the next update event.
        ReInitIgnorEvent(null,null);
       ReInitFriendsEvent(null, null);
    }

    void ReInitIgnorEvent(object sender, System.EventArgs e)
    {
        
        // The label text and the flag both follow PlayerManager.IsIgnoreCompare for the current
        // name.
        if (Manager.PlayerManager.IsIgnoreCompare(ply.name))
        {
            b_add_ignor.transform.FindChild("Label").GetComponent<UILabel>().text = Localizer.GetText("global.quit_ignor");
            isIgnore = true;
        }
        else
        {
            b_add_ignor.transform.FindChild("Label").GetComponent<UILabel>().text = Localizer.GetText("global.to_ignor");
            isIgnore = false;
        }
    }
    void ReInitFriendsEvent(object sender, System.EventArgs e)
    {

        if (Manager.PlayerManager.IsFriendsCompare(ply.name))
        {
            b_add_friend.transform.FindChild("Label").GetComponent<UILabel>().text = Localizer.GetText("global.quit_friend");
            isFriend = true;
        }
        else
        {
            b_add_friend.transform.FindChild("Label").GetComponent<UILabel>().text = Localizer.GetText("global.to_friend");
            isFriend = false;
        }
    }

    void ButtonClickHandler(object target, EventArgs args)
    {
        
        if (target == b_add_friend)
        {
            // Sends -1 when the player is not yet a friend and 1 when they are, so one button both
            // adds and removes. The label changes only when the update event arrives.
            if (!isFriend)
            {
                ServerInit.photonServer.SetPlayerToFriends(-1, ply.name);
            }
            else
            {
                ServerInit.photonServer.SetPlayerToFriends(1, ply.name);
            }
        }
        else if (target == b_add_send_pm)
        {
            // Only sets static fields on pnl_Chat: the target name, chat number 99 and the reload
            // flag.
            pnl_Chat.selectedPlayerName = ply.name;
            pnl_Chat.curentChat = 99;
            pnl_Chat.reload = true;
        }
        else if (target == b_add_fight)
        {
        }
        else if (target == b_add_ignor)
        {
            // Same pattern as the friend button: -1 when not ignored, 1 when already ignored.
            if (!isIgnore)
            {
                ServerInit.photonServer.SetPlayerToIgnor(-1, ply.name);
            }
            else
            {
                ServerInit.photonServer.SetPlayerToIgnor(1, ply.name);
            }
        }
    }
}

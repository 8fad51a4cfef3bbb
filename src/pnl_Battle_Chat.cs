/*
 * Battle chat panel with three tabs (all, team, battle) whose state is static: the last 30
 * messages in chat_text, the selected tab in curent_type and the UI references set in Start.
 * Incoming messages enter through SetChat, which stores the message and rebuilds the label. Tab
 * buttons change curent_type and call ReUpdateChat, which restyles the buttons and rebuilds the
 * label the same way. Text is sent from the send button or the Return key, and Update shows or
 * hides the panel from a setting. Both static methods need Start to have run.
 */
using System;
using System.Collections.Generic;
using Models;
using UnityEngine;
using Manager;

public class pnl_Battle_Chat : MonoBehaviour
{
    private const int TYPE_ALL = 0;
    private const int TYPE_TEAM = 1;
    private const int TYPE_BATTLE = 2;
    public static UILabel text;
    public static UIInput input;
    private static BasicControl b_send;
    private static BasicControl b_all;
    private static BasicControl b_team;
    private static BasicControl b_battle;
    /// <summary>
    /// Null until Start runs; each Start replaces it with an empty list, dropping earlier messages.
    /// </summary>
    public static List<mdl_Battle_Chat> chat_text = null;
    /// <summary>
    /// Not reset by Start, so the selected tab carries over to a new panel instance.
    /// </summary>
    private static int curent_type = 0;
	void Start () 
    {
        chat_text = new List<mdl_Battle_Chat>();
        text = (UILabel)transform.FindChild("l_chat").FindChild("Label").GetComponent("UILabel");
        input = (UIInput) transform.FindChild("Input").GetComponent("UIInput");
        b_send = (BasicControl)transform.FindChild("b_Send").GetComponent("BasicControl");
        b_send.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_all = (BasicControl)transform.FindChild("b_all").GetComponent("BasicControl");
        b_all.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_team = (BasicControl)transform.FindChild("b_team").GetComponent("BasicControl");
        b_team.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_battle = (BasicControl)transform.FindChild("b_battle").GetComponent("BasicControl");
        b_battle.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));

	    // Sets the tab sprites for the current tab and renders the still empty history.
	    ReUpdateChat();

	}
    void ButtonClickHandler(object target, EventArgs args)
    {
        if (target == b_send)
	    {
            // Empty input is ignored. Sending does not touch chat_text; the list changes only
            // through SetChat.
            if (input.text != string.Empty)
            {
                int p_t = curent_type;
                // The battle tab has no send channel of its own: text typed there goes out as type
                // 0.
                if (curent_type == TYPE_BATTLE)
                {
                    p_t = TYPE_ALL;
                }
                ServerInit.photonServer.SendBattleChatMsg(p_t, input.text);
                input.text = string.Empty;
            }
        }
        else if (target == b_all)
        {
            curent_type = TYPE_ALL;
            ReUpdateChat();   
        }
        else if (target == b_team)
        {
            curent_type = TYPE_TEAM;
            ReUpdateChat();
        }
        else if (target == b_battle)
        {
            curent_type = TYPE_BATTLE;
            ReUpdateChat();
        }
    }

    public static void SetChat(mdl_Battle_Chat b_chat_msg)
    {
        // chat_text holds at most 30 messages: at 30, the oldest message at index 0 is dropped
        // before the new one is added.
        if(chat_text.Count < 30)
        {
            chat_text.Add(b_chat_msg);
        }
        else
        {
            chat_text.RemoveAt(0);
            chat_text.Add(b_chat_msg);
        }

        if (Application.loadedLevelName != "TrenningZone")
        {
            var t_color = ControlManager.mapManager.myTeamColor;
            var t_or_col = ControlManager.mapManager.OtheTeamColor;
            string color = string.Empty;
            string o_color = string.Empty;
            // Own-team and other-team names get opposite color tags; if myTeamColor is neither
            // yellow nor blue, both tags stay empty and lines keep the label's default color.
            if (t_color == Color.yellow)
            {
                color = "[ffff0e]";
                o_color = "[5ceaff]";
            }
            else if (t_color == Color.blue)
            {
                color = "[5ceaff]";
                o_color = "[ffff0e]";
            }
            text.text = string.Empty;
            foreach (mdl_Battle_Chat msg in chat_text)
            {
                // Only messages whose type equals the selected tab are listed, so the battle tab
                // shows only type 2 messages.
                if (msg.type == curent_type)
                {
                    bool end = false;
                    // A sender counts as own team if any character in MapManager_v2.mapCharDic has
                    // that player name and is on MapManager_v2.youTeam; names that are not found
                    // get the other-team color.
                    foreach (mdl_Character chrs in MapManager_v2.mapCharDic.Values)
                    {
                        if (chrs._PlayerName == msg.send_name && chrs.playerTeam == MapManager_v2.youTeam)
                        {
                            end = true; break;
                        }
                    }

                    if (end)
                    {
                        // The [-] tag ends the NGUI color started by the prefix.
                        text.text += color + msg.send_name + ": " + msg.msg + "[-]\n";
                    }
                    else
                    {
                        text.text += o_color + msg.send_name + ": " + msg.msg + "[-]\n";
                    }
                }
            }   
        }
        else
        {
            // In the training zone team colors are not used, and every line gets the same tag the
            // yellow team uses for its own names.
            text.text = string.Empty;
            foreach (mdl_Battle_Chat msg in chat_text)
            {
                if (msg.type == curent_type)
                {
                    text.text += "[ffff0e]" + msg.send_name + ": " + msg.msg + "[-]\n";
                }
            }
        }
    }

    /// <summary>
    /// Called from Start and on each tab change; it restyles the tab buttons, then rebuilds the
    /// label with the same rules as SetChat, without adding a message.
    /// </summary>
    public static void ReUpdateChat()
    {
        // The selected tab's background becomes "button_chat_check" and the other two become
        // "button_chat_none"; any other curent_type leaves the sprites unchanged.
        if(curent_type == TYPE_ALL)
        {
            b_all.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "button_chat_check";
            b_team.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "button_chat_none";
            b_battle.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "button_chat_none";
        }
        else if (curent_type == TYPE_TEAM)
        {
            b_team.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "button_chat_check";
            b_all.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "button_chat_none";
            b_battle.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "button_chat_none";
        }
        else if (curent_type == TYPE_BATTLE)
        {
            b_battle.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "button_chat_check";
            b_team.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "button_chat_none";
            b_all.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "button_chat_none";
        }

        if(Application.loadedLevelName != "TrenningZone")
        {
            var t_color = ControlManager.mapManager.myTeamColor;
            var t_or_col = ControlManager.mapManager.OtheTeamColor;
            string color = string.Empty;
            string o_color = string.Empty;
            if (t_color == Color.yellow)
            {
                color = "[ffff0e]";
                o_color = "[5ceaff]";
            }
            else if (t_color == Color.blue)
            {
                color = "[5ceaff]";
                o_color = "[ffff0e]";
            }
            text.text = string.Empty;
            foreach (mdl_Battle_Chat msg in chat_text)
            {
                if (msg.type == curent_type)
                {
                    bool end = false;
                    foreach (mdl_Character chrs in MapManager_v2.mapCharDic.Values)
                    {
                        if(chrs._PlayerName == msg.send_name && chrs.playerTeam == MapManager_v2.youTeam)
                        {
                            end = true;break;
                        }
                    }

                    if(end)
                    {
                        text.text += color + msg.send_name + ": " + msg.msg + "[-]\n";
                    }
                    else
                    {
                        text.text += o_color + msg.send_name + ": " + msg.msg + "[-]\n";
                    }
                }
            }
        }
        else
        {
            text.text = string.Empty;
            foreach (mdl_Battle_Chat msg in chat_text)
            {
                if (msg.type == curent_type)
                {
                    text.text += "[ffff0e]" + msg.send_name + ": " + msg.msg + "[-]\n";
                }
            }
        }
    }

    private static List<mdl_Battle_Chat> GetReversChat()
    {
        List<mdl_Battle_Chat> reverseList = new List<mdl_Battle_Chat>();

        foreach (mdl_Battle_Chat msg in chat_text)
        {
            reverseList.Add(msg);
        }
        return reverseList;
    }

    void Update()
    {
        // A Curent_Batle_Chat of 0 hides the panel by moving it to x -10000, and any other value
        // puts it at the origin; this is rechecked every frame.
        if(SettingManager.Curent_Batle_Chat == 0)
        {
            transform.localPosition = new Vector3(-10000, 0, 0);
        }
        else
        {
            transform.localPosition = new Vector3(0, 0, 0);
        }
    }
    void OnGUI()
    {
        // OnGUI can run several times per frame for different events; requiring a KeyDown event
        // sends once per press of Return.
        if (Event.current.keyCode == KeyCode.Return && Event.current.type == EventType.KeyDown)
        {
            // Return sends only while the input field has focus and holds text, using the same
            // channel rule as the send button.
            if (input.selected && input.text != string.Empty)
            {
                int p_t = curent_type;
                if (curent_type == TYPE_BATTLE)
                {
                    p_t = TYPE_ALL;
                }
                ServerInit.photonServer.SendBattleChatMsg(p_t, input.text);
                input.text = string.Empty;
            }
        }
    }
}

/*
 * One chat row in the prefab view. Init formats the message into the TimeName label with colour
 * tags, stripping " AM" and " PM" from the time. Clicking that label opens the players view and
 * shows the sender, using pnl_Friends when the sender is in _OnlinePlayers and
 * SQLManagers.GetNoOnlinePlayer otherwise. Update turns the label's collider off while the row's
 * world y is above -0.7, so rows in that area cannot be clicked.
 */
using System;
using Models.Chat;
using UnityEngine;

public class pnl_Msg : MonoBehaviour
{
    private UILabel l_msg_text;
    private UILabel l_name_text;

    private BasicControl b_check;

    private mdl_Chat_Msg chatMsg;

    private GameObject col;

    void Awake()
    {
        b_check = (BasicControl)transform.FindChild("TimeName").GetComponent("BasicControl");
        b_check.addEventListener("button_click", ButtonClickHandler);
        l_msg_text = (UILabel)transform.FindChild("Msg").GetComponent("UILabel");
        l_name_text = (UILabel)transform.FindChild("TimeName").GetComponent("UILabel");
        l_msg_text.gameObject.AddComponent<FontResizer>();
        l_name_text.gameObject.AddComponent<FontResizer>();
        col = transform.FindChild("TimeName").gameObject;
    }

    void ButtonClickHandler(object target, EventArgs args)
    {

        if (target == b_check)
        {
            InterfaseManager.ShowPlayers();
            // _OnlinePlayers is keyed by player name, so the sender name alone decides which
            // lookup runs.
            if (Manager.PlayerManager._OnlinePlayers.ContainsKey(chatMsg.name))
            {
                pnl_Friends.ShowPlayerDate(chatMsg.name);
            }
            else
            {
                SQLManagers.GetNoOnlinePlayer(chatMsg.name);
            }
        }
    }

    public void Init(mdl_Chat_Msg chMsg)
    {
        chatMsg = chMsg;
        string time = "[ffc600]";
        string nC = "[bbbbbb]";
        // Only the suffix is removed, so "03:15:02 PM" becomes "03:15:02".
        string d = chatMsg.time;
        d = d.Replace(" PM", string.Empty);
        d = d.Replace(" AM", string.Empty);

        if (chatMsg.special == 0)
        {
            if (chatMsg.name == "Admin" || chatMsg.name == "SERVER")
            {
                nC = "[ff0000]";
            }
            else
            {
                nC = "[bbbbbb]";
            }

            // Private lines read sender>recipient. The message follows on the same label in green,
            // and l_msg_text is left empty.
            if (chatMsg.type == 99)
            {
                l_name_text.text = "|" + time + d + "[-]|" + nC + chatMsg.name + ">" + chatMsg.toName + ":[-]  ";
            }
            else
            {
                l_name_text.text = "|" + time + d + "[-]|" + nC + chatMsg.name + ":[-]  ";
            }
            l_name_text.text += "[2be600]" + chatMsg.msg + "[-]";
            l_msg_text.text = string.Empty;
        }
        else
        {
            name = "[0037a7]" + chatMsg.name + "[-]: ";
            string text = chatMsg.msg;
            l_name_text.text = "[" + d + "]" + name + "[ffde00]" + text + "[-]";
            l_msg_text.text = string.Empty;
        }


    }

    void Update()
    {

        if (transform.position.y > -0.7f)
        {
            col.collider.enabled = false;
        }
        else
        {
            col.collider.enabled = true;
        }
    }
}

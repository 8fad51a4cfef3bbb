/*
 * Renames a character through a small panel. Init stores the character id, puts the current name
 * in the input and moves the panel on screen. OK validates the text with CheckString and, if the
 * player holds at least 10000 credits, sends the new name to the server and moves the panel off
 * screen again. Close only moves the panel off screen.
 */
using UnityEngine;
using DRADELOR.Events;
using System;
using Models;

public class pnl_Chang_Name : MonoBehaviour
{
    UIInput input_name;

    BasicControl b_close;
    BasicControl b_ok;
    private int chr_id = -1;
    /// <summary>
    /// Awake must run before Init, because Init writes into the input_name found here. Both buttons
    /// share one handler, which tells them apart by the event target.
    /// </summary>
    void Awake()
    {
        b_close = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
        b_close.addEventListener("button_click", new DRADELOR_EventHandler(ButtonClickHandler));
        b_ok = (BasicControl)transform.FindChild("B_Ok").GetComponent("BasicControl");
        b_ok.addEventListener("button_click", new DRADELOR_EventHandler(ButtonClickHandler));


        input_name = (UIInput)transform.FindChild("Input").GetComponent("UIInput");
    }

    void ButtonClickHandler(object target, EventArgs args)
    {
        if (target == b_close)
        {
            // The panel is hidden by moving it far left rather than by deactivating it, and Init
            // moves it back to the origin.
            this.transform.localPosition = new Vector3(-5000, 0, -280);
        }
        else if (target == b_ok)
        {
            // The rename is sent only for a valid name when credits reach 10000. An invalid name
            // shows its own message from CheckString, and the money message below appears only for
            // a valid name.
            if (CheckString(input_name.text, 10, 3) && Manager.PlayerManager._PlayerData.credits >= 10000)
            {
                ServerInit.photonServer.SetNewCharName(chr_id, input_name.text);
                this.transform.localPosition = new Vector3(-5000, 0, -280);
            }
            else
                if (Manager.PlayerManager._PlayerData.credits < 10000 && CheckString(input_name.text, 10, 3))
                {
                    InterfaseManager.ShowServerMsg2("global.no_money_fo_this");
                }
        }
        
        
    }
    /// <summary>
    /// init 
    /// </summary>
    public void Init(int id, string name)
    {
        chr_id = id;
        input_name.text = name;

        transform.localPosition = new Vector3(0, 0, -280);
    }

    /// <summary>
    /// Returns true for a name of mixSize to size characters, taken case-insensitively from the
    /// allowed set, that matches no existing character. With 10 and 3, "Bob_7" passes the length
    /// and letter checks, while "ab" shows the length message and fails. A disallowed letter fails
    /// without any message.
    /// </summary>
    bool CheckString(string message, int size, int mixSize)
    {
        int leng = message.Length;

        if (leng > 0)
        {
            if (leng <= size && leng >= mixSize)
            {
                char[] name_char_list = "abcdefghijklmnopqrstuvwxyz_1234567890@.!".ToCharArray();

                System.Collections.Generic.List<char> letters_list = new System.Collections.Generic.List<char>(name_char_list);
                char[] letters_message = message.ToLower().ToCharArray();

                // Check letters and numbers 
                foreach (char ch in letters_message)
                {
                    if (!letters_list.Contains(ch))
                    {
                        return false;
                    }
                }
            }
            else
            {
                InterfaseManager.ShowServerMsg2("global.char_name_lenght");
                return false;
            }

        }
        else
        {
            InterfaseManager.ShowServerMsg2("global.char_name_lenght");
            return false;
        }

        for (int i = 0; i < Manager.PlayerManager._PlayerData.characters.Count; i++)
        {
            mdl_Character ch = Manager.PlayerManager._PlayerData.characters[i];
            // Stored names are compared with spaces removed and in lower case, so an existing "Bob
            // 7" rejects "bob7".
            string ch_name = ch.ch_name.Replace(" ", string.Empty);
            if (ch_name.ToLower() == message.ToLower())
            {
                InterfaseManager.ShowServerMsg2("global.char_name_exist");
                return false;
            }
        }


        return true;
    }
}

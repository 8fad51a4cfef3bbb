/*
 * Renders the hangar chat and sends new lines to it. Messages live in the shared
 * ChatManagers.chatMsg list, and GetChatMsg rebuilds the whole display from that list whenever
 * ChatLoad fires, a tab or view button is pressed, the static reload flag is set, or a line is
 * sent. It keeps only entries whose type equals curentChat and whose sender is not on the player's
 * ignore list. The stored B_Chang_View setting decides the layout: either one msg prefab per line
 * in a grid scrolled by RePosition, or colour-tagged text joined into a single label.
 */
using System;
using Models;
using Models.Chat;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using DRADELOR.Events;
using DRADELOR.JSON;
using Manager;
using Utilit;

/// <summary>
/// Чат в ангаре по середине
/// </summary>
public class pnl_Chat : Pnl_Basic
{
    private UILabel l_chat_text;
    private UIInput i_input_text;

    private BasicControl b_send;
    private BasicControl b_chat_all;
    private BasicControl b_chat_private;
    private BasicControl b_chat_anclav;
    private BasicControl b_chat_tunit;

    private BasicControl b_cheng_chat_scale;
    private BasicControl b_player_info;
    private BasicControl b_stop_chat;

    /// <summary>
    /// Background sprite of the private-tab button. Its starting colour is saved in
    /// b_chat_private_color so the green pulse driven by newPM can be reset when the tab is opened.
    /// </summary>
    private UISprite b_chat_private_sprite;
    private Color b_chat_private_color;

    /// <summary>
    /// Recipient for private messages. Sending on the private tab is ignored while this is empty.
    /// </summary>
    public static string selectedPlayerName = string.Empty;
    /// <summary>
    /// Active tab, compared with each message's type: 0 is general chat and 99 is private chat. No
    /// send branch handles any other value.
    /// </summary>
    public static int curentChat;
    /// <summary>
    /// While true, OnGUI pulses the private-tab background toward green. Clicking the private tab
    /// clears it and restores the saved colour.
    /// </summary>
    public static bool newPM;
    /// <summary>
    /// Set from outside to ask for a redraw. OnGUI rebuilds the chat once and clears it.
    /// </summary>
    public static bool reload;
    /// <summary>
    /// Список всех сообщений
    /// </summary>
    public List<GameObject> msgList;

    public UIGrid msg_grid;
    /// <summary>
    /// Обект сообщений
    /// </summary>
    public GameObject msgObj;

    /// <summary>
    /// Grid position captured in Start. RePosition always offsets from this base instead of from
    /// the grid's current position, so repeated redraws don't add up.
    /// </summary>
    private Vector3 beckPos;

    /// <summary>
    /// The input's default prompt, restored by SetNameofPM when the private tab is not active.
    /// </summary>
    private string beckText;
    /// <summary>
    /// Показывать текст или картинки
    /// </summary>
    public static int B_Chang_View
    {
        // Backed by PlayerPrefs, so it persists between sessions, and an unset key reads as 0. The
        // value 1 means one prefab per message and 0 means a single text label.
        get { return PlayerPrefs.GetInt("B_Chang_View"); }
        set
        {
            PlayerPrefs.SetInt("B_Chang_View", value);
        }

    }
    /// <summary>
    /// Остановка чата
    /// </summary>
    public static int B_Chat_Stop
    {
        // Persisted 0/1 toggle flipped by the stop button. In this class it only changes that
        // button's sprites through SetColorB2.
        get { return PlayerPrefs.GetInt("B_Chat_Stop"); }
        set
        {
            PlayerPrefs.SetInt("B_Chat_Stop", value);
        }

    }

    void OnEnable()
    {
        // Incoming chat redraws the panel only while it is enabled. OnDisable removes the same
        // handler.
        ChatManagers.ChatLoad += OnGetChatMsgReciv;
    }

    void OnDisable()
    {

        ChatManagers.ChatLoad -= OnGetChatMsgReciv;
    }


    void Start()
    {
        // These statics outlive the panel, so they are reset on every start. The view is forced to
        // prefab mode here, overriding the stored choice.
        curentChat = 0;
        newPM = false;
        reload = false;
        B_Chang_View = 1;

        b_send = (BasicControl)transform.FindChild("B_Send").GetComponent("BasicControl");
        b_send.addEventListener("button_click", ButtonClickHandler);

        b_chat_all = (BasicControl)transform.FindChild("B_C_All").GetComponent("BasicControl");
        b_chat_all.addEventListener("button_click", ButtonClickHandler);

        b_chat_anclav = transform.FindChild("B_C_Local").GetComponent<BasicControl>();
        b_chat_anclav.addEventListener("button_click", ButtonClickHandler);

        b_chat_tunit = (BasicControl)transform.FindChild("B_C_Clan").GetComponent("BasicControl");
        b_chat_tunit.addEventListener("button_click", ButtonClickHandler);

        b_chat_private = (BasicControl)transform.FindChild("B_C_Private").GetComponent("BasicControl");
        b_chat_private.addEventListener("button_click", ButtonClickHandler);
        b_chat_private_sprite = (UISprite)b_chat_private.transform.FindChild("Background").GetComponent("UISprite");
        b_chat_private_color = b_chat_private_sprite.color;

        b_cheng_chat_scale = (BasicControl)transform.FindChild("B_1").GetComponent("BasicControl");
        b_cheng_chat_scale.addEventListener("button_click", ButtonClickHandler);

        b_player_info = (BasicControl)transform.FindChild("B_3").GetComponent("BasicControl");
        b_player_info.addEventListener("button_click", ButtonClickHandler);

        b_stop_chat = (BasicControl)transform.FindChild("B_2").GetComponent("BasicControl");
        b_stop_chat.addEventListener("button_click", ButtonClickHandler);

        l_chat_text = (UILabel)transform.FindChild("ChatTextPanel").FindChild("ChatText").GetComponent("UILabel");
        i_input_text = (UIInput)transform.FindChild("Input").GetComponent("UIInput");

        l_chat_text.text = string.Empty;
        beckText = i_input_text.mDefaultText;


        // Row prefab for prefab mode, loaded once and cloned for each visible message.
        msgObj = (GameObject)Resources.Load("Pref/Panels/msg", typeof(GameObject));
        msg_grid = (UIGrid)transform.FindChild("ChatTextPanel").FindChild("g_pnl").GetComponent("UIGrid");

        msgList = new List<GameObject>();
        // Must be read before any redraw moves the grid, because RePosition treats it as the
        // resting position.
        beckPos = msg_grid.transform.localPosition;
        // First asks ChatManagers for messages, then draws whatever chatMsg already holds. Any
        // later ChatLoad event redraws again.
        ChatManagers.GetChatMsg();
        GetChatMsg();
        SetColorB1();
        SetColorB2();
    }

    void Update()
    {

    }

    void ButtonClickHandler(object target, EventArgs args)
    {

        // The send button uses the current tab. General chat posts directly, while private chat
        // needs selectedPlayerName; without a recipient the click does nothing and the text stays
        // in the input.
        if (target == b_send)
        {
            if (curentChat == 0)
            {
                SendMsgToChat();
            }
            else if (curentChat == 99 && selectedPlayerName != string.Empty)
            {
                SendMsgPrivateToChat(selectedPlayerName);
            }

            return;
        }
        if (target == b_chat_all)
        {
            curentChat = 0;
            GetChatMsg();
            return;
        }
        if (target == b_chat_private)
        {
            newPM = false;
            b_chat_private_sprite.color = b_chat_private_color;
            curentChat = 99;
            GetChatMsg();
            return;
        }

        // Flips the stored view, redraws in the new mode and calls
        // InterfaseManager.ReUpdatePlayerOnServerData before updating the button sprite.
        if (target == b_cheng_chat_scale)
        {
            if (B_Chang_View == 0)
            {
                B_Chang_View = 1;
                GetChatMsg();
                InterfaseManager.ReUpdatePlayerOnServerData();
            }
            else
            {
                B_Chang_View = 0;
                GetChatMsg();
                InterfaseManager.ReUpdatePlayerOnServerData();
            }

            SetColorB1();
            return;
        }

        if (target == b_stop_chat)
        {
            if (B_Chat_Stop == 0)
            {
                B_Chat_Stop = 1;
            }
            else
            {
                B_Chat_Stop = 0;
            }
            SetColorB2();
            return;
        }

        if (target == b_chat_tunit)
        {
            InterfaseManager.ShowServerMsg("Comming Soon :)");
            return;
        }

        if (target == b_chat_anclav)
        {
            InterfaseManager.ShowServerMsg("Comming Soon :)");
        }
    }

    /// <summary>
    /// Handler for ChatLoad. It ignores its arguments and redraws the full list.
    /// </summary>
    private void OnGetChatMsgReciv(object sender, EventArgs e)
    {
        GetChatMsg();
    }

    /// <summary>
    /// Redraws from scratch on every call. It sets the tab sprites first, then either destroys and
    /// recreates all rows (prefab mode) or rebuilds the label text (text mode). Every message in
    /// chatMsg is filtered on each call, so the cost grows with the full list rather than the
    /// visible tab.
    /// </summary>
    void GetChatMsg()
    {
        if (curentChat == 0)
        {
            b_chat_all.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "button_chat_check";
            b_chat_private.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "button_chat_none";
        }

        if (curentChat == 99)
        {
            b_chat_all.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "button_chat_none";
            b_chat_private.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "button_chat_check";
        }

        if (B_Chang_View == 1)
        {
            // Clears any text-mode content so it doesn't remain behind the prefab rows.
            l_chat_text.text = string.Empty;
            for (int i = 0; msgList.Count > 0 && i < msgList.Count; i++)
            {
                Destroy(msgList[i].gameObject);
            }
            // Destroy only takes effect at the end of the frame, so the old list is replaced here
            // instead of being cleared in place.
            msgList = new List<GameObject>();
            msg_grid.repositionNow = true;
            if (ChatManagers.chatMsg.Count > 0)
            {
                foreach (mdl_Chat_Msg msg in ChatManagers.chatMsg)
                {
                    if (msg.type == curentChat)
                    {
                        if(!PlayerManager._PlayerData.ignorList.Contains(msg.name))
                        {
                        GameObject objNew = (GameObject)Instantiate(msgObj, transform.position, transform.rotation);
                        msgList.Add(objNew);
                        objNew.transform.parent = msg_grid.transform;
                        objNew.transform.localScale = new Vector3(1f, 1f, 1f);
                        // New rows start far to the right and only reach the visible area when the
                        // grid lays them out.
                        objNew.transform.localPosition = new Vector3(10000f, 0, 0);
                        objNew.GetComponent<pnl_Msg>().Init(msg);
                        }
                    }
                }
            }
            // Updates the input prompt to match the tab.
            SetNameofPM();
            // Scrolling runs in a coroutine, after a short delay for the grid to position the new
            // rows.
            StartCoroutine(RePosition());
        }
        else
        {
            // Text mode also destroys any rows left over from prefab mode.
            for (int i = 0; msgList.Count > 0 && i < msgList.Count; i++)
            {
                Destroy(msgList[i].gameObject);
            }
            msgList = new List<GameObject>();


            l_chat_text.text = string.Empty;
            if (ChatManagers.chatMsg.Count > 0)
            {
                foreach (mdl_Chat_Msg msg in ChatManagers.chatMsg)
                {
                    if (msg.type == curentChat)
                    {
                        if (!PlayerManager._PlayerData.ignorList.Contains(msg.name))
                        {
                            // Lines use colour tags, where [rrggbb] starts a colour and [-] ends
                            // it. For example, a general message from Admin at 12:00:05 saying hi
                            // becomes a new line "|[ffc600]12:00:05[-]|[ff0000]Admin[-]: hi".
                            string time = "|[ffc600]" + msg.time + "[-]|";
                            string name = string.Empty;
                            string nC = string.Empty;
                            if (msg.name == "Admin" || msg.name == "SERVER")
                            {
                                nC = "[ff0000]";
                            }
                            else
                            {
                                nC = "[bbbbbb]";
                            }

                            // When special is 0 the line is a normal message, and private lines
                            // show "sender =>>>recipient". Any other special value drops the red
                            // sender colour and wraps the message text in yellow.
                            if (msg.special == 0)
                            {
                                string text;
                                if(msg.type == 99)
                                {
                                    name = nC + msg.name + " =>>>" + msg.toName + "[-]: ";
                                    text = msg.msg;
                                    l_chat_text.text += "\n" + time + name + text;
                                }
                                else
                                {
                                    name = nC + msg.name + "[-]: ";
                                    text = msg.msg;
                                    l_chat_text.text += "\n" + time + name + text; 
                                }
                            }
                            else
                            {
                                name = "[bbbbbb]" + msg.name + "[-]: ";
                                string text = msg.msg;
                                l_chat_text.text += "\n" + time + name + "[ffde00]" + text + "[-]";
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits 0.1 s, repositions the grid, then shifts it 25 units per row from beckPos, dividing
    /// both parts by InterfaseManager.coff_y. For example, 8 rows give an offset of 200, so y
    /// becomes beckPos.y / coff_y + 200 / coff_y.
    /// </summary>
    IEnumerator RePosition()
    {
        yield return new WaitForSeconds(0.1f);
        msg_grid.repositionNow = true;

        var col = msgList.Count;
        var pos = col * 25;

        var nNowPos = new Vector3(beckPos.x, beckPos.y / InterfaseManager.coff_y, beckPos.z);
        nNowPos = new Vector3(nNowPos.x, nNowPos.y + pos / InterfaseManager.coff_y, nNowPos.z);
        msg_grid.transform.localPosition = nNowPos;
    }

    /// <summary>
    /// OnGUI runs once per GUI event, often several times a frame. Requiring a KeyDown event means
    /// one press of Enter sends only once.
    /// </summary>
    void OnGUI()
    {

        if (newPM)
        {
            // PingPong over Time.time / 0.2 goes 0 to 1 to 0 every 0.4 s, blending green into the
            // saved colour.
            b_chat_private_sprite.color = Color.Lerp(Color.green, b_chat_private_color, Mathf.PingPong(Time.time / 0.2f, 1));
        }
        if (reload)
        {
            GetChatMsg();
            reload = false;
        }
        // Enter sends only while the input has focus, and a successful branch then drops focus and
        // clears the text. On the private tab with no recipient, nothing happens.
        if (Event.current.keyCode == KeyCode.Return && Event.current.type == EventType.KeyDown && i_input_text.selected)
        {
            if (curentChat == 0)
            {
                SendMsgToChat();
                i_input_text.selected = false;
                i_input_text.text = string.Empty;
            }
            else if (curentChat == 99 && selectedPlayerName != string.Empty)
            {
                SendMsgPrivateToChat(selectedPlayerName);
                i_input_text.selected = false;
                i_input_text.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Posts a general-chat line and does nothing when the input is empty. The time stamp comes
    /// from PlayerManager.server_time, which must match dd.MM.yyyy HH:mm:ss or ParseExact throws
    /// FormatException; only HH:mm:ss is kept. The line is added and drawn locally before it is
    /// sent, wrapped under a ChatMsg key.
    /// </summary>
    public void SendMsgToChat()
    {
        if (i_input_text.text != string.Empty)
        {
            DateTime localDate = DateTime.ParseExact(PlayerManager.server_time, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
            mdl_Chat_Msg msg = new mdl_Chat_Msg(PlayerManager._PlayerData.name, 0, i_input_text.text, localDate.ToString("HH:mm:ss"), 0, string.Empty);
            ChatManagers.chatMsg.Add(msg);
            GetChatMsg();

            JSONObject jsonEmpty = new JSONObject();
            jsonEmpty.addObject("ChatMsg", msg.toJSON());
            ChatManagers.SendChatMsg(jsonEmpty.ToString());
            i_input_text.text = string.Empty;
        }
    }

    /// <summary>
    /// Follows the same flow as SendMsgToChat but passes 99 and toName. It switches curentChat to
    /// private before drawing, so the sent line appears on the visible tab.
    /// </summary>
    public void SendMsgPrivateToChat(string toName)
    {
        if (i_input_text.text != string.Empty)
        {
            DateTime localDate = DateTime.ParseExact(PlayerManager.server_time, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
            curentChat = 99;
            mdl_Chat_Msg msg = new mdl_Chat_Msg(PlayerManager._PlayerData.name, 99, i_input_text.text, localDate.ToString("HH:mm:ss"), 0, toName);
            ChatManagers.chatMsg.Add(msg);
            GetChatMsg();

            JSONObject jsonEmpty = new JSONObject();
            jsonEmpty.addObject("ChatMsg", msg.toJSON());
            ChatManagers.SendChatMsg(jsonEmpty.ToString());
            i_input_text.text = string.Empty;
        }
    }

    void SetNameofPM()
    {
        if (curentChat == 99)
        {
            // On the private tab the prompt becomes "=>" followed by the recipient's name.
            // Otherwise it returns to the saved default text.
            i_input_text.label.text = "=>" + selectedPlayerName;
            i_input_text.Reinit();
        }
        else
        {
            i_input_text.label.text = beckText;
            i_input_text.Reinit();
        }
    }

    /// <summary>
    /// The button background mirrors the view setting: b_chat_smal_n for text view (0) and
    /// b_chat_smal_r for prefab view (1).
    /// </summary>
    void SetColorB1()
    {
        if (B_Chang_View == 0)
        {
            b_cheng_chat_scale.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "b_chat_smal_n";
        }
        else
        {
            b_cheng_chat_scale.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "b_chat_smal_r";
        }
    } 

    /// <summary>
    /// The stop button shows a pause icon while B_Chat_Stop is 0 and a play icon while it is 1.
    /// </summary>
    void SetColorB2()
    {
        if (B_Chat_Stop == 0)
        {
            b_stop_chat.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "b_chat_smal_n";
            b_stop_chat.transform.FindChild("Background2").GetComponent<UISprite>().spriteName = "a_chat_pause";
        }
        else
        {
            b_stop_chat.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "b_chat_smal_r";
            b_stop_chat.transform.FindChild("Background2").GetComponent<UISprite>().spriteName = "a_chat_play";
        }
    } 
}

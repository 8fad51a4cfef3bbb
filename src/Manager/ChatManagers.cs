/*
 * Keeps the general chat history and exchanges chat requests with the server through
 * ServerInit.photonServer. Init must run first, because ParseChatData and NewLocalChatAdd append
 * to the shared chatMsg list. Incoming and local messages raise ChatLoad so the chat panel can
 * refresh, except while pnl_Chat.B_Chat_Stop is 1, when only type 99 messages raise the event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRADELOR.JSON;
using Models;
using Models.Chat;

namespace Manager
{
public class ChatManagers
{
    /// <summary>
    /// Список сообщений
    /// </summary>
    public static List<mdl_Chat_Msg> chatMsg;

    #region Handler's
    public static event EventHandler ChatLoad;
    #endregion

    public static void Init()
    {
        // Replaces the list, so calling Init again discards all stored messages.
        chatMsg = new List<mdl_Chat_Msg>();
    }

    /// <summary>
    /// Отправка запроса на обновдение чата
    /// </summary>
    public static void GetChatMsg()
    {
        Dictionary<byte, object> chatData = new Dictionary<byte, object>();
        // Key 1 holds the request kind: 0 here asks for updates, 1 in SendChatMsg sends text under
        // key 2.
        chatData.Add(1, 0);
        ServerInit.photonServer.ChatMsgSender(chatData);
    }

    /// <summary>
    /// Отправка сообщения на сервер
    /// </summary>
    /// <param name="msgText">Текст сообщения</param>
    public static void SendChatMsg(string msgText)
    {
        Dictionary<byte, object> chatData = new Dictionary<byte, object>();
        chatData.Add(1, 1);
        chatData.Add(2, msgText);
        ServerInit.photonServer.ChatMsgSender(chatData);
    }

    public static void ParseChatData(string data)
    {
        JSONObject parseObj = (JSONObject)new JSONParser(data).getValue();
        // The message is stored before the stop check, so history keeps growing while refresh
        // events are held back.
        mdl_Chat_Msg nMsg = new mdl_Chat_Msg(parseObj.getObject("ChatMsg"));
        chatMsg.Add(nMsg);
        if (nMsg.type == 99)
        {
            pnl_Chat.newPM = true;
        }
        if (pnl_Chat.B_Chat_Stop == 1 && nMsg.type != 99)
        {
            return;
        }
        if (ChatLoad != null)
        {
            ChatLoad(null, null);
        }
    }

    /// <summary>
    /// Загрузка сообщения в чат без соединения с сервером
    /// </summary>
    /// <param name="msg"></param>
    public static void NewLocalChatAdd(string msg)
    {
        Debug.Log("buy item");
        // Parsing throws a FormatException unless server_time matches "dd.MM.yyyy HH:mm:ss"
        // exactly.
        DateTime currDate = DateTime.ParseExact(PlayerManager.server_time, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
        mdl_Chat_Msg newMsg = new mdl_Chat_Msg(PlayerManager._PlayerData.name, 0, msg, currDate.ToString("HH:mm:ss"), 99, string.Empty);
        chatMsg.Add(newMsg);
        if (ChatLoad != null)
        {
            ChatLoad(null, null);
        }
    }
}
}

/*
 * Presents pending friend requests one at a time. Show removes the name from
 * notConfirmedFriendsList and displays it in the localized text. Accepting answers 1 and declining
 * answers -1 through AnsPlayerToFriends. Either answer then shows the name at index 0 of the list,
 * so the pending list shrinks by one request per answer until it is empty.
 */
using System;
using UnityEngine;
using Manager;
using Utilit;

public class pnl_Friend_Pop_UP : MonoBehaviour  
{

    private BasicControl b_Buy;
    private BasicControl b_Cancel;

    private UILabel l_text;
    /// <summary>
    /// Name currently being asked about, sent back with the answer.
    /// </summary>
    private string p_n;
	void Start ()
	{
        b_Buy = (BasicControl)transform.FindChild("B_Buy").GetComponent("BasicControl");
        b_Buy.addEventListener("button_click", ButtonClickHandler);

        b_Cancel = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
        b_Cancel.addEventListener("button_click", ButtonClickHandler);

        l_text = (UILabel)transform.FindChild("Label").GetComponent("UILabel");
	}

    void ButtonClickHandler(object target, EventArgs args)
    {
        if (target == b_Buy)
        {
            transform.localPosition = new Vector3(-2000, 0, 0);
            ServerInit.photonServer.AnsPlayerToFriends(-1, p_n, 1);

            if (PlayerManager._PlayerData.notConfirmedFriendsList.Count > 0)
            {
                Show(PlayerManager._PlayerData.notConfirmedFriendsList[0]);
            }
            return;
        }
        if (target == b_Cancel)
        {
            transform.localPosition = new Vector3(-2000, 0, 0);
            ServerInit.photonServer.AnsPlayerToFriends(-1, p_n, -1);

            if (PlayerManager._PlayerData.notConfirmedFriendsList.Count > 0)
            {
                Show(PlayerManager._PlayerData.notConfirmedFriendsList[0]);
            }
            return;
        }
    }

  public void Show(string p_name)
  {
      if (PlayerManager._PlayerData.notConfirmedFriendsList.Contains(p_name))
      {
          // List.Remove drops only the first occurrence, so a name listed twice would be shown
          // again later.
          PlayerManager._PlayerData.notConfirmedFriendsList.Remove(p_name);
      }
        p_n = p_name;
        transform.localPosition = new Vector3(0, 0, -700);
        string zamina = Localizer.GetText("global.add_friends");
        // Replaces %NAME% in the localized template with the requester's name.
        string z = zamina.Replace("%NAME%", p_name);
        l_text.text = z;
    }


}

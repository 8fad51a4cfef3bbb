/*
 * Confirmation popup for buying a farm. Show moves it on screen and offers the buy button only
 * when the player has at least 30 gold; otherwise it shows the no-money text. Buying calls BuyFarm
 * on ServerInit.photonServer, and both buttons hide the panel by moving it to x -2000.
 */
using System;
using UnityEngine;
using Utilit;

public class pnl_Farm_Buy_PopUp : MonoBehaviour {


    private BasicControl b_Buy;
    private BasicControl b_Cancel;

    private UILabel l_text;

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
            ServerInit.photonServer.BuyFarm();
            return;
        }
        if (target == b_Cancel)
        {
            transform.localPosition = new Vector3(-2000, 0, 0);
            return;
        }
    }


    public void Show()
    {
        transform.localPosition = new Vector3(0, 0, -300);
        // Gold is checked only when the popup opens. A change in gold while it stays open does not
        // toggle the button.
        if (Manager.PlayerManager._PlayerData.gold >= 30)
        {
            l_text.text = Localizer.GetText("farm.text_buy");
            b_Buy.GetComponent<Show_Hide_Button>().Show();
        }
        else
        {
            l_text.text = Localizer.GetText("farm.text_no_money");
            b_Buy.GetComponent<Show_Hide_Button>().Hide();
        }
    }

    void Update()
    {
    }


}

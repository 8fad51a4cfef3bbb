/*
 * Popup with OK and Cancel buttons. Show opens it by moving it to the origin, and either click
 * closes it by moving it to x = 10000. window_type picks the mode: 0 prices a training match from
 * pnl_button_trnning's counter and, on OK, requests an opponent and counts the use; 1 asks to add
 * a life to the character selected in pnl_Barracks.
 */
using UnityEngine;
using System;

public class pnl_Trenning_PopUp : MonoBehaviour {


    private BasicControl b_Buy;
    private BasicControl b_Cancel;
    private UILabel l_text;
    private int type;
    private int id;
    private int window_type;

	void Start () {
        b_Buy = (BasicControl)transform.FindChild("B_Ok").GetComponent("BasicControl");
        b_Buy.addEventListener("button_click", ButtonClickHandler);

        b_Cancel = (BasicControl)transform.FindChild("B_Cancel").GetComponent("BasicControl");
        b_Cancel.addEventListener("button_click", ButtonClickHandler);

        l_text = (UILabel)transform.FindChild("Label").GetComponent("UILabel");

	}

    private void ButtonClickHandler(object target, EventArgs args) 
    {
        if (target == b_Buy)
        {
            // r is 1 once the counter is above 4, so counter values 0 to 4 request with 0 and the
            // sixth use onward requests with 1; the counter is raised only after the request.
            if (window_type == 0) {
                InterfaseManager.FindBatlePopUpShow();
                int r = 0;
                if (pnl_button_trnning.Curent_Credit_Trening > 4)
                    r = 1;

                ServerInit.photonServer.GetFindOponent(9999, r);
                pnl_button_trnning.Curent_Credit_Trening++; 
            }
            else if(window_type == 1)
            {
                ServerInit.photonServer.AddLifeToChar(pnl_Barracks.curentCheck);
            }

            transform.localPosition = new Vector3(10000f, 0f, -480f);

        }
        else if (target == b_Cancel)
        {

            transform.localPosition = new Vector3(10000f, 0f, -480f);

        }
    }

    public void Show(int wt)
    {
        window_type = wt;
        if (window_type == 0)
        {
            string tt = Utilit.Localizer.GetText("global.trenning_info");
            tt = tt.Replace("%COUNT%", pnl_button_trnning.Curent_Credit_Trening.ToString());

            // Same threshold as the OK handler: a counter of 5 shows 3 plus global.bm, and a
            // counter of 2 shows 1000 plus global.rm.
            if (pnl_button_trnning.Curent_Credit_Trening > 4)
                tt = tt.Replace("%COST%", 3 + Utilit.Localizer.GetText("global.bm"));
            else
                tt = tt.Replace("%COST%", 1000 + Utilit.Localizer.GetText("global.rm"));


            l_text.text = tt;
        }
        else if (window_type == 1)
        {
            string tt = Utilit.Localizer.GetText("global.life_add_popup");
            l_text.text = tt;
        }

        transform.localPosition = new Vector3(0f, 0f, -480f);
    }
}

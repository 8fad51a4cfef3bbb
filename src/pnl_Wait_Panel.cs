/*
 * Status message panel whose Show can be requested from anywhere through the static st_show.
 * Update picks up a positive value on the next frame, counts it in error_counetr, shows the
 * matching localized message and resets the value to 0. Start also publishes the instance as
 * wpanel.
 */
using UnityEngine;
using System;
public class pnl_Wait_Panel : MonoBehaviour {
    private BasicControl b_close;
    private UILabel l_msg;

    public static int st_show;

    private const int STATUS_NOT_INPUT = 1;
    private const int STATUS_USER_IN_GAME = 2;
    private const int STATUS_INCORECT_DATA = 3;
    private const int STATUS_CHECK = 4;
    private const int STATUS_INCORECT_REG_DATA = 5;
    private const int STATUS_USER_EXIST = 6;

    public static pnl_Wait_Panel wpanel;
    public static int error_counetr=0;
    void Update()
    {
        // Zero or negative values mean no request is pending.
        if (st_show > 0)
        {
          error_counetr++;
          Show(st_show);
          st_show = 0;
        }
    }
    void Start()
    {
        error_counetr = 0;
        wpanel = this;
        b_close = (BasicControl)transform.FindChild("b_Close").GetComponent("BasicControl");
        b_close.addEventListener("button_click", ButtonClickHandler);

        l_msg = (UILabel)transform.FindChild("ServerText").GetComponent("UILabel");
    }
    private void ButtonClickHandler ( object target, EventArgs args )
    {
        if (target == b_close)
        {
            transform.localPosition = new Vector3(-5000, 0f, -300f);
            pnl_Menu.isPressed = false;
        }
    }
    public void Show(int msgID)
    {
        // Status 4 (STATUS_CHECK) hides the close button so the message cannot be dismissed, and
        // every other status shows it. The text key is built from the number, so status 3 reads
        // login.msg_type_3.
        if (msgID == STATUS_CHECK)
        {
            l_msg.text = Utilit.Localizer.GetText("login.msg_type_" + msgID);
            b_close.GetComponent<Show_Hide_Button>().Hide();
        }
        else
        {
            l_msg.text = Utilit.Localizer.GetText("login.msg_type_" + msgID);
            b_close.GetComponent<Show_Hide_Button>().Show();
        }
       transform.localPosition = new Vector3(0, 0, -300);
    }
}

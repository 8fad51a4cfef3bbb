/*
 * Battle menu panel, shown by moving it to the origin and hidden by moving it off-screen to x
 * -10000, with z -500 in both cases. Start binds the child buttons to one handler. Close only
 * hides the panel. Exit asks ServerInit.photonServer to leave the battle, sets
 * MainInterfase.exit_battle, then hides. Settings opens the settings menu through MainInterfase,
 * then hides.
 */
using UnityEngine;

public class pnl_Menu_Btl : MonoBehaviour {

    BasicControl b_close;
    BasicControl b_exit;
    BasicControl b_ac;
    BasicControl b_setting;
    // Use this for initialization
    void Start() {
        b_close = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
        b_close.addEventListener("button_click", ButtonClickHandler);

        b_exit = (BasicControl)transform.FindChild("B_Exit").GetComponent("BasicControl");
        b_exit.addEventListener("button_click", ButtonClickHandler);
        b_ac = (BasicControl)transform.FindChild("B_Acaunt_Set").GetComponent("BasicControl");
        b_ac.addEventListener("button_click", ButtonClickHandler);
        b_setting = (BasicControl)transform.FindChild("B_Setting").GetComponent("BasicControl");
        b_setting.addEventListener("button_click", ButtonClickHandler);
    }

    void ButtonClickHandler(object target, System.EventArgs args) {
        if (target == b_close) {
            transform.localPosition = new Vector3(-10000, 0, -500);
        } else
            if (target == b_exit) {
                ServerInit.photonServer.ExitBattle();
                MainInterfase.exit_battle = true;
                transform.localPosition = new Vector3(-10000, 0, -500);
            } else
                if (target == b_ac) {
                } else
                    if (target == b_setting) {
                        MainInterfase.ShowSettingMenu();
                        transform.localPosition = new Vector3(-10000, 0, -500);
                    }
    }

    public void Show() {
        transform.localPosition = new Vector3(0, 0, -500);
    }
    // Update is called once per frame
    void Update() {

    }
}

/*
 * Password recovery panel, shown by moving it to the origin and hidden by moving it to x -5000;
 * both buttons share one handler.
 */
using UnityEngine;

public class pnl_Recover_Panel: MonoBehaviour {

	private static BasicControl b_close;
	private static BasicControl b_recover;
	private static UIInput i_name;

	// Use this for initialization
	void Start () {
		b_close = (BasicControl)transform.FindChild("b_Close").GetComponent("BasicControl");
		b_close.addEventListener("button_click",ButtonClickHandler);
		
		b_recover = (BasicControl)transform.FindChild("b_Send").GetComponent("BasicControl");
		b_recover.addEventListener("button_click",ButtonClickHandler);
		
		i_name = (UIInput)transform.FindChild("Input").GetComponent("UIInput");
	}
	
	 void ButtonClickHandler (object target, System.EventArgs args) {
        if (target == b_close) {
            transform.localPosition = new Vector3(-5000, 0, -200);
        }
		// An empty name does nothing. Otherwise the recovery request is sent, the panel hides and
		// the wait panel shows message 36.
		if (target == b_recover) {
			if (i_name.text != "")
            {
				ServerInit.photonServer.RecoverPass(i_name.text);
				transform.localPosition = new Vector3(-5000, 0, -200);
				pnl_Wait_Panel.wpanel.Show(36);
			}
		}
    }

	public void Show() {
		transform.localPosition = new Vector3(0, 0, -200);
	}
	
	void Update () {
	
	}
}

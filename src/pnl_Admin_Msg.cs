/*
 * A panel for typing an admin message. Show moves it into view and clears the input. The send
 * button hides the panel, sends the text through photonServer and shows a localized confirmation.
 * The cancel button only hides the panel by moving it to x -2000.
 */
using UnityEngine;

public class pnl_Admin_Msg : MonoBehaviour
{
	private BasicControl b_Buy;
	private BasicControl b_Cancel;
	private UIInputTextLong l_inputTextLong;
	
	void Start ()
	{

		b_Buy = transform.FindChild("B_Buy").GetComponent<BasicControl>() as BasicControl;
		b_Buy.addEventListener("button_click", ButtonClickHandler);
		
		b_Cancel = transform.FindChild("B_Close").GetComponent<BasicControl>() as BasicControl;
		b_Cancel.addEventListener("button_click", ButtonClickHandler);

		l_inputTextLong = transform.FindChild("Input").GetComponent<UIInputTextLong>() as UIInputTextLong;

	}
	
	/// <summary>
	/// Both buttons share this handler, and the target reference tells which one was clicked.
	/// </summary>
	private void ButtonClickHandler(object target, System.EventArgs args)
	{
		if (target == b_Buy)
		{
			transform.localPosition = new Vector3(-2000,0,0);
			ServerInit.photonServer.SendAdminMsg(l_inputTextLong.text);
			InterfaseManager.ShowServerMsg(Utilit.Localizer.GetText("global.admin_msg_send"));
		}

		if (target == b_Cancel)
		{
			transform.localPosition = new Vector3(-2000,0,0);
		}
	}
	
	public void Show()
	{
		transform.localPosition = new Vector3(0,0,-800);
		l_inputTextLong.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
}

/*
 * One server entry in the list. Init disables its start button, shows a checking label and starts
 * a coroutine that resolves the host and pings it for up to three seconds. Only a completed ping
 * enables the button, and clicking it stores the server as current and loads the preload scene.
 */
using DRADELOR.Events;
using Manager;
using Models;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class pnl_Server_Status_Button : MonoBehaviour
{
	BasicControl b_Start;
	mdl_Server c_ms;
	UILabel text_name;

    

	private void Awake()
	{
		b_Start = (BasicControl)transform.FindChild("Play").GetComponent("BasicControl");
		b_Start.addEventListener("button_click", ButtonClickHandler);
		text_name = (UILabel)transform.FindChild("Label").GetComponent("UILabel");
	}

	private void ButtonClickHandler(object target, System.EventArgs args)
	{
		if (target == b_Start)
		{
			ServerManager.current_server_check = c_ms;
			Application.LoadLevel("preload");			
		}
	}

	public void Init(mdl_Server s)
	{
		b_Start.GetComponent<Enable_Disable_Button_Start>().Disable();
		c_ms = s;
		text_name.text = "Check Server ...";
		StartCoroutine(PingTest(s));
	}

	public IEnumerator PingTest(mdl_Server ms)
	{
        bool not_host = false;
        string ip = string.Empty;
        try
        {
            // Any resolution failure, including an empty address list, lands in the catch, which
            // marks the server unavailable and skips the ping.
            ip = System.Net.Dns.GetHostEntry(ms.server_host).AddressList[0].ToString();
        }
        catch
        {
            not_host = true;
            text_name.text = "[ff0000]" + c_ms.server_name + "(Not Available)[-]";
        }

        if (!not_host)
        {
            Ping ping = new Ping(ip);
            float sttime = Time.time;

            // Polls every 0.1 seconds until the ping finishes or 3 seconds of game time pass;
            // ms.isExist then records which came first.
            while (!ping.isDone && Time.time - sttime < 3)
            {
                yield return new WaitForSeconds(0.1f);
            }

            ms.isExist = ping.isDone;
            if (ping.isDone)
            {
                b_Start.GetComponent<Enable_Disable_Button_Start>().Enable();
                text_name.text = "[ffffff]" + c_ms.server_name + "[-]";
            }
            else
            {
                text_name.text = "[ff0000]" + c_ms.server_name + "(Not Available)[-]";
            }
        }
	}
}

/*
 * Chooses the first default server, marks validation as passed in the static flag that the server
 * list reads, and loads the preload scene as soon as the panel wakes.
 */
using DRADELOR.Events;
using Manager;
using UnityEngine;
using System;

public class pnl_No_Validator : MonoBehaviour
{
	BasicControl b_close;

	public static bool isValidate = false;
	public Transform t_s_list;

    private void Awake()
    {
        ServerManager.Init();
        isValidate = true;
        SettingManager.FirstCheckAndroid();
        ServerManager.current_server_check = ServerManager.default_server_list[0];
        
        Application.LoadLevel("preload");
    }

    void  Start()
	{
        string[] argv = Environment.GetCommandLineArgs();
        // In the editor, or with the expected second launch argument, the panel moves far
        // off-screen and the server list is placed at the origin.
        if (Application.isEditor || (argv.Length >= 2 && argv[1] == "124534060357768135"))
		{
			transform.localPosition = new Vector3(-10000, 0, 0);
			t_s_list.localPosition = new Vector3(0, 0, 0);
			isValidate = true; 
		}
        else
		{
			transform.localPosition = new Vector3(0, 0, 0);
		}
    }

	private void ButtonClickHandler(object target, System.EventArgs args)
	{
		if (target == b_close)
		{
			Application.Quit();
		}
	}
}

/*
 * Runs the login screen. Awake initializes the managers and parsers. Start looks up the child
 * widgets, registers one click handler for all buttons, fills in the remembered email and
 * password, asks the server for its version and starts downloading the news. The static
 * CheckServerVersion removes controls when versions differ. A login request goes out once, from
 * the button or the Enter key, guarded by the static isPressed flag; Update then waits for a
 * player ID and loads the game menu scene. Most widgets are static fields, so the static methods
 * rely on Start having run.
 */
using UnityEngine;
using System.Collections;
using DRADELOR.Events;
using System;
using Utilit;

public class pnl_Menu : Pnl_Basic { 

	private UILabel l_server_status_text;
	private UILabel l_server_news;
	private static UIInput l_input_name = null;
	private static UIInput l_input_pass;
	public static UICheckbox c_pass_check;
	private static BasicControl b_login;
	private static BasicControl b_registr;
	private static BasicControl b_exit;
	private static BasicControl b_recover;
	private static BasicControl b_upgrade;

	public static string _UserCountText;
	public static string _UsersNameText;	
	
	private UILabel l_userCountOnServer;
	private static UILabel l_serverVersion;
	
	
	public static Transform waitPanet;
	Transform regPanel;
	Transform newsPanel;
	Transform  recoverPanel;
    public static bool isPressed = false;

    /// <summary>
    /// Stored in PlayerPrefs, so it survives restarts; a missing key reads as an empty string.
    /// </summary>
    public static string save_pass
    {
        get { return PlayerPrefs.GetString("save_pass"); }
        set { PlayerPrefs.SetString("save_pass", value); }
    }

    /// <summary>
    /// 1 means the remember checkbox is on. Update rewrites this every frame from c_pass_check, and
    /// a missing key reads as 0.
    /// </summary>
    public static int is_save_pass
    {
        get { return PlayerPrefs.GetInt("is_save_pass"); }
        set { PlayerPrefs.SetInt("is_save_pass", value); }
    }

    public static string p_last_email
    {
        get { return PlayerPrefs.GetString("p_last_email"); }
        set { PlayerPrefs.SetString("p_last_email", value); }
    }

    /// <summary>
    /// The last typed password is kept only in memory; the setter turns null into an empty string,
    /// so readers never get null.
    /// </summary>
    private static string lastPass = string.Empty;

    public static string p_last_pass
    {
        get { return lastPass; }
        set { lastPass = value ?? string.Empty; }
    }

	void Awake()
	{
        Localizer.Initialize();
        // The configs have arrived ("menu" ends ConfigManager's chain): set up what reads them.
        SoundManager.Init();
        Manager.PlayerManager.Init();
        Manager.ItemManager.Init();
        Manager.ShopManager.Init();
        Manager.UpgradeManager.Init();
        Manager.ServerStatusManager.Init();
        SQLManagers.Init();
        SkillsConfigParser.Init();
        Parsers.BankParser.Init();
        Manager.FarmParserManager.Init();
		// First-run default for the name field, which Start fills from "last_email".
		if (!PlayerPrefs.HasKey("last_email"))
			PlayerPrefs.SetString ("last_email","Email");

        // -1 marks "not logged in"; Update switches scene as soon as this value changes.
        ServerInit.photonServer.playerID = -1;

        // Static, so it keeps its value across scene loads; resetting it here allows a new login
        // request.
        isPressed = false;
	}

	void Start ()
    {
        p_last_email = string.Empty;
        p_last_pass = string.Empty;
        // Removes any password stored under this PlayerPrefs key; p_last_pass itself is kept only
        // in memory.
        if (PlayerPrefs.HasKey("p_last_pass"))
        {
            PlayerPrefs.DeleteKey("p_last_pass");
        }

        Manager.ChatManagers.Init();

        waitPanet       = transform.FindChild("WaitPanel");
        regPanel        = transform.FindChild("RegistrPanel");
        newsPanel       = transform.FindChild("ServerNews");
        recoverPanel    = transform.FindChild("RecoverPanel");

        // The news panel stays off-screen until GetServerNews receives non-empty text.
        newsPanel.transform.localPosition = new Vector3(-5000, 0, 0);

		b_login         = (BasicControl)transform.FindChild("b_Login").GetComponent("BasicControl");
		b_login.addEventListener("button_click", ButtonClickHandler);

		b_registr       = (BasicControl)transform.FindChild("b_Registr").GetComponent("BasicControl");
		b_registr.addEventListener("button_click", ButtonClickHandler);

		b_exit          = (BasicControl)transform.FindChild("b_Exit").GetComponent("BasicControl");
		b_exit.addEventListener("button_click", ButtonClickHandler);

		b_recover       = (BasicControl)transform.FindChild("b_PasRwc").GetComponent("BasicControl");
		b_recover.addEventListener("button_click", ButtonClickHandler);

        b_upgrade       = (BasicControl)transform.FindChild("b_Update").GetComponent("BasicControl");
        b_upgrade.addEventListener("button_click", ButtonClickHandler);

        l_serverVersion = (UILabel)transform.FindChild("srw_Version").GetComponent("UILabel");
        
        l_input_name    = (UIInput)transform.FindChild("Input").GetComponent("UIInput");
        l_input_pass    = (UIInput)transform.FindChild("Input2").GetComponent("UIInput");
        l_server_status_text = (UILabel)transform.FindChild("srw_status").GetComponent("UILabel");
        l_server_news   = (UILabel)transform.FindChild("ServerNews").FindChild("NewsText").GetComponent("UILabel");
        
        c_pass_check    = transform.FindChild("PassCheckbox").GetComponent<UICheckbox>();

		ServerInit.photonServer.GetVersionChech();
		l_input_name.text = PlayerPrefs.GetString("last_email");        
        
        // When remembering is on, this restores the saved password and the checkbox. The input is
        // selected and at once deselected, so it ends up unselected.
        if (is_save_pass == 1)
        {
            l_input_pass.text = save_pass;
			l_input_pass.selected = true;
            l_input_pass.selected = false;
			c_pass_check.isChecked = true;
		}

        StartCoroutine(GetServerNews());		
	}
	
	/// <summary>
	/// A client version mismatch (cv) removes the login button, both inputs and the register
	/// button, leaving the upgrade button. A server mismatch (sv) removes only the login button and
	/// the name input. In both cases the label turns red. When both versions match, the upgrade
	/// button is removed instead. This relies on the static fields filled in Start.
	/// </summary>
	public static void CheckServerVersion(string sv, string cv)
	{
		if (ServerInit.client_version != cv)
		{
            Destroy(b_login.gameObject);
            Destroy(l_input_name.gameObject);
            Destroy(l_input_pass.gameObject);
            Destroy(b_registr.gameObject);
			l_serverVersion.color = Color.red;
            return;
		}

        if (ServerInit.server_need_version != sv)
        {
            Destroy(b_login.gameObject);
            Destroy(l_input_name.gameObject);
            l_serverVersion.color = Color.red;
            return;
        }
        Destroy(b_upgrade.gameObject);
    }

    private void ButtonClickHandler(object target, EventArgs args)
	{
        if (target == b_login) {
            // At 10 or more errors counted by the wait panel, login is refused and message 37 is
            // shown.
            if (pnl_Wait_Panel.error_counetr < 10)
            {
                // The label texts are checked against the "Name" and "Pass" placeholders and
                // against empty, so untouched fields count as blank.
                if ((l_input_name.label.text != "Name") &&
                    (l_input_pass.label.text != "Pass") &&
                     (l_input_pass.label.text != string.Empty) &&
                     (l_input_name.label.text != string.Empty))
                {
                    ServerInit.photonServer.playerName = l_input_name.text;

                    // Only the first press sends "login" with the email, password and platform id.
                    // Later presses just show the wait panel again, until Awake resets isPressed.
                    if (!isPressed)
                    {
                        ServerInit.photonServer.SendOperation("login", l_input_name.text, l_input_pass.text, GetPlatformID(Application.platform));
                        p_last_email = l_input_name.text;
                        p_last_pass = l_input_pass.text;
                        isPressed = true;

						if (is_save_pass == 1)
                        {
                            save_pass = l_input_pass.text;
                        }
                    }
                    waitPanet.GetComponent<pnl_Wait_Panel>().Show(4);
                } else {
                    waitPanet.GetComponent<pnl_Wait_Panel>().Show(1);
                }
            } else {
                waitPanet.GetComponent<pnl_Wait_Panel>().Show(37);
            }
        }

        if (target == b_registr) {
            regPanel.GetComponent<pnl_Registr_Panel>().Show();
        }
        if (target == b_exit) {
            Application.Quit();
        }
        if (target == b_recover) {
            recoverPanel.GetComponent<pnl_Recover_Panel>().Show();
        }

        if (target == b_upgrade)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.ralmerix.mordononline");
            return;
        }
    }
	
	void Update () 
	{
		l_server_status_text.text = ServerInit.photonServer.Status.ToString();

        // A player ID other than -1 means login succeeded; the email is saved for the next visit
        // before the scene changes.
        if (ServerInit.photonServer.playerID != -1)
        {
            PlayerPrefs.SetString("last_email", l_input_name.text);
            Application.LoadLevel("game_menu");            
        }

        // Same login path as the button, but isPressed is tested first, so Enter after a sent
        // login does nothing, not even show the wait panel.
        if ((Input.GetKeyDown(KeyCode.Return)) && (!isPressed))
        {
            if (pnl_Wait_Panel.error_counetr < 10)
            {
                if ((l_input_name.label.text != "Name") &&
                    (l_input_pass.label.text != "Pass") &&
                     (l_input_pass.label.text != string.Empty) &&
                     (l_input_name.label.text != string.Empty))
                {
                    ServerInit.photonServer.playerName = l_input_name.text;

                    if (!isPressed)
                    {
                        ServerInit.photonServer.SendOperation("login", l_input_name.text, l_input_pass.text, GetPlatformID(Application.platform));
                        isPressed = true;
                        p_last_email = l_input_name.text;
                        p_last_pass = l_input_pass.text;

                        if (is_save_pass == 1)
                        {
                            save_pass = l_input_pass.text;
                        }
                    }
                    waitPanet.GetComponent<pnl_Wait_Panel>().Show(4);
                } else {
                    waitPanet.GetComponent<pnl_Wait_Panel>().Show(1);
                }
            } else {
                waitPanet.GetComponent<pnl_Wait_Panel>().Show(37);
            }
        }

        // Tab moves focus between the two inputs; when neither is selected, nothing happens.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (l_input_name.selected == true)
            {
                l_input_pass.selected = true;
            } else
                if (l_input_pass.selected == true)
                {
                    l_input_name.selected = true;
                }
        }

		// The checkbox is copied into PlayerPrefs every frame; unchecking it also deletes the
		// saved password at once.
		if (c_pass_check.isChecked) {
			is_save_pass = 1;
		} else {
			is_save_pass = 0;
			if (PlayerPrefs.HasKey("save_pass"))
				PlayerPrefs.DeleteKey("save_pass");
		}
	}

    IEnumerator GetServerNews()
    {
        // On server id 2 the register button is moved off-screen.
        if (Manager.ServerManager.current_server_check.id == 2) {
            b_registr.transform.localPosition = new Vector3(-50000,0,0);
        }

        int serverId = Manager.ServerManager.current_server_check.id;
        string newsUrl = "http://" + Manager.ServerManager.current_server_check.server_host + "/news/server_news.php";

        WWW query = new WWW(newsUrl);

        // The coroutine resumes when the download finishes; an empty body keeps the news panel
        // hidden.
        yield return query;

		if (query.text == string.Empty) {
			Debug.Log("not news");
			yield break;
		}
        
		
        l_server_news.text = query.text;
        newsPanel.transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Sent with the login request: 0 for Windows, 1 for Android, 2 for iPhone and 99 for any other
    /// platform, the editor included.
    /// </summary>
    public static int GetPlatformID(RuntimePlatform pl)
    {
        if (pl == RuntimePlatform.WindowsPlayer)
            return 0;

        if (pl == RuntimePlatform.Android)
            return 1;

        if (pl == RuntimePlatform.IPhonePlayer)
            return 2;

        return 99;
    }
}

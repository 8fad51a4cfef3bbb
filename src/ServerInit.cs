/*
 * Keeps one persistent scene object that owns the shared PhotonServer connection, opens it in
 * Start, pumps it every frame and pings it every 20 seconds. Update watches the Status string and,
 * on "Disconected", shows a message once per disconnect, guarded by show_disconect_type. In the
 * game_menu scene it also starts the Reconect coroutine, which tries the stored server up to three
 * times, logs in again with saved credentials and raises reconectEvent, or raises dontConnect.
 * Awake creates the server before Start uses it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Иницилизация серверной части
/// </summary>
public class ServerInit : MonoBehaviour {

    /// <summary>
    /// Переменная сервера
    /// </summary>
    public static PhotonServer photonServer;

	public static string MSG = string.Empty;

    /// <summary>
    /// Проверка подключен ли сервер
    /// </summary>
    public static bool _isConected;
    /// <summary>
    /// Marks a disconnect as already handled, so Update shows the message and starts reconnection
    /// only once; Awake and a successful reconnect clear it.
    /// </summary>
    public static bool show_disconect_type;
    /// <summary>
    /// Backed by PlayerPrefs, so the email survives restarts, while the password only forwards to
    /// pnl_Menu.
    /// </summary>
    public static string p_last_email {
        get{
            return PlayerPrefs.GetString("p_last_email");
        }
        set{    
            PlayerPrefs.SetString("p_last_email",value);
        }
    }
    public static string p_last_pass {
        get{
            return pnl_Menu.p_last_pass;
        }
        set{    
            pnl_Menu.p_last_pass = value;
        }
    }

	public static string client_version="1.32r_c";
	public static string server_need_version="1.32r_s";


	public static event System.Action<object> reconectEvent;
	public static event System.Action<object> dontConnect;

    void Awake(){
		init = this;
		DontDestroyOnLoad(transform.gameObject);

		Application.runInBackground = true;
        photonServer = new PhotonServer();
        show_disconect_type = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public IEnumerator Reconect(){
        int past = 0;
        if(show_disconect_type){
            Debug.Log("START RECONECT");
            // Each pass builds a fresh peer and waits four seconds, so past caps this at three
            // tries, about twelve seconds in all.
            while(photonServer.Status != "Conected" && past < 3){
                ExitGames.Client.Photon.PhotonPeer peer = new ExitGames.Client.Photon.PhotonPeer(photonServer, false);
                string connect_adress = Manager.ServerManager.current_server_check.server_host+":"+Manager.ServerManager.current_server_check.server_port;
                photonServer.Init(peer,connect_adress,"MyMordonServer");
                yield return new WaitForSeconds(4f);   
                past ++;
            }  
            if(photonServer.Status == "Conected"){
                Debug.Log("ISCONNECTED");   
                _isConected = true;
                // Logs in again after the reconnect, sending the platform code from GetPlatformID.
                photonServer.SendOperation("login",p_last_email, pnl_Menu.p_last_pass, GetPlatformID(Application.platform));
                show_disconect_type = false;
				if (reconectEvent != null)
					reconectEvent(1);
            }

			// Reached only when all three tries have failed.
			if(past >= 3 && photonServer.Status != "Conected"){
				if(dontConnect != null)
					dontConnect(0);
			}
        }
    }

    public static ServerInit init;

    void Start () {        
        ExitGames.Client.Photon.PhotonPeer peer = new ExitGames.Client.Photon.PhotonPeer(photonServer, false);
        string connect_adress = Manager.ServerManager.current_server_check.server_host+":"+Manager.ServerManager.current_server_check.server_port;
        photonServer.Init(peer,connect_adress,"MyMordonServer");
        // Set right after Init without waiting for the connection, so Update starts pumping the
        // peer on the first frame.
        _isConected = true;
        photonServer.sInit = this;

		InvokeRepeating ("SendPing", 0.0f, 20f);
    }
	
	public void SendPing(){
		photonServer.PingServer ();
	}

    void Update () {        
        
        if(_isConected){
            // A failing pump is logged and swallowed, so later frames still run the disconnect
            // checks below.
            try{
                photonServer.Update();
                
            }catch(Exception w){
                Debug.Log(w);
            }
        }
		// Only game_menu reconnects by itself. In preload and menu nothing is shown and the flag
		// stays false, so this check repeats every frame.
		if(Application.loadedLevelName == "game_menu" &&  photonServer.Status == "Disconected" && !show_disconect_type){
            InterfaseManager.ShowServerMsg2("global.server_reconnect");
            show_disconect_type = true;
            StartCoroutine(Reconect());
        }else if(photonServer.Status == "Disconected" && !show_disconect_type){
            if(Application.loadedLevelName != "preload" && Application.loadedLevelName != "menu" && Application.loadedLevelName != "FarmMap"){               
                MainInterfase.ShowServerMsg2("global.server_disconnect");
                show_disconect_type = true;
            }else if(Application.loadedLevelName == "FarmMap"){
                FarmInterfase.ShowServerMsg2("global.server_disconnect");
                show_disconect_type = true;
            }
        }
    }

    public void LoadGameLevel(string levelName){
        Application.LoadLevel(levelName);   
    }
   

    void OnApplicationQuit(){
        try{
            photonServer.Disconnect();
            Debug.Log("QUIT");
        }catch(Exception w){
            Debug.Log(w);
        }
    }


    /// <summary>
    /// Windows gives 0, Android 1, iPhone 2, and any other platform, the editor included, 99.
    /// </summary>
    public static int GetPlatformID(RuntimePlatform pl){
        if(pl == RuntimePlatform.WindowsPlayer){
            return 0;
        }else if(pl == RuntimePlatform.Android){
            return 1;
        }else if(pl == RuntimePlatform.IPhonePlayer){
            return 2;
        }
        return 99;
    }


   
}

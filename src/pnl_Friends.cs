/*
 * Drives the friends window. pnl_Friends builds a grid of player rows for one of three filters,
 * and shows the details of the selected player, kept in the static msop. Rows are
 * pnl_Server_Player objects instantiated from a prefab; clicking a row calls back into the static
 * ShowPlayerDate or ShowOffPlayerDate. Each row's Update restyles it every frame against msop and
 * the local friend and ignore lists. Labels and action buttons are static so those static methods
 * can reach them, which means they only work after pnl_Friends.Start has run. pnl_Help swaps help
 * text on topic buttons, and CheckBoxSound mirrors a checkbox into a PlayerPrefs integer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utilit;

public class pnl_Friends : MonoBehaviour
{	
	/// <summary>
	/// Filter ids are only recorded into current_filter by the button handler; the list rebuilds
	/// are chosen by which button was clicked.
	/// </summary>
	public const int FILTER_ALL 	= 0; 	// Filter all players
	public const int FILTER_FRIENDS = 1;		// Filter friend plyers
	public const int FILTER_IGNOR 	= 2;	// Filter ignore players
	
	      BasicControl	b_all;				// filter all button
          BasicControl	b_friends;			// filter friend button
          BasicControl	b_ignor;			// filter ignore button
          BasicControl	b_find;				// find player button
          BasicControl	b_close;			// close window button
    /// <summary>
    /// These are static so the static ShowPlayerDate, ShowOffPlayerDate and UpdatesFIButton can
    /// show, hide and relabel them. All are assigned in Start.
    /// </summary>
    static BasicControl b_send_private = null;	// private message button
    static BasicControl b_add_to_friends;	// friend button
    static BasicControl b_add_to_ignor;		// ignore button
    static UIInput		i_input;			// player name input
    static UISprite		s_pagon;
	
	public static int current_filter;
	public static int current_check;
	
    UIGrid 		g_char_grid;				// грид для вывода игроков
	GameObject	go_char;					// префаб панельки игрока
	/// <summary>
	/// Rows currently in the grid. Every rebuild destroys them and starts a new list.
	/// </summary>
	List<GameObject> charGo;				// список панелек игрока

	/// <summary>
	/// Set by ShowPlayerDate and ShowOffPlayerDate. It is dereferenced by the private, friend and
	/// ignore buttons, by UpdatesFIButton and by every row's Update, so it must be set before any
	/// of those run.
	/// </summary>
	public static Models.mdl_Player_On_server msop;					// инфа о уровне текущего выьранного игрока
	
	static UILabel text_data;
	static UILabel text_name;
	static UILabel text_filter;
	static UILabel text_frnd;
	static UILabel text_ignot;
	static UILabel text_online;
	static UILabel text_in_game_time;
	static UILabel plus_txt_1;
	static UILabel plus_txt_2;
	
	void OnEnable()
	{
		// Each PlayerListLoad rebuilds the "all" view, whatever filter is active. A friends or
		// ignore update relabels the action buttons for msop.
		Manager.PlayerManager.PlayerListLoad 			+= ShowAllChars;
		Manager.PlayerManager.PlayerFriendsIgnorUpdateEvent 	+= UpdatesFIButton;
	}
	void OnDisable()
	{
		Manager.PlayerManager.PlayerListLoad 			-= ShowAllChars;
		Manager.PlayerManager.PlayerFriendsIgnorUpdateEvent 	-= UpdatesFIButton;
	}
	// Use this for initialization
	void Start () 
	{
        b_all = (BasicControl)transform.FindChild("B_All").GetComponent("BasicControl"); 
        b_all.addEventListener("button_click", ButtonClickHandler);

        b_friends = (BasicControl)transform.FindChild("B_Friends").GetComponent("BasicControl");
        b_friends.addEventListener("button_click", ButtonClickHandler); 
		
        b_ignor = (BasicControl)transform.FindChild("B_Ignor").GetComponent("BasicControl");
        b_ignor.addEventListener("button_click", ButtonClickHandler); 
		
        b_find = (BasicControl)transform.FindChild("B_Find").GetComponent("BasicControl");
        b_find.addEventListener("button_click", ButtonClickHandler); 		
		
        b_send_private = (BasicControl)transform.FindChild("B_To_Private").GetComponent("BasicControl");
        b_send_private.addEventListener("button_click", ButtonClickHandler); 
		
        b_add_to_friends = (BasicControl)transform.FindChild("B_To_Friend").GetComponent("BasicControl");
        b_add_to_friends.addEventListener("button_click", ButtonClickHandler);
		
        b_add_to_ignor = (BasicControl)transform.FindChild("B_To_Ignor").GetComponent("BasicControl");
        b_add_to_ignor.addEventListener("button_click", ButtonClickHandler); 	
		
        b_close = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
        b_close.addEventListener("button_click", ButtonClickHandler); 		
		
        g_char_grid = (UIGrid)transform.FindChild("Char").FindChild("Panel").FindChild("Grid").GetComponent("UIGrid");
				
		// Loaded once here; every row in all three filters is instantiated from this prefab.
		go_char = (GameObject)Resources.Load("Pref/Panels/pnl_Server_Player", typeof(GameObject));
		
		charGo 	= new List<GameObject>();
		
		
		
		text_data 			= (UILabel)transform.FindChild("stat_date").GetComponent("UILabel");
		text_name 			= (UILabel)transform.FindChild("name").GetComponent("UILabel");
		text_filter 		= (UILabel)transform.FindChild("Char").FindChild("f_text").GetComponent("UILabel");
		text_frnd 			= (UILabel)transform.FindChild("friend_txt").GetComponent("UILabel");
		text_ignot 			= (UILabel)transform.FindChild("ignor_txt").GetComponent("UILabel");
		text_online 		= (UILabel)transform.FindChild("online").GetComponent("UILabel");
		text_in_game_time 	= (UILabel)transform.FindChild("TimeIngame").GetComponent("UILabel");
		plus_txt_1 			= (UILabel)transform.FindChild("plus_txt_1").GetComponent("UILabel");
		plus_txt_2 			= (UILabel)transform.FindChild("plus_txt_2").GetComponent("UILabel");
		s_pagon 			= (UISprite)transform.FindChild("pagon").GetComponent("UISprite");

		i_input 		= (UIInput)transform.FindChild("Input").GetComponent("UIInput");
		
	}
	
	void ButtonClickHandler(System.Object target, EventArgs args)
    {
        if (target == b_all)
        {
            // The list is rebuilt first and the filter id recorded afterwards. The same order
            // holds for the friends and ignore buttons.
            ShowAllChars(null,null);
			current_filter = FILTER_ALL;
        }
		else if (target == b_close)
		{
			// HidePlayers makes InterfaseManager re-apply the current menu layout, which moves
			// this panel off screen. show_friends is cleared alongside it.
			InterfaseManager.HidePlayers();
			pnl_Players.show_friends = false;
		}
		else if (target == b_friends)
		{
            ShowFriendsChars(null,null);
			current_filter = FILTER_FRIENDS;
		}
		else if (target == b_ignor)
		{
            ShowIgnorChars(null,null);
			current_filter = FILTER_IGNOR;
		}
		else if (target == b_find)
		{
			// The search key is lowercased for the lookup in _OnlinePlayersFind. If it is not
			// found, the stored-data lookup gets the text exactly as typed.
			string tmpStrName = i_input.text.ToLower();
			
			if (Manager.PlayerManager._OnlinePlayersFind.ContainsKey(tmpStrName))
			{
				ShowPlayerDate( Manager.PlayerManager._OnlinePlayersFind[tmpStrName]);
			}
			else
			{
				SQLManagers.GetNoOnlinePlayer( i_input.text );
			}
		}
		else if (target == b_send_private )
		{
			// Points the chat at the selected player with chat id 99, and sets reload so the chat
			// panel picks up the change.
			pnl_Chat.selectedPlayerName = msop.name;
			pnl_Chat.curentChat = 99;
			pnl_Chat.reload		= true;
		}
		else if (target == b_add_to_friends )
		{
			// Toggle: a name not yet in friendsList is sent with -1 and the "friend_add" text; a
			// listed name is sent with 1 and the "friend_remove" text. The button's label is
			// updated later by PlayerFriendsIgnorUpdateEvent.
			if ( !Manager.PlayerManager._PlayerData.friendsList.Contains( msop.name ) )
			{
				ServerInit.photonServer.SetPlayerToFriends( -1, msop.name );
				
				string msg = Localizer.GetText("global.friend_add");
				
				msg	= msg.Replace("%NAME%", msop.name);
				
				InterfaseManager.ShowServerMsg( msg );
			}
			else
			{
				ServerInit.photonServer.SetPlayerToFriends( 1, msop.name );
						
				string msg = Localizer.GetText("global.friend_remove");
				
				msg	= msg.Replace("%NAME%", msop.name);
						
				InterfaseManager.ShowServerMsg( msg );
			}
		}
		else if (target == b_add_to_ignor )
		{
			// Same toggle for the ignore list: -1 with "ignor_add" when absent, 1 with
			// "ignor_remove" when present.
			if ( !Manager.PlayerManager._PlayerData.ignorList.Contains( msop.name ) )
			{
				ServerInit.photonServer.SetPlayerToIgnor( -1, msop.name );
				
				string msg = Localizer.GetText("global.ignor_add");
				
				msg	= msg.Replace("%NAME%", msop.name);
				
				InterfaseManager.ShowServerMsg( msg );
			}
			else
			{
				ServerInit.photonServer.SetPlayerToIgnor( 1, msop.name );
						
				string msg = Localizer.GetText("global.ignor_remove");
				
				msg	= msg.Replace("%NAME%", msop.name);
						
				InterfaseManager.ShowServerMsg( msg );
			}
		}
		
    }
	
	// проверка справок и кнопок под юзера
	static void UpdatesFIButton(System.Object sender, System.EventArgs e)
	{
		
		// Ignor
		if ( Manager.PlayerManager.IsIgnoreCompare( msop.name ) )
		{
			// Each label flips between its add and remove text, according to the PlayerManager
			// comparison for msop.name; msop must already be set.
			b_add_to_ignor.transform.FindChild("Label").GetComponent<UILabel>().text = Localizer.GetText("global.quit_ignor");					
		}
		else
		{
			b_add_to_ignor.transform.FindChild("Label").GetComponent<UILabel>().text = Localizer.GetText("global.to_ignor");					
		}
				
		// Friends
		if ( Manager.PlayerManager.IsFriendsCompare( msop.name ) )
		{
			b_add_to_friends.transform.FindChild("Label").GetComponent<UILabel>().text = Localizer.GetText("global.quit_friend");					
		}
		else
		{
			b_add_to_friends.transform.FindChild("Label").GetComponent<UILabel>().text = Localizer.GetText("global.to_friend");					
		}
	}
	
    public void Show()
    {
        // The list is rebuilt before the panel is moved to the origin.
        ShowAllChars(null,null);
        transform.localPosition = new Vector3(0,0,0);
    }
	
    public void ShowAllChars(System.Object sender, EventArgs e)
    {
        // Destroys every row from the previous build; a fresh list is then created so no destroyed
        // row is referenced.
        for (int i = 0; charGo.Count > 0 && i < charGo.Count; i++ )
		{
			Destroy(charGo[i].gameObject);
		}
		charGo = new List<GameObject>();

		// Works on a copy of the online players, sorted by name with string.CompareTo.
		List<Models.mdl_Player_On_server> playerList = new List<Models.mdl_Player_On_server>( Manager.PlayerManager._OnlinePlayers.Values );
		playerList.Sort ( (Models.mdl_Player_On_server ply1, Models.mdl_Player_On_server ply2) => ply1.name.CompareTo(ply2.name) );
        // The local player's row always comes first, looked up by the lowercased own name. That
        // entry is then removed from the sorted copy, so it is not listed twice.
        if (Manager.PlayerManager._OnlinePlayers.ContainsKey(Manager.PlayerManager._PlayerData.name.ToLower()))
        {
            Models.mdl_Player_On_server tmpPOS = Manager.PlayerManager._OnlinePlayers[Manager.PlayerManager._PlayerData.name.ToLower()];
    
            // Setting transform.parent keeps the world scale, which changes the local scale; the
            // scale is reset to 1 after parenting so rows match the prefab.
            GameObject go1 = (GameObject)Instantiate(go_char, new Vector3(0, 0, 0), transform.rotation);
            charGo.Add(go1);
            go1.transform.parent = g_char_grid.transform;
            go1.transform.localScale = new Vector3(1, 1, 1);
    
            go1.GetComponent<pnl_Server_Player>().Init(tmpPOS, "on");
            playerList.Remove(tmpPOS);
        }
        foreach (Models.mdl_Player_On_server item in playerList)
		{
			GameObject go = (GameObject)Instantiate(go_char, new Vector3(0, 0, 0), transform.rotation);
			charGo.Add(go);
			go.transform.parent = g_char_grid.transform;
            go.transform.localScale = new Vector3(1, 1, 1);

			go.GetComponent<pnl_Server_Player>().Init(item, "on");
		}
		// Grid repositioning is deferred to the end of the frame, after all rows exist.
		StartCoroutine(Reposition());

        // The first row becomes the selection. With no rows, the own name is shown instead; if it
        // is not in _OnlinePlayers, that produces the "not online" message.
        if (charGo.Count > 0)
        {
            ShowPlayerDate(charGo[0].GetComponent<pnl_Server_Player>().pos.name);
        }
        else
        {
            ShowPlayerDate(Manager.PlayerManager._PlayerData.name);
        }

        text_filter.text = Localizer.GetText("global.friend_online");
		
		// Проверка notConfirmedFriendsList
		
		if (Manager.PlayerManager._PlayerData.notConfirmedFriendsList.Count > 0)
		{
			InterfaseManager.ShowFriendsPopUp(Manager.PlayerManager._PlayerData.notConfirmedFriendsList[0]);
		}
    }
    public void ShowFriendsChars(System.Object sender, EventArgs e)
    {
        for (int i = 0; charGo.Count > 0 && i < charGo.Count; i++ )
		{
			Destroy(charGo[i].gameObject);
		}
		charGo = new List<GameObject>();
		
		
				
		// Friends are split into online player objects and names not found in _OnlinePlayers,
		// which become offline rows.
		List<string> 	tmpOffList	= new List<string>(Manager.PlayerManager._PlayerData.friendsList);
		List<string> 	tmpDelList	= new List<string>();
		List<Models.mdl_Player_On_server> tmpOnList	= new List<Models.mdl_Player_On_server>();

		foreach (string item in tmpOffList)
		{
			if (Manager.PlayerManager._OnlinePlayers.ContainsKey(item))
			{
				tmpOnList.Add(Manager.PlayerManager._OnlinePlayers[item]);	
			}
			else
			{
				tmpDelList.Add( item );
			}
		}
		// Online friends are sorted and added first, then the offline names, sorted separately, so
		// online friends always lead the list.
		tmpOnList.Sort ( (Models.mdl_Player_On_server ply1, Models.mdl_Player_On_server ply2) => ply1.name.CompareTo(ply2.name) );
		
		foreach (Models.mdl_Player_On_server item in tmpOnList)
		{
			if (Manager.PlayerManager._PlayerData.friendsList.Contains(item.name))
			{
				GameObject go = (GameObject)Instantiate(go_char, new Vector3(0, 0, 0), transform.rotation);
				charGo.Add(go);
				go.transform.parent = g_char_grid.transform;
				go.transform.localScale = new Vector3(1, 1, 1);
				
				go.GetComponent<pnl_Server_Player>().Init(item, "on");
			}
		}
		
		tmpDelList.Sort( (string ply1, string ply2) => ply1.CompareTo(ply2) );
		
		foreach (string item in tmpDelList)
		{		
			GameObject go = (GameObject)Instantiate(go_char, new Vector3(0, 0, 0), transform.rotation);
			charGo.Add(go);
			go.transform.parent = g_char_grid.transform;
			go.transform.localScale = new Vector3(1, 1, 1);

			// Offline rows get status "off", so clicking them opens the offline view.
			go.GetComponent<pnl_Server_Player>().InitOff(item, "off");
		}
		StartCoroutine(Reposition());

        if (charGo.Count > 0)
        {

            // Rows built here may be offline; an offline first row is shown through the offline
            // view, which needs no _OnlinePlayers entry.
            if (tmpOnList.Contains(charGo[0].GetComponent<pnl_Server_Player>().pos))
            {
                ShowPlayerDate(charGo[0].GetComponent<pnl_Server_Player>().pos.name);
            }
            else
            {
                ShowOffPlayerDate(charGo[0].GetComponent<pnl_Server_Player>().pos);
            }
        }
        else
        {
            ShowPlayerDate(Manager.PlayerManager._PlayerData.name);
        }
        text_filter.text = Localizer.GetText("global.friend_fr");
    }

    public void ShowIgnorChars(System.Object sender, EventArgs e)
    {
        for (int i = 0; charGo.Count > 0 && i < charGo.Count; i++ )
		{
			Destroy(charGo[i].gameObject);
		}
		charGo = new List<GameObject>();
		
		// Only online players appear here; a name in ignorList with no entry in _OnlinePlayers
		// gets no row.
		List<Models.mdl_Player_On_server> playerList = new List<Models.mdl_Player_On_server>( Manager.PlayerManager._OnlinePlayers.Values );
		playerList.Sort ( (Models.mdl_Player_On_server ply1, Models.mdl_Player_On_server ply2) => ply1.name.CompareTo(ply2.name) );

        foreach (Models.mdl_Player_On_server item in playerList)
        {
            if ( Manager.PlayerManager._PlayerData.ignorList.Contains(item.name))
            {
                GameObject go = (GameObject)Instantiate(go_char, new Vector3(0, 0, 0), transform.rotation);
                charGo.Add(go);
                go.transform.parent = g_char_grid.transform;
                go.transform.localScale = new Vector3(1, 1, 1);

                go.GetComponent<pnl_Server_Player>().Init(item, "on");
            }			
		}
		StartCoroutine(Reposition());

        if (charGo.Count > 0)
        {
            ShowPlayerDate(charGo[0].GetComponent<pnl_Server_Player>().pos.name);
        }
        else
        {
            ShowPlayerDate(Manager.PlayerManager._PlayerData.name);
        }

        text_filter.text =  Localizer.GetText("global.friend_ig");
    }
	
    public static void ShowPlayerDate(string name)
    {
		// A name missing from _OnlinePlayers leaves msop and all labels as they were, and only
		// pushes a message with %NAME% replaced.
		if (Manager.PlayerManager._OnlinePlayers.ContainsKey( name ))
		{
			Models.mdl_Player_On_server tmpPOS = Manager.PlayerManager._OnlinePlayers[name];
			
			msop = tmpPOS;
			
			text_name.text = tmpPOS.name;
			
			string tmpStr = Localizer.GetText("global.time_in_game");
			
			// Example: 200 in time_in_game gives 200/60 = 3.33, which Mathf.Round turns into "3".
			tmpStr = tmpStr.Replace("%INGAMETIME%", Mathf.Round( tmpPOS.time_in_game / 60f ).ToString() );
			
			text_in_game_time.text = tmpStr;
			
			text_online.text = "[bee22d](Online)[-]";
			
			// One value per line, with blank lines separating three groups; the scene labels
			// beside text_data are expected to follow this order.
			text_data.text = 	tmpPOS.level 			+ "\n" + 
								tmpPOS.rating_farm 		+ "\n" + 
								tmpPOS.charCount 		+ "\n" + 
			                    tmpPOS.friendsList.Count+ "\n" +  
			                    tmpPOS.ignorList.Count  + "\n" + 
								"\n" +
								tmpPOS.rating_all		+ "\n" +  
			                    tmpPOS.rating_battle 	+ "\n" +  
			                    tmpPOS.rating_rank 		+ "\n" + tmpPOS.farm_rating_plus + "\n" + 
								"\n" +
								tmpPOS.game 			+ "\n" +  
			                    tmpPOS.win 				+ "\n" +  
								tmpPOS.lose 			+ "\n" +  
			                    tmpPOS.kill 			+ "\n" +  
			                    tmpPOS.death			+ "\n" +  
			                    tmpPOS.set_dmg 			+ "\n" +  
			                    tmpPOS.get_dmg 			+ "\n" + 
								"\n";
			
			// The rank badge sprite name is "gr" followed by the rank level returned for
			// rating_rank.
			s_pagon.spriteName = "gr" + Manager.PlayerManager.GetTeamRankLvl(tmpPOS.rating_rank);
			
			text_frnd.text = string.Empty;
			text_ignot.text = string.Empty;
			
            // Each name is followed by ", ", including the last one.
            foreach (string frnd in tmpPOS.friendsList )
            {
                text_frnd.text += frnd + ", ";
            }
            foreach (string ign in tmpPOS.ignorList )
            {
                text_ignot.text += ign + ", ";
            }
			
            // On the local player's own profile the three action buttons are hidden and the two
            // extra lines come from GetUpPlusTxt1. For other players the buttons are shown, the
            // lines are cleared and the button labels are refreshed.
            if (tmpPOS.name == Manager.PlayerManager._PlayerData.name)
            {
                b_send_private.GetComponent<Show_Hide_Button>().Hide();
                b_add_to_ignor.GetComponent<Show_Hide_Button>().Hide();
                b_add_to_friends.GetComponent<Show_Hide_Button>().Hide();
					
				string[] tmpArray = Manager.PlayerManager.GetUpPlusTxt1();
					
				plus_txt_1.text = tmpArray[0];
				plus_txt_2.text = tmpArray[1];
            }
            else
            {
                b_send_private.GetComponent<Show_Hide_Button>().Show();
                b_add_to_ignor.GetComponent<Show_Hide_Button>().Show();
                b_add_to_friends.GetComponent<Show_Hide_Button>().Show();

				plus_txt_1.text = string.Empty;
				plus_txt_2.text = string.Empty;
					
				UpdatesFIButton(null, null);
				
            }	
		}
		else
		{
			string tmpStr = Localizer.GetText("global.players_not_online");
			
			tmpStr 			= tmpStr.Replace("%NAME%", name);
			
			InterfaseManager.ShowServerMsg( tmpStr );
		}
		
    }
	
    public static void ShowOffPlayerDate(Models.mdl_Player_On_server mps)
    {
        // msop is set to the passed object without any lookup. The in-game time label is not
        // updated here, so it keeps its previous text.
        msop = mps;

        text_name.text = mps.name;

        text_online.text = "[ff0000](Offline)[-]";

        text_data.text = mps.level + "\n" + mps.rating_farm + "\n" + mps.charCount + "\n" + mps.friendsList.Count + "\n" + mps.ignorList.Count + "\n" +
                        "\n" + 
                        mps.rating_all + "\n" + mps.rating_battle + "\n" + mps.rating_rank + "\n" + mps.farm_rating_plus + "\n" + 
                        "\n" + 
                        mps.game + "\n" + mps.win + "\n" + 
                        mps.lose + "\n" + mps.kill + "\n" + 
                        mps.death + "\n" + mps.set_dmg + "\n" + 
                        mps.get_dmg + "\n" + "\n";

        s_pagon.spriteName = "gr" + Manager.PlayerManager.GetTeamRankLvl(mps.rating_rank);

        text_frnd.text = string.Empty;
        text_ignot.text = string.Empty;
		
        foreach (string frnd in mps.friendsList)
        {
            text_frnd.text += frnd + ", ";
        }
        foreach (string ign in mps.ignorList )
        {
            text_ignot.text += ign + ", ";
        }

        if (mps.name == Manager.PlayerManager._PlayerData.name)
        {
            b_send_private.GetComponent<Show_Hide_Button>().Hide();
            b_add_to_ignor.GetComponent<Show_Hide_Button>().Hide();
            b_add_to_friends.GetComponent<Show_Hide_Button>().Hide();
        }
        else
        {
            // The private message button is hidden for offline players too; only friend and ignore
            // actions stay available.
            b_send_private.GetComponent<Show_Hide_Button>().Hide();
            b_add_to_ignor.GetComponent<Show_Hide_Button>().Show();
            b_add_to_friends.GetComponent<Show_Hide_Button>().Show();

			plus_txt_1.text = string.Empty;
			plus_txt_2.text = string.Empty;

            UpdatesFIButton(null, null);

        }

    }
    IEnumerator Reposition()
	{
		// Waiting for the end of the frame lets the rows created this frame be parented before the
		// grid repositions them.
		yield return new WaitForEndOfFrame();
		g_char_grid.repositionNow = true;
	}


}
/// <summary>
/// One row in the friends grid. Init or InitOff fill it, a click opens the matching detail view,
/// and Update restyles it each frame.
/// </summary>
public class pnl_Server_Player : MonoBehaviour
{
    private BasicControl     b_check;    // кнопка
    private UILabel          l_name;     // имя добавляемого человека
    private UISprite         s_pagon;
    private UISprite         s_bg;       // бакграунд
    /// <summary>
    /// Declared with the same name as the inherited Object.name, so it hides that member; assigning
    /// it does not rename the GameObject.
    /// </summary>
    public  string           name;       // имя игрока для сетки
    private bool             isLoad;
    public Models.mdl_Player_On_server pos;     // инфо об игроке
    /// <summary>
    /// "on" routes a click to ShowPlayerDate by name; any other value routes it to
    /// ShowOffPlayerDate with pos.
    /// </summary>
    private string           status = "on";	// состояние игрока

    void Awake()
    {
		// The button control sits on the row object itself, so the whole row is clickable.
		b_check = (BasicControl)GetComponent("BasicControl");
        b_check.addEventListener("button_click", ButtonClickHandler);

		l_name 			= (UILabel)transform.FindChild("Label").GetComponent("UILabel");
		
		// Rows are created after InterfaseManager's one-time FontResizer pass in Start, so each
		// row adds its own resizer and calls Resize.
		l_name.gameObject.AddComponent<FontResizer>().Resize();
		
		s_bg 			= (UISprite)transform.FindChild("bg").GetComponent("UISprite");
		s_pagon 		= (UISprite)transform.FindChild("pagon").GetComponent("UISprite");


    }
    void ButtonClickHandler(System.Object target, EventArgs args)
    {

        if (target == b_check)
        {
            if (status == "on")
            {
                pnl_Friends.ShowPlayerDate(pos.name);
            }
            else
            {
                pnl_Friends.ShowOffPlayerDate(pos);
            }
        }
    }
	public void Init(Models.mdl_Player_On_server ps, string t)
	{
        pos = ps;
        name = ps.name;
        status = t;

        // The label reads name plus level, for example "(12)". The own row is drawn orange with
        // the bold font from pnl_Battle_Menu_Main_Button.pbmmb; other rows are green.
        if (ps.name == Manager.PlayerManager._PlayerData.name)
        {
            l_name.text = pos.name + " (" + pos.level + ")";
            l_name.color = new Color32(242, 100, 14, 255);
            l_name.font = pnl_Battle_Menu_Main_Button.pbmmb.helios_25b;
            l_name.MakePixelPerfect();
        }
        else
        {
            l_name.text = pos.name + " (" + pos.level + ")";
            l_name.color = new Color32(190, 226, 45, 255);
            l_name.MakePixelPerfect();
        }
        isLoad = true;
	}

    public void InitOff(string ps, string t)
    {
        status = t;
        name = ps;

        // Requests the stored data for this name, passing the row so the result can be delivered
        // to it.
        SQLManagers.GetNoOnlinePlayerData(ps, this);


        if (pos.name == Manager.PlayerManager._PlayerData.name)
        {
            l_name.text = pos.name + " (Offline)";
            l_name.color = new Color32(242, 100, 14, 255);
            l_name.font = pnl_Battle_Menu_Main_Button.pbmmb.helios_25b;
            l_name.MakePixelPerfect();
        }
        else
        {
            l_name.text = pos.name + " (Offline)";
            l_name.color = new Color32(190, 226, 45, 255);
            l_name.MakePixelPerfect();
        }
        isLoad = true;
    }


	// Update is called once per frame
	void Update () 
	{
        // Runs every frame once pos is set. The row is highlighted while it matches msop; friends
        // turn white and ignored players a brown tone, and rows that are neither keep the colour
        // from Init. The rank badge is refreshed each frame as well.
        if (pos != null)
        {
            if (pnl_Friends.msop.name == pos.name)
            {
                s_bg.spriteName = "button_roll";
            }
            else
            {
                s_bg.spriteName = "button_normal";
            }

            if (Manager.PlayerManager._PlayerData.friendsList.Contains(pos.name))
            {
                l_name.color = new Color32(255, 255, 255, 255);
            }
            else if (Manager.PlayerManager._PlayerData.ignorList.Contains(pos.name))
            {
                l_name.color = new Color32(203, 146, 72, 255);
            }

            s_pagon.spriteName = "gr" + Manager.PlayerManager.GetTeamRankLvl(pos.rating_rank);
    	}
	}
}


/// <summary>
/// Help popup: topic buttons replace the manual text, and OK moves the panel off screen.
/// </summary>
public class pnl_Help : MonoBehaviour
{
    private BasicControl     b_close;
    private BasicControl     b_baracks;
    private BasicControl     b_upgrade;
    private UILabel          l_help_text;
    void Start()
    {
        b_close = (BasicControl)transform.FindChild("B_Ok").GetComponent("BasicControl");
        b_close.addEventListener("button_click", ButtonClickHandler);
		
		b_baracks = (BasicControl)transform.FindChild("B_T_Barack").GetComponent("BasicControl");
        b_baracks.addEventListener("button_click", ButtonClickHandler);
		
		b_upgrade = (BasicControl)transform.FindChild("B_T_Upgrade").GetComponent("BasicControl");
        b_upgrade.addEventListener("button_click", ButtonClickHandler);
		
		l_help_text = (UILabel)transform.FindChild("ManualText").GetComponent("UILabel");

    }

    void ButtonClickHandler(System.Object target, EventArgs args)
    {
        if (target == b_close)
        {
            // Moves the panel to x -5000 while keeping z -400; Show returns it to the origin at
            // the same depth.
            transform.localPosition = new Vector3(-5000, 0, -400);
        }
		else if (target == b_baracks)
		{
			// Topic text comes from the Localizer keys, replacing whatever text was shown before.
			l_help_text.text = Localizer.GetText("help.b_baracks");
		}
		else if (target == b_upgrade)
		{
			l_help_text.text = Localizer.GetText("help.b_upgrade");
		}
    }
    public void Show()
    {
        transform.localPosition = new Vector3(0, 0, -400);
    }
	
	void Update()
	{

	}
}

/// <summary>
/// Keeps a checkbox in step with a PlayerPrefs integer stored under ch_name: 1 means checked and 0
/// means unchecked.
/// </summary>
public class CheckBoxSound : MonoBehaviour
{
    public string ch_name;
    /// <summary>
    /// Reads and writes the stored integer directly, so the value persists between sessions.
    /// PlayerPrefs.GetInt returns 0 for a missing key.
    /// </summary>
    int sound_check
    {
        set
        {
            PlayerPrefs.SetInt(ch_name, value);
        }
        get
        {
            return PlayerPrefs.GetInt(ch_name);
        }
    }

    public bool isLoad;

    UICheckbox check;

    void Start()
    {
        check = transform.GetComponent<UICheckbox>();

        // Creates the key with 0 on first use, so the checkbox starts unchecked.
        if (!PlayerPrefs.HasKey(ch_name))
        {
            PlayerPrefs.SetInt(ch_name, 0);
        }

        // Only a stored value of exactly 1 checks the box; any other number leaves it unchecked.
        if (sound_check == 1)
        {
            check.isChecked = true;
        }
        else
        {
            check.isChecked = false;
        }
        isLoad = true;
    }

    void OnActivate(bool cheked)
    {

        // OnActivate writes only after Start has set isLoad, so activation callbacks before then
        // leave the stored value alone.
        if (isLoad)
        {
            if (cheked == true)
            {
                sound_check = 1;
            }
            else
            {
                sound_check = 0;
            }

            Debug.Log(ch_name + " " + cheked + " -- " + sound_check);
        }
    }

    void Update()
    {
    }

}

/*
 * Drives a panel that shows who is online on the server, looks up a player by typed name, and
 * toggles the players view. Start finds the child widgets and loads the row prefab. After a short
 * delay it asks the player manager for this player's data and the online list. Manager events
 * reach the panel only while it is enabled. ReupdateList rebuilds the list as grid rows or as one
 * text label, depending on pnl_Chat.B_Chang_View. The static show_friends flag is flipped by the
 * friends button and read every frame to choose that button's sprite.
 */
using UnityEngine;
using System.Collections;
using Models;
using System.Collections.Generic;
using Utilit;
public class pnl_Players : MonoBehaviour {
	private UILabel playetOnServerCount;
	private UILabel playerOnServer;
	private BasicControl b_show_detals;
	private BasicControl b_show_friends;
	public List<GameObject> plList;
	public UIGrid pl_grid;
	public GameObject plObj;
	public UIInput text_Label;
	/// <summary>
	/// Static, so every instance shares it; Start resets it to false.
	/// </summary>
	public static bool show_friends =false;
	void OnEnable()
	{
		// Both events go to the same handler, and OnDisable removes it, so a disabled panel gets
		// no callbacks.
		Manager.PlayerManager.PlayerListLoad+= OnPlayerListLoad;
		Manager.PlayerManager.PlayerFriendsIgnorUpdateEvent+= OnPlayerListLoad;
	}
	void OnDisable()
	{
		Manager.PlayerManager.PlayerListLoad-= OnPlayerListLoad;
		Manager.PlayerManager.PlayerFriendsIgnorUpdateEvent-=OnPlayerListLoad;
	}
	// Use this for initialization
	void Start () {
		show_friends=false;
		// Each child lookup assumes the named child exists; a missing child makes the chained call
		// throw.
		b_show_detals = (BasicControl)transform.FindChild("B_Find").GetComponent("BasicControl");
		b_show_detals.addEventListener("button_click", ButtonClickHandler);

		b_show_friends =(BasicControl) transform.FindChild("B_Friends").GetComponent("BasicControl");
		b_show_friends.addEventListener("button_click", ButtonClickHandler);

		playetOnServerCount = (UILabel)transform.FindChild("PlayerCount").GetComponent ("UILabel");
		playerOnServer = (UILabel)transform.FindChild ("OnServer").FindChild ("PlayerText").GetComponent ("UILabel");
		plObj = (GameObject)Resources.Load("Pref/Panels/pl_on_server", typeof(GameObject));
		pl_grid = (UIGrid)transform.FindChild ("OnServer").FindChild ("g_panel").GetComponent ("UIGrid");
		plList = new List<GameObject> ();

		StartCoroutine (GetPlayerData ());
	}

	private void ButtonClickHandler(object target, System.EventArgs args)
	{
		if (target == b_show_detals) {
			// The online lookup uses the lowercased text, but the offline query gets the text
			// exactly as typed.
			string name=text_Label.text.ToLower();
			if(Manager.PlayerManager._OnlinePlayersFind.ContainsKey(name))
			{
				InterfaseManager.ShowPlayers();
				pnl_Friends.ShowPlayerDate(Manager.PlayerManager._OnlinePlayersFind[name]);
			}
			else
			{
				SQLManagers.GetNoOnlinePlayer(text_Label.text);
			}
		}
		else if(target == b_show_friends)
		{
			// Each click flips the flag and shows or hides the players view to match.
			if(!show_friends)
			{
				InterfaseManager.ShowPlayers();
				show_friends=true;
			}
			else
			{
				InterfaseManager.HidePlayers();
				show_friends=false;
			}
		}
	}

	void SetColorSet()
	{
		if(!show_friends)
		{
			b_show_friends.transform.FindChild("Background").GetComponent<UISprite>().spriteName="button_chat_none";
		}
		else
		{
			b_show_friends.transform.FindChild("Background").GetComponent<UISprite>().spriteName="button_chat_check";
		}
	}
	public IEnumerator GetPlayerData()
	{
		yield return new WaitForSeconds(0.1f);
		Manager.PlayerManager.GetMyPlayerData();
		GetPlayerOnServer ();
	}

	void GetPlayerOnServer()
	{
		Manager.PlayerManager.GetPlayerOnServer();
	}

	/// <summary>
	/// On every list load or friends/ignore change, sets the friends button label to the localized
	/// online text.
	/// </summary>
	private void OnPlayerListLoad(object sender, System.EventArgs e)
	{
		if(Manager.PlayerManager._OnlinePlayers.Count<=99)
			b_show_friends.transform.FindChild("Label").GetComponent<UILabel>().text=Localizer.GetText("global.player_online");
		else
			b_show_friends.transform.FindChild("Label").GetComponent<UILabel>().text=Localizer.GetText("global.player_online");
	}

	public void ReupdateList()
	{
		if (pnl_Chat.B_Chang_View==1) 
		{
			playerOnServer.text=string.Empty;
			// Old rows are destroyed and the list replaced, so repeated calls don't stack
			// duplicate rows.
			for(int i=0;plList.Count>0 && i<plList.Count;i++)
			{
				Destroy(plList[i].gameObject);
			}
			plList=new List<GameObject>();
			pl_grid.repositionNow=true;
			foreach( KeyValuePair<string,mdl_Player_On_server> item in Manager.PlayerManager._OnlinePlayers)
			{
				// Skips the local player's own entry, matched by name against the dictionary key.
				if(Manager.PlayerManager._PlayerData.name!=item.Key)
				{
					GameObject pl;
					pl= (GameObject)Instantiate(plObj,transform.position,transform.rotation);
					plList.Add(pl);
					pl.transform.parent=pl_grid.transform;
					pl.transform.localScale=new Vector3(1,1,1);
					// New rows start far off to the side until the grid lays them out.
					pl.transform.localPosition=new Vector3(10000,0,0);
					pl.GetComponent<pnl_player_on_server>().Init(item.Value);	 
				}	
			}
			// Asks the grid to reposition again 0.1 s later, after the new rows exist.
			StartCoroutine(RePosition());
		}
		else
		{
			for(int i=0;plList.Count>0 && i<plList.Count;i++)
			{
				Destroy(plList[i].gameObject);
			}
			plList=new List<GameObject>();
			playerOnServer.text=string.Empty;
			// The count is the whole dictionary, so 5 entries including yourself show "On Server 5
			// p" but list 4 names.
			playetOnServerCount.text="On Server "+Manager.PlayerManager._OnlinePlayers.Count +" p";
			foreach(KeyValuePair<string,mdl_Player_On_server> item in Manager.PlayerManager._OnlinePlayers)
			{
				if(Manager.PlayerManager._PlayerData.name!=item.Key)
				{
					string name=item.Value.name;
					string level=item.Value.level.ToString();
					string online=item.Value.player_status.ToString();
					// Ignore is checked before friends, so an ignored friend shows in red; friends
					// show in green and others get no color tag.
					if(Manager.PlayerManager.IsIgnoreCompare(name))
						playerOnServer.text+="[FF0000]["+online+"] "+ name+" - " +level+ "\n[-]";
					else if(Manager.PlayerManager.IsFriendsCompare(name))
						playerOnServer.text+="[00FF00]["+online+"] "+ name+" - " +level+ "\n[-]";
					else
						playerOnServer.text+="["+online+"] "+ name+" - " +level+ "\n";
				}	
			}
		}
	}

	IEnumerator RePosition()
	{
		yield return new WaitForSeconds(0.1f);
		pl_grid.repositionNow=true;
	}
	// Update is called once per frame
	void Update () 
	{
		// Polls the flag every frame, so the sprite follows show_friends however it changes.
		SetColorSet();
	
	}
}

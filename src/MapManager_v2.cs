/*
 * Builds and runs the battle map scene. Start loads prefabs, finds spawn points and reports
 * loading stage 1 to the server. When BattleManager raises CharsGameListLoad, SetCharOnMap numbers
 * the room's characters and GenerateMap spawns one object for each, as the local player, a
 * teammate or an enemy. The sequential IDs given there key both mapCharDic and objList, and the
 * later turn, move, shot, explosion and drop handlers look objects up by IDs taken from server
 * activity records. Start must run before the character list arrives, because it creates objList
 * and the other collections that GenerateMap fills.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using TORDATEC;
using Utilit;
using Models;
using Manager;

public class MapManager_v2 : MonoBehaviour
{
	#region VARIABLES

	/// <summary>
	/// Team numbers as carried in mdl_Character.playerTeam. Red takes spawn points from redTeeamTrg
	/// and glows yellow; blue takes them from blueTeeamTrg and glows blue.
	/// </summary>
	public const int SIDE_RED = 1;
	public const int SIDE_BLUE = 2;

	public Camera		camera;
	#region STATIC VARIABLES
	public static string debug_txt = string.Empty;
	public static Manager.ArrmorManager armManager;

	/// <summary>
	/// Characters keyed 0..n-1 in the order of the room's character list. SetNowTurn and SetTurn
	/// use the same key to reach objList, so this numbering and the object IDs from GenerateMap
	/// must stay in step.
	/// </summary>
	public static Dictionary<int, mdl_Character> mapCharDic;
	/// <summary>
	/// Spawned character objects keyed by the ID assigned in GenerateMap; the activity handlers
	/// index it with IDs received from the server.
	/// </summary>
	public static Dictionary<int, GameObject> objList;
	/// <summary>
	/// Drop boxes keyed by the server's drop ID; Drop adds entries, DropTo updates or removes them.
	/// </summary>
	public static Dictionary<int, GameObject> dropList;
	public static List<GameObject> patchsideModel;
	/// <summary>
	/// Holds one map mark per name, so a name never has more than one mark on the board.
	/// </summary>
	public static Dictionary<string, GameObject> mark_dick;

	/// <summary>
	/// Raised at the end of GenerateMap, after every character is spawned, with a null sender and
	/// null arguments.
	/// </summary>
	public static event EventHandler LoadMapComplitEvent;

	#endregion
	/// <summary>
	/// Set to true once a turn has been handed to one of the local player's characters; Show checks
	/// it before reporting EndMove.
	/// </summary>
	public bool canWalk;



	/// <summary>
	/// Spawn points found by tag in Start and indexed by a per-team counter in GenerateMap.
	/// </summary>
	public GameObject[]		blueTeeamTrg;
	public GameObject[]		redTeeamTrg;
	GameObject				markObj;
	#region OBJECT VARIABLES
	public GameObject		player;
	public GameObject		enemy;
	public GameObject		friends;

	public GameObject		cameraTrg;
	public GameObject		dropBox;
	#endregion

	public Color			myTeamColor;
	public Color			OtheTeamColor;
	private Color			team_1_color = Color.yellow;
	private Color			team_2_color = Color.blue;

	/// <summary>
	/// Team of the local player's characters, or -1 when no character in the room carries the local
	/// player's name.
	/// </summary>
	public	static int					youTeam;

	#region ANIMATION CONSTANTS

	#region ANIMATION NAMES



	#endregion

	#region ANIMATION DURATIONS

	/// <summary>
	/// Objects that the training variants of the shooting and explosion handlers use in place of
	/// objList.
	/// </summary>
	public List<GameObject> target_list;
	#endregion

	#endregion

	public List<GameObject> TargetList
	{
		get
		{
			return target_list;
		}
	}

	#endregion

	void OnEnable(){
		// Subscribing only while enabled means a disabled map does not spawn characters when the
		// list arrives.
		BattleManager.CharsGameListLoad += SetCharOnMap;
	}
	void OnDisable(){
		BattleManager.CharsGameListLoad -= SetCharOnMap;
	}

	void HandleLog (string logString, string stackTrace, LogType type)
	{
	}

	void Avake(){
		BattleManager.Init ();
	}

	void Start () {
		gameObject.GetComponent<ControlManager>().enabled = true;
		EnemyShowHideManager show_hide = gameObject.AddComponent<EnemyShowHideManager>();
		show_hide.Init ();
		armManager  = new ArrmorManager ();
		armManager.Init ();

		canWalk = false;
		allEndWalk = true;
		// GenerateMap and the drop and mark handlers fill these collections, so they must exist
		// before the character list event fires.
		dropList = new Dictionary<int, GameObject> ();
		objList = new Dictionary<int, GameObject> ();
		patchsideModel = new List<GameObject>();
		mark_dick = new Dictionary<string, GameObject> ();
		cameraTrg = GameObject.Find ("cameraTrg").gameObject;
		blueTeeamTrg = GameObject.FindGameObjectsWithTag ("bluetr");
		redTeeamTrg = GameObject.FindGameObjectsWithTag ("redtr");
		dropBox = (GameObject)Resources.Load ("Pref/Drop",typeof(GameObject));
		// The same prefab is loaded for all three roles; GenerateMap instantiates player for every
		// character and tells the roles apart by tag.
		player = (GameObject)Resources.Load("Pref/Player3",typeof(GameObject));
		enemy = (GameObject)Resources.Load("Pref/Player3",typeof(GameObject));
		friends = (GameObject)Resources.Load("Pref/Player3",typeof(GameObject));
		markObj = (GameObject)Resources.Load("Pref/Mark",typeof(GameObject));

		ControlManager.Init (this);

		// Stage 1 tells the server the map is loading; ServerSendComplitLoading reports stage 2
		// once the characters are spawned.
		ServerInit.photonServer.SetLoadingMap (1);

		MainInterfase.l_loading_text.text = Localizer.GetText ("global.load_map_2");

	}

	void OnGUI(){
	}
	public bool allEndWalk = true;

	/// <summary>
	/// Registers this instance with BattleManager, replaces mapCharDic, numbers the room's
	/// characters from 0 in list order, then spawns them.
	/// </summary>
	public void SetCharOnMap(object sender, System.EventArgs e){
		Manager.BattleManager.mm2 = this;
		mapCharDic = new Dictionary<int, mdl_Character> ();
		int num = 0;
		foreach(mdl_Character chr in BattleManager._GameRoomData.game_chars){
			mapCharDic.Add(num,chr);
			num++;
		}
		GenerateMap();
	}

	//Main game logic
	public void GenerateMap(){
		// num1 walks spawn points of the local team and is shared by own characters and teammates,
		// num3 walks the enemy team's points, and num2 is the object ID across all characters.
		// Example with A (mine), B (teammate), C and D (enemies): A gets point 0 and ID 0, B gets
		// point 1 and ID 1, C gets enemy point 0 and ID 2, D gets enemy point 1 and ID 3.
		int	num1 = 0;
		int num2 = 0;
		int num3 = 0;
		youTeam = -1;
		// The local team is found first, so the branches below can tell teammates from enemies
		// whatever the list order.
		foreach(mdl_Character charvar in mapCharDic.Values){
			if(charvar._PlayerName == PlayerManager._PlayerData.name){
				youTeam = charvar.playerTeam;
			}
		}
		foreach (mdl_Character chr in mapCharDic.Values) {
			//Основной
			if( chr._PlayerName == PlayerManager._PlayerData.name){
				GameObject	side = GetSide(chr.playerTeam, num1);
				if(chr.playerTeam == SIDE_BLUE)	{
					GameObject.Find("cameraTrg").transform.eulerAngles = new Vector3(0,225f,0);
				}
				num1++;
				Vector3	pos;

				// A negative cell_position puts the character on its spawn point; otherwise it
				// stands on that map cell.
				if(chr.cell_position<0){
					pos = side.transform.position;
				}else{
					pos =  TORDATEC_Main.map_generator.l_map[chr.cell_position].GO.transform.position; 
				}

				GameObject	obj = (GameObject)UnityEngine.Object.Instantiate(player,pos, side.transform.rotation);

				obj.GetComponent<playerMove> ().chr = chr;
				// Moves for the turn are the base moves plus the moves-skill bonus at the bought
				// level, minus the overload penalty, e.g. 4 + 2 - 1 = 5.
				obj.GetComponent<playerMove> ().newMoves = chr.ch_sk_moves + Utilit.SkillsConfigParser._skillsList ["moves"] [chr.ch_skill_buy.skill_moves_lvl].add - PlayerManager.GetoOverload (chr);
				obj.GetComponent<playerMove> ().ID = num2;
				obj.tag = "Player";
				obj.transform.FindChild("Player").tag = "PlayerMdl";

				// If the ID is already taken, the new object is destroyed and num2 does not
				// advance, though the spawn-point counter already has.
				if (!objList.ContainsKey (num2))
					objList.Add (num2, obj);
				else { UnityEngine.Object.Destroy(obj); continue; }
				EnemyShowHideManager.team_a.Add (num2,new Models.mdl_Enemy_View(num2));

				// The camera follows the last local character spawned, and BattleManager.myTeam
				// and ControlManager.player are set from that same character.
				cameraTrg.GetComponent<cameraTouchMove>().SetTarget(obj);
				
				pnl_Char_Panel.AddCharToButton (num2,chr.ch_name,chr.ch_ID);

				IndicatorController.CreateLifeIndicator(obj,num2,1);

				num2++;
				BattleManager.myTeam = chr.playerTeam;
				ControlManager.player = obj;
				if(!MainInterfase.pName.Contains(chr._PlayerName)) MainInterfase.pName.Add(chr._PlayerName);
				
				// The myTeamColor set here is later used to colour marks in SetMark.
				if(chr.playerTeam == SIDE_RED){
					obj.GetComponent<PlayerView>().SetGlowColor(team_1_color);
					myTeamColor = team_1_color;
				}else if(chr.playerTeam == SIDE_BLUE){
					obj.GetComponent<PlayerView>().SetGlowColor(team_2_color);
					myTeamColor = team_2_color;
				}
			}
			//тиммейт
			else if( chr._PlayerName != PlayerManager._PlayerData.name && chr.playerTeam == youTeam){
				GameObject	side = GetSide(chr.playerTeam, num1);
				num1++;

				Vector3	pos;
				if(chr.cell_position<0){
					pos = side.transform.position;
				}else{
					pos =  TORDATEC_Main.map_generator.l_map[chr.cell_position].GO.transform.position; 
				}

				GameObject	obj = (GameObject)UnityEngine.Object.Instantiate(player,pos, side.transform.rotation);
				obj.tag = "Friends";
				obj.transform.FindChild("Player").tag = "FriendsMdl";
				obj.GetComponent<playerMove>().chr = chr;
				obj.GetComponent<playerMove>().ID = num2;
				if(!objList.ContainsKey(num2))
					objList.Add(num2,obj);
				else{ UnityEngine.Object.Destroy(obj); continue; }
				IndicatorController.CreateLifeIndicator(obj,num2,1);

				EnemyShowHideManager.team_a.Add(num2, new Models.mdl_Enemy_View(num2));
								
				num2++;
				if(!MainInterfase.pName.Contains(chr._PlayerName)) MainInterfase.pName.Add(chr._PlayerName);
				
				if(chr.playerTeam == SIDE_RED){
					obj.GetComponent<PlayerView>().SetGlowColor(team_1_color);
				}else if(chr.playerTeam == SIDE_BLUE){
					obj.GetComponent<PlayerView>().SetGlowColor(team_2_color);
				}
			}
			//Противник
			else if( chr._PlayerName != PlayerManager._PlayerData.name && chr.playerTeam != youTeam){
				GameObject	side = GetSide(chr.playerTeam, num3);
				num3++;
				Vector3	pos;
				if(chr.cell_position<0){
					pos = side.transform.position;
				}else{
					pos =  TORDATEC_Main.map_generator.l_map[chr.cell_position].GO.transform.position; 
				}

				GameObject	obj = (GameObject)UnityEngine.Object.Instantiate(player,pos, side.transform.rotation);
				obj.tag = "Enemy";
				obj.transform.FindChild("Player").tag = "EnemyMdl";
				obj.GetComponent<playerMove>().chr = chr;
				obj.GetComponent<playerMove>().ID = num2;
				obj.GetComponent<PlayerView>().isEnemy = true;
				if(!objList.ContainsKey(num2))
					objList.Add(num2,obj);
				else{ UnityEngine.Object.Destroy(obj); continue; }
				// Enemies get indicator kind 2, go into team_b and are flagged isEnemy on their
				// view.
				IndicatorController.CreateLifeIndicator(obj,num2,2);

				EnemyShowHideManager.team_b.Add(num2, new Models.mdl_Enemy_View(num2));
								
				num2++;
				if(!MainInterfase.pName.Contains(chr._PlayerName)) MainInterfase.pName.Add(chr._PlayerName);
				
				if(chr.playerTeam == SIDE_RED){
					obj.GetComponent<PlayerView>().SetGlowColor(team_1_color);
					OtheTeamColor = team_1_color;
				}else if(chr.playerTeam == SIDE_BLUE){
					obj.GetComponent<PlayerView>().SetGlowColor(team_2_color);
					OtheTeamColor = team_2_color;
				}
			}
		}
		// After spawning, the code refreshes the character panel, reports stage 2, starts the
		// delayed post-load steps and notifies listeners.
		pnl_Char_Panel.ReUpdate ();
		ServerSendComplitLoading ();
		StartCoroutine (Wait());
		if (LoadMapComplitEvent != null)
						LoadMapComplitEvent (null, null);
		UnityEngine.Debug.Log ("Player Loading Ok");
	}

	/// <summary>
	/// Half a second after spawning it calls SetDie on characters whose life is zero or below.
	/// After another second EnemyShowHideManager.isLoad is set, and after two more seconds the
	/// loading panel is moved off screen.
	/// </summary>
	IEnumerator Wait(){
		yield return new WaitForSeconds (0.5f);
		foreach(GameObject go in objList.Values){
			if(go.GetComponent<playerMove>().chr.curentLife<=0){
				go.GetComponent<playerMove>().SetDie(go);
			}
		}

		yield return new WaitForSeconds (1f);
		EnemyShowHideManager.isLoad = true;
		
		yield return new WaitForSeconds (2f);
		MainInterfase.l_loading_text.text = Localizer.GetText ("global.load_map_2");
		MainInterfase.t_Loading.localPosition = new Vector3(-12000f,0f,0f);
	}

	/// <summary>
	/// Returns the spawn point at pos for the given team; for any other team value it returns a new
	/// empty GameObject.
	/// </summary>
	GameObject GetSide (int side, int pos) {
				if (side == SIDE_RED) {
						return redTeeamTrg [pos];
				}
		if(side == SIDE_BLUE){
			return blueTeeamTrg[pos];
		}
		return new GameObject();
	}

	public void ServerSendComplitLoading() {
		ServerInit.photonServer.SetLoadingMap (2);

	}

	IEnumerator ResendRedy (){
		yield return new WaitForSeconds (2f);
		ServerInit.photonServer.SetLoadingMap (2);
	}
	#region Main stack procedures

	/// <summary>
	/// Hands a turn to character chrId. If the local player owns it, it receives the move count,
	/// walking is enabled and a sound plays. In every case ControlManager switches to that object
	/// and the panel and special button refresh.
	/// </summary>
	public void SetNowTurn(int chrId, int move){
		if(mapCharDic[chrId]._PlayerName == PlayerManager._PlayerData.name){
			objList[chrId].GetComponent<playerMove>().newMoves = move;
			canWalk = true;
			SoundManager.PlaySound("acclivity_beeprising");
		}
		ControlManager.SetPlayer(objList[chrId]);
		pnl_Char_Panel.BReUpdate ();
		MainInterfase.ShowSpecialButton();
	}

	/// <summary>
	/// Works like SetNowTurn, but for a local character it also resets allEndWalk and closes the
	/// inventory, and it plays no sound.
	/// </summary>
	public void SetTurn(int chrId, int move){
		if(mapCharDic[chrId]._PlayerName == PlayerManager._PlayerData.name){
			objList[chrId].GetComponent<playerMove>().newMoves = move;
			canWalk = true;
			allEndWalk = true;
			ControlManager.mInterfase.CloseInventory();
		}
		ControlManager.SetPlayer(objList[chrId]);
		pnl_Char_Panel.BReUpdate ();
		MainInterfase.ShowSpecialButton();
	}

	/// <summary>
	/// act.client is the moving object's ID, act.cell the destination cell and act.patch the path;
	/// the start cell is read from the object itself.
	/// </summary>
	public void Move(mdl_activity act)//move animation 
	{
				ControlManager.PlayerMove(objList[act.client].GetComponent<playerMove>().cellID,act.cell,objList[act.client],act.patch);
	}

	public void EndTurn()//client end turn
	{}
			
	/// <summary>
	/// Here act.cell holds an object ID, not a cell. The coroutine runs on that object's playerMove
	/// and receives the object act.client, the first path entry and the sound.
	/// </summary>
	public void Shoot(mdl_activity act)//shooting animation
	{
		GameObject objTarget= objList[act.cell];
		GameObject objShooter= objList[act.client];
		StartCoroutine(objTarget.GetComponent<playerMove>().Shoot(objShooter,act.patch[0],act.sound));
	}

	/// <summary>
	/// Same as Shoot, except the shooter comes from target_list.
	/// </summary>
	public void ShootTraning(mdl_activity act){
		GameObject objTarget = objList[act.cell];
		GameObject objShooter = target_list[act.client];
		StartCoroutine(objTarget.GetComponent< playerMove >().ShootTraning(objShooter,act.patch[0],act.sound));
	}

	/// <summary>
	/// Reveals the object for each ID in act.patch; during the local player's turn it also tells
	/// the server the move has ended.
	/// </summary>
	public void Show(mdl_activity act)
	{
		GameObject objTarget = objList[act.cell];

		if(act.patch.Count>0)
			foreach(int num in act.patch)
				StartCoroutine(objList[num].GetComponent<PlayerView>().ShowNow());

		if(canWalk)
			ServerInit.photonServer.EndMove();
	}

	/// <summary>
	/// act.cell is the firing object and act.client a map cell index for the blast point. act.patch
	/// is a flat list of pairs: a value to pass to MinusExplosion, then the ID of the object that
	/// receives it.
	/// </summary>
	public void Explo(mdl_activity act)//exploshion
	{
		GameObject objTarget = objList[act.cell];
		GameObject objPos = TORDATEC_Main.map_generator.l_map[act.client].GO;
		StartCoroutine(objTarget.GetComponent<playerMove>().ExplosionShoot(objPos,act.sound));
		// The pair count is Count/2 for more than two entries, 0 for none, and 1 for one or two.
		// Example: patch {15, 3, 20, 5} gives c = 2, so object 3 receives 15 and object 5 receives
		// 20.
		int c =1;
		if(act.patch.Count>2)
			c=act.patch.Count/2;
		else if(act.patch.Count==0)
			c=0;
		string wp = objTarget.GetComponent<PlayerView>().getCurentWp;
		int i = 0;
				if( c > 0)
						for (int a = 0; a < c; a++) {
							StartCoroutine(objList[act.patch[i+1]].GetComponent<playerMove>().MinusExplosion(act.patch[i],objTarget.GetComponent<playerMove>(),AnimationConstant.GetWaitingShoot(wp)));
							UnityEngine.Debug.Log (act.patch[i+1] + " -- " + act.patch[i]);
								i += 2;
						}
			ControlManager.isSpecial = false;
	
	}

	/// <summary>
	/// Training counterpart of Explo: each pair goes to a Training_Target in target_list, with the
	/// firer's character name passed along.
	/// </summary>
	public void ExploTraning(mdl_activity act){
				GameObject objTarget = objList [act.cell];
				GameObject objPos = TORDATEC_Main.map_generator.l_map [act.client].GO;
		Debug.Log ("fdff");
				StartCoroutine (objTarget.GetComponent<playerMove> ().ExplosionShootTrening (objPos, act.sound));
				int c = 1;
				if (act.patch.Count > 2)
						c = act.patch.Count / 2;
				else if (act.patch.Count == 0)
						c = 0;
				string wp = objTarget.GetComponent<PlayerView> ().getCurentWp;
				int i = 0;
				if (c > 0)
						for (int a = 0; a < c; a++) {
								StartCoroutine (target_list [act.patch [i + 1]].GetComponent< Training_Target> ().MinusExplosion (act.patch [i], objTarget.GetComponent< playerMove >().chr.ch_name, AnimationConstant.GetWaitingShoot (wp)));
								i += 2;
						}
				ControlManager.isSpecial = false;
	}
	
	/// <summary>
	/// Uses the same pair handling as Explo, but starts the chopper shot coroutine.
	/// </summary>
	public void Choper(mdl_activity act){
				GameObject objTarget = objList [act.cell];
				GameObject objPos = TORDATEC_Main.map_generator.l_map [act.client].GO;
				StartCoroutine (objTarget.GetComponent<playerMove> ().ChoperShoot (objPos, act.sound));
				int c = 1;
				if (act.patch.Count > 2)
						c = act.patch.Count / 2;
				else if (act.patch.Count == 0)
						c = 0;
				string wp = objTarget.GetComponent<PlayerView> ().getCurentWp;
				int i = 0;
				if (c > 0)
						for (int a = 0; a < c; a++) {
								StartCoroutine (objList [act.patch [i + 1]].GetComponent<playerMove> ().MinusExplosion (act.patch [i], objTarget.GetComponent<playerMove> (), AnimationConstant.GetWaitingShoot (wp)));
								i += 2;
						}
				ControlManager.isSpecial = false;
	}
	
	/// <summary>
	/// Training counterpart of Choper: pairs are applied to Training_Target objects in target_list.
	/// </summary>
	public void ChoperTraning(mdl_activity act){
				GameObject objTarget = objList [act.cell];
				GameObject objPos = TORDATEC_Main.map_generator.l_map [act.client].GO;
				StartCoroutine (objTarget.GetComponent<playerMove> ().ChoperShootTrening (objPos, act.sound));
				int c = 1;
				if (act.patch.Count > 2)
						c = act.patch.Count / 2;
				else if (act.patch.Count == 0)
						c = 0;
				string wp = objTarget.GetComponent<PlayerView> ().getCurentWp;
				int i = 0;
				if (c > 0)
						for (int a = 0; a < c; a++) {
								StartCoroutine (target_list [act.patch [i + 1]].GetComponent< Training_Target> ().MinusExplosion (act.patch [i], objTarget.GetComponent< playerMove > ().chr.ch_name, AnimationConstant.GetWaitingShoot (wp)));
								i += 2;
						}
				ControlManager.isSpecial = false;
				
	}

	#endregion

	#region Drop Items

	/// <summary>
	/// Parses the item data and places a drop box on a neighbouring cell of the character's current
	/// cell, at a fixed height of 0.27. dropList.Add throws if dropId is already registered.
	/// </summary>
	public void Drop(int charId,string data, int dropId){
				List<mdl_Inventory_Item> items = PlayerManager.SetClientInventarOut (data);
				
				GameObject obj = objList [charId];
				int cell = obj.GetComponent<playerMove> ().cellID;
				Vector3 vec = TORDATEC_Main.map_generator.l_map [TORDATEC_Main.map_generator.GetNeighbor (cell)].GO.transform.position;
				Quaternion rot = TORDATEC_Main.map_generator.l_map [TORDATEC_Main.map_generator.GetNeighbor (cell)].GO.transform.rotation;
				GameObject newBox = (GameObject)UnityEngine.Object.Instantiate (dropBox, new Vector3 (vec.x, 0.27f, vec.z), rot);
				newBox.GetComponent<drop_box> ().Init (dropId, items);
				dropList.Add (dropId, newBox);
	}
		
		/// <summary>
		/// An empty item list destroys the box, frees its map cell and unregisters it; otherwise
		/// the box's item list is replaced. dropId must already be in dropList.
		/// </summary>
		public void DropTo(int charId,string data, int dropId){
				List<mdl_Inventory_Item> items = PlayerManager.SetClientInventarOut (data);
				
				GameObject obj = objList [charId];
				if (items.Count == 0) {
						int cell = dropList [dropId].GetComponent<drop_box> ().cellID;
						UnityEngine.Object.Destroy (dropList [dropId]);
						TORDATEC_Main.map_generator.l_map [cell].GO.GetComponent<MapCell> ().SetFree ();
						dropList.Remove (dropId);
				} else {
						dropList [dropId].GetComponent<drop_box> ().itemsList = items;
				}
		}
	#endregion


	/// <summary>
	/// Clears enemyDetected on every spawned object.
	/// </summary>
	public static void RecalculateViev(){
		foreach (GameObject go in MapManager_v2.objList.Values) {
			go.GetComponent<playerMove>().enemyDetected = false;
				}
		
	}

	// set mark
	public void SetMark(int celId, string name){
		// For each name, placing a mark on the cell it already occupies removes it, placing it on
		// another cell moves it by recreating it, and a new name creates one, coloured with
		// myTeamColor.
		Vector3 vec = TORDATEC_Main.map_generator.l_map [celId].GO.transform.position;
		if (mark_dick.ContainsKey (name)) {
						if (mark_dick [name].gameObject.transform.position == vec) {
								UnityEngine.Object.Destroy (mark_dick [name].gameObject);
								mark_dick.Remove (name);
			} else {
				UnityEngine.Object.Destroy(mark_dick[name].gameObject);
				GameObject markG = (GameObject)UnityEngine.Object.Instantiate(markObj,vec,new Quaternion(0f,0f,0f,0f));
				
				markG.GetComponent<Mark>().Init(name,myTeamColor);
				mark_dick[name] = markG;
			}
				} else {
			GameObject markG = (GameObject)UnityEngine.Object.Instantiate(markObj,vec,new Quaternion(0f,0f,0f,0f));
			
			markG.GetComponent<Mark>().Init(name,myTeamColor);
			mark_dick.Add(name,markG);
				}
	}
	
}

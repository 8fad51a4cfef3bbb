/*
 * Keeps one Photon client connection and translates between the game and the server. Init hands in
 * the PhotonPeer and starts connecting, and Update has to be called regularly because the peer's
 * Service call is what sends queued requests and runs the callbacks here. Each sender packs
 * byte-keyed parameters and calls OpCustom with an operation code. Replies come back through
 * OnOperationResponse, which switches on that code and forwards the values to static managers and
 * UI panels. Server-pushed events go through OnEvent, and connection changes become the Status
 * string. playerID, GOLD_COFF and playerRoomID are filled from replies, and SendActivity reads
 * playerRoomID back.
 */
using System.Collections.Generic;
using System;

using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// Implementing IPhotonPeerListener lets the peer call DebugReturn, OnOperationResponse,
/// OnStatusChanged and OnEvent while Update runs Service.
/// </summary>
public class PhotonServer : IPhotonPeerListener {
	
	/// <summary>
	/// Set from parameter 2 of a FIND_OPONENT reply and sent back as text by SendActivity. Until
	/// that reply arrives it holds the default Guid.
	/// </summary>
	public  Guid playerRoomID;
	public string playerName;
	public ServerInit sInit;
	/// <summary>
	/// Assigned only in Init. Update, Disconnect and every sender dereference it, so calling any of
	/// them before Init throws NullReferenceException.
	/// </summary>
	private PhotonPeer _peers;
	public OperationResponse lastResponse;
	public MapManager batleManagers;
	
	/// <summary>
	/// Stays -1 until a login or registration reply with status 0 stores the server's id.
	/// </summary>
	public int playerID=-1;
	/// <summary>
	/// Starts at 1 and is replaced by parameter 3 of a successful login reply; registration leaves
	/// it unchanged.
	/// </summary>
	public int GOLD_COFF=1;
	/// <summary>
	/// SendOperation only acts when given CMD_LOGIN, and SendActivity only when given CMD_ACTIVITY,
	/// which it also sends as parameter 1.
	/// </summary>
	public const string CMD_LOGIN = "login";
	public const string CMD_GET_USER_COUNT = "get_user_count";
	public const string CMD_FIND_MY_OPONENTS = "find_oponents";
	public const string CMD_LOAD_COMPLIT = "is_load_comlit";
	public const string CMD_ACTIVITY = "activity";
	public const string CMD_END_MOVE = "end_move";
	public const string STS_FOUND = "Found";
	public const string CMD_I_END_TURN = "i_end_turn";
	public const string CMD_CHAT = "chat";
	
	public string DBG_MSG=string.Empty;
	
	/// <summary>
	/// Gives Status a value before the first OnStatusChanged callback arrives.
	/// </summary>
	public PhotonServer(){
		Status = "Disconnected";
	}
	
	/// <summary>
	/// OnStatusChanged rewrites this on every connection state change.
	/// </summary>
	public string Status {  get; set; }
	
	#region DEBUG FUNCTON
	
	/// <summary>
	/// Diagnostic messages from the Photon library are dropped here.
	/// </summary>
	public void DebugReturn(DebugLevel level, string message){
	}
	
	#endregion
	
	#region FrameWork CallBack
	/// <summary>
	/// Every case first checks for key 1 and then reads fixed keys with direct casts. A missing key
	/// other than 1 throws KeyNotFoundException, and a boxed value of another type throws
	/// InvalidCastException. Raw numeric labels and enum casts share one switch, so their byte
	/// values must differ or the switch does not compile. Codes with no case fall through to the
	/// log line.
	/// </summary>
	public void OnOperationResponse(OperationResponse operationResponse){
		switch (operationResponse.OperationCode){
		
		// Parameters 1 and 2 are passed on as strings for the version comparison in the menu
		// panel.
		case 100:			
			if(operationResponse.Parameters.ContainsKey(1)){
				pnl_Menu.CheckServerVersion( operationResponse.Parameters[1].ToString(), operationResponse.Parameters[2].ToString() );
			}			
		break;
		
		// Parameter 2 is a status. Status 0 stores the id and the gold factor, and any other value
		// goes to the wait panel. For example, {1:42, 2:0, 3:2} gives playerID 42 and GOLD_COFF 2,
		// while {1:0, 2:3} only sets st_show to 3.
		case (byte)ClientServerOprCode.LOGIN:
			if(operationResponse.Parameters.ContainsKey(1)){
				if((int)operationResponse.Parameters[2]==0){
					playerID= (int)operationResponse.Parameters[1];
					GOLD_COFF = (int)operationResponse.Parameters[3];
				}else{
					pnl_Wait_Panel.st_show=(int)operationResponse.Parameters[2];
				}
			}		
		break;
		
		// Uses the same status rule as login but sets no gold factor, and it logs the status in
		// both branches.
		case (byte)ClientServerOprCode.REGISTR:
			if(operationResponse.Parameters.ContainsKey(1)){
				if((int)operationResponse.Parameters[2]==0){
					playerID= (int)operationResponse.Parameters[1];
				}else{
					pnl_Wait_Panel.st_show=(int)operationResponse.Parameters[2];
				}
				Debug.Log(operationResponse.Parameters[2]);
			}
		break;
				
		// Both parameters are unboxed as int and handed to the player manager's gold update.
		case 5:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.PlayerManager.ReUpdatePlayerGold((int)(operationResponse.Parameters[1]),(int)operationResponse.Parameters[2]);
			}
		break;
		
	// Parameter 1 is passed as text and parameter 2 as an int to refresh the server time.
	case 179:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.PlayerManager.ReUpdateServerTime(operationResponse.Parameters[1].ToString(),(int)operationResponse.Parameters[2]);
			}
		break;

		// Parameter 1 selects the sub-kind: 1, 4 or 34, and any other value is ignored. For 34,
		// parameter 2 picks the outcome. Outcome 1 shows an info popup built from parameters 3 to
		// 5, outcome 2 returns the panel to its search state, and outcome 3 does the same and also
		// shows a message.
		case (byte)ClientServerOprCode.FARM_MOVE:
			if(operationResponse.Parameters.ContainsKey(1)){
				if((int)operationResponse.Parameters[1]==1){
					Manager.PlayerManager.farm_battle_req=true;
					// The flag is set in any scene, but the menu scene is loaded only when the
					// farm map is the current scene.
					if(Application.loadedLevelName=="FarmMap") Application.LoadLevel("game_menu");
				}else if((int)operationResponse.Parameters[1]==4){
					pnl_LeftMenu.ReupdateLoadFarmBattleTime((int)operationResponse.Parameters[2]);
				}else if((int)operationResponse.Parameters[1]==34){ 
					if((int)operationResponse.Parameters[2]==1){
						pnl_LeftMenu.RedyToFarmBattlePlayer();
						InterfaseManager.ShowFarmInfoPopUp((int)operationResponse.Parameters[3],(int)operationResponse.Parameters[4],(int)operationResponse.Parameters[5]);	
					}else if((int)operationResponse.Parameters[2]==2){
						pnl_LeftMenu.BeckToFindState();
					}else if((int)operationResponse.Parameters[2]==3){
						pnl_LeftMenu.BeckToFindState();
						InterfaseManager.ShowServerMsg2("global.battle_farm_atack_end");
					}
				}
			}
		break;
		
		//config changed		
		case 120:
			// Parameter 1 is an int key and parameter 2 the text value stored for it.
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.ConfigManager.SetConfig((int)operationResponse.Parameters[1],  operationResponse.Parameters[2].ToString());			
			}
		break;		
		
		case (byte)ClientServerOprCode.GET_SERVER_ROOM_STATUS:
			// Parameter 2 must arrive as a byte array, because it is cast directly.
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.ServerStatusManager.ReturServerRoomData( operationResponse.Parameters[1].ToString(), (byte[])operationResponse.Parameters[2]);
			}
		break;
		
		
		case 22:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.PlayerManager.ReturnCheckedChars( operationResponse.Parameters[1].ToString());
			}
		break;
		
				
	// The room id is stored before StartBattle so that later activity requests carry it. new Guid
	// throws FormatException on text it cannot parse, and in that case StartBattle is not reached.
	case (byte)ClientServerOprCode.FIND_OPONENT:
			if(operationResponse.Parameters.ContainsKey(1)){
				string Guid_id=operationResponse.Parameters[2].ToString();	
				playerRoomID=new Guid(Guid_id);				
				InterfaseManager.StartBattle( operationResponse.Parameters[1].ToString());
				
			}
		break;
		
		// Passes two ints from the server to the battle manager as the next turn.
		case (byte)ClientServerOprCode.SET_CHAR:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.BattleManager.SetNextTurn((int)operationResponse.Parameters[1], (int)operationResponse.Parameters[2]);
			}
		break;
		
		
		// This is the reply to SetLoadingMap, which sends the same code. Parameter 1 holds the
		// battle data as text.
		case (byte)ClientServerOprCode.ZAGRUZKA_COMPLITE_IN_ROOM:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.BattleManager.BattleDataParse( operationResponse.Parameters[1].ToString());
			}
			
		break;
		
		// Parameters 1 and 2 go to the battle manager's turn attempt.
		case 51:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.BattleManager.TryTurnPlayer((int)operationResponse.Parameters[1],(int)operationResponse.Parameters[2]);
			}			
		break;
		
		// Pairs with SetChar, which sends the same operation code.
		case (byte)ClientServerOprCode.CHAR_CHANGE:// 'смена чара
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.BattleManager.TrySetPlayer((int)operationResponse.Parameters[1],(int)operationResponse.Parameters[2]);
			}
		break;
		
		// Pairs with SendDrop, which sends this code.
		case (byte)ClientServerOprCode.GET_ITEM_FROM_ENEMI: //дроп
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.PlayerManager.SetPlayerInventar(operationResponse.Parameters[1].ToString(),(int)operationResponse.Parameters[2]);	
			}
		break;
		
		// Award data arrives as text in parameter 1.
		case (byte)ClientServerOprCode.AWARD_FROM_BATTLE:
			if(operationResponse.Parameters.ContainsKey(1)){				
				Manager.BattleManager.ParseAwards( operationResponse.Parameters[1].ToString());
			}
		break;
		
		
		
		// Updates the inventory from text together with two int values.
		case (byte)ClientServerOprCode.STOP_MOVE:
			if(operationResponse.Parameters.ContainsKey(1)){				
				Manager.PlayerManager.SetPlayerInventarAndTurn(operationResponse.Parameters[1].ToString(),(int)operationResponse.Parameters[2],(int)operationResponse.Parameters[3]);
			}
		break;
		
		
		
		// Passes two ints to the character life update.
		case (byte)ClientServerOprCode.SET_CHAR_LIFE:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.PlayerManager.CharLifeUpdate((int)operationResponse.Parameters[1],(int)operationResponse.Parameters[2]);
			}
		break;
		
		// Parameter 1 is the starting value for the battle timer.
		case (byte)ClientServerOprCode.START_BATTLE:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.BattleManager.StartTimer((int)operationResponse.Parameters[1]);
			}
		break;
		
		// Parameter 1 refreshes the room time.
		case 42:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.BattleManager.UpdateRoomTime((int)operationResponse.Parameters[1]);
			}
		break;
		
		// Parameter 3 sets how parameter 2 is read: "all" as text plus a count in parameter 1,
		// "one" as compressed bytes plus text in parameter 4, and "remove" as text. For example,
		// {1:17, 2:"...", 3:"all"} sets the counter text to "On Server - 17". Any other mode does
		// nothing.
		case (byte)ClientServerOprCode.ON_SERVER:
			if(operationResponse.Parameters.ContainsKey(1)){
				if(operationResponse.Parameters[3].ToString()=="all"){
					pnl_Menu._UserCountText="On Server - "+(int)operationResponse.Parameters[1];					
					Manager.PlayerManager.ParseOnlinePlayerData( operationResponse.Parameters[2].ToString());
				}else if(operationResponse.Parameters[3].ToString()=="one"){						
					// In the "one" mode parameter 2 is a byte array that must be decompressed
					// first, unlike the text it carries in the other two modes.
					string DataD = Utils.StringCompressor.DecompressString( ((byte[])operationResponse.Parameters[2]) );
					Manager.PlayerManager.ParseOnePlayerData( DataD, operationResponse.Parameters[4].ToString());
				}else if(operationResponse.Parameters[3].ToString()=="remove"){					
					Manager.PlayerManager.RemovePlayerOnServer( operationResponse.Parameters[2].ToString());
				}
			}
		break;
		
		// Parameter 1 is chat data passed on as text.
		case 111:
			if(operationResponse.Parameters.ContainsKey(1)){				
				Manager.ChatManagers.ParseChatData(operationResponse.Parameters[1].ToString());
			}
		break;
		
		// Parameter 2 chooses the display style: 1 or 2. Any other value shows nothing.
		case 110:
			if(operationResponse.Parameters.ContainsKey(1)){
				if((int)operationResponse.Parameters[2]==1){
					InterfaseManager.ShowServerMsg(operationResponse.Parameters[1].ToString());
				}else if((int)operationResponse.Parameters[2]==2){
					InterfaseManager.ShowServerMsg2(operationResponse.Parameters[1].ToString());
				}			
			}
		break;
		
		// This code and PLAYER_IGNOR_RESET both replace the ignore list from the text in parameter
		// 1.
		case 107:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.PlayerManager.SetIgnorList(operationResponse.Parameters[1].ToString());
			}
		break;
		
		case (byte)ClientServerOprCode.PLAYER_IGNOR_RESET:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.PlayerManager.SetIgnorList(operationResponse.Parameters[1].ToString());
			}
		break;
		
		// Parameter 5 separates an incoming request ("try", which opens a popup) from a list
		// update ("ansv", which stores the list). Any other marker is ignored.
		case (byte)ClientServerOprCode.PLAYERR_FRIENDS:
			if(operationResponse.Parameters.ContainsKey(1)){
				if(operationResponse.Parameters[5].ToString()=="try"){
					InterfaseManager.ShowFriendsPopUp(operationResponse.Parameters[1].ToString());				
				}else if(operationResponse.Parameters[5].ToString()=="ansv"){
					Manager.PlayerManager.SetFriendsList(operationResponse.Parameters[1].ToString());
				}
			}
		break;
		
		// Reply to SetMinusWSkill, which sends this code. It passes the skill text and an int.
		case (byte)ClientServerOprCode.BUY_WSKILL:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.PlayerManager.SetWSkills(operationResponse.Parameters[1].ToString(),((int)operationResponse.Parameters[2]));
			}
		break;
		
		// Parameter 4 is unboxed as float, so the server has to send a float there; a boxed double
		// or int throws.
		case (byte)ClientServerOprCode.UPGRADE_ITEM:
			if(operationResponse.Parameters.ContainsKey(1)){				
				Manager.PlayerManager.SetUpgradeInventar(operationResponse.Parameters[1].ToString(),(int)operationResponse.Parameters[2],(int)operationResponse.Parameters[3],(float)operationResponse.Parameters[4],(int)operationResponse.Parameters[5]);
			}
		break;
		// Parameter 1 is stored as the version text.
		case (byte)ClientServerOprCode.GET_VERSION:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.ConfigManager.SetVersion(operationResponse.Parameters[1].ToString());
			}
		break;
		
		case 123:
			if(operationResponse.Parameters.ContainsKey(1)){	
				// Passes an int id, a text value and two more ints to the character data setter.
				Manager.ConfigManager.SetCharData((int)operationResponse.Parameters[1],  operationResponse.Parameters[2].ToString(),  (int)operationResponse.Parameters[3],  (int)operationResponse.Parameters[4]);				
			}
		break;
		
		//new name char
		case (byte)ClientServerOprCode.NEW_CHAR_NAME:
			if(operationResponse.Parameters.ContainsKey(1)){	
				 // Reply to SetNewCharName, which sends this code. It carries an int, the new name
				 // and another int.
				 Manager.PlayerManager.NewCharName((int)operationResponse.Parameters[1],  operationResponse.Parameters[2].ToString(),(int)operationResponse.Parameters[3]);		
			}
		break;
		
		//new chlass name
		case (byte)ClientServerOprCode.CHAR_CLASS_CHANGE:
			if(operationResponse.Parameters.ContainsKey(1)){	
				 // Reply to TryBuyClass, which sends this code. All three parameters are ints.
				 Manager.PlayerManager.NewCharClass((int)operationResponse.Parameters[1],(int)operationResponse.Parameters[2],(int)operationResponse.Parameters[3] );		
			}
		break;
		
		
		// Inventory text arrives with two ints, the second of which is passed as money.
		case (byte)ClientServerOprCode.UPDATE_INVENTAR_AND_MONEY:
			if(operationResponse.Parameters.ContainsKey(1)){				
				Manager.PlayerManager.SetUpdateInventarAndMoney(operationResponse.Parameters[1].ToString(),(int)operationResponse.Parameters[2], (int)operationResponse.Parameters[3]);
			}
		break;
		
		
		// The sub-command text in parameter 1 matches the strings that BuyFarm, GetFarmData,
		// BuyFarmBuild and FarmLvlUp put in key 1. Each branch reads a different number of int
		// parameters after it.
		case (byte)ClientServerOprCode.FARM_OPERATIONS:
			if(operationResponse.Parameters.ContainsKey(1)){				
				if( operationResponse.Parameters[1].ToString()=="buy_farm"){
					Manager.PlayerManager.BuyFarm((int)operationResponse.Parameters[2]);	
				}else if( operationResponse.Parameters[1].ToString()=="farm_data_load"){
					Manager.PlayerManager.LoadFarmData(operationResponse.Parameters[2].ToString());	
				}else if( operationResponse.Parameters[1].ToString()=="farm_buy_build"){
					Manager.PlayerManager.BuyFarmBuild((int)operationResponse.Parameters[2],(int)operationResponse.Parameters[3],(int)operationResponse.Parameters[4]);	
				}else if( operationResponse.Parameters[1].ToString()=="farm_level_up"){
					Manager.PlayerManager.FarmLvlUp((int)operationResponse.Parameters[2],(int)operationResponse.Parameters[3], (int)operationResponse.Parameters[4]);	
				}
				else if( operationResponse.Parameters[1].ToString()=="farm_award_update"){
					Manager.PlayerManager.FarmAwardUpdate((int)operationResponse.Parameters[2], (int)operationResponse.Parameters[3]);	
				}
				else if( operationResponse.Parameters[1].ToString()=="farm_open_time"){
					Manager.PlayerManager.FarmTimeUpdate((int)operationResponse.Parameters[2]);	
				}
			}
		break;		
		
		// Any reply carrying key 1 returns to the menu scene. The value itself is not read.
		case (byte)ClientServerOprCode.LOAD_LOBY:
			if(operationResponse.Parameters.ContainsKey(1)){
				Application.LoadLevel("game_menu");
			}
		break;	
		
		// Parameter 1 from 1 to 3 sets the matching share flag to true. These flags are only set,
		// never cleared, in this class.
		case (byte)ClientServerOprCode.GET_AKCIYE:
			if(operationResponse.Parameters.ContainsKey(1)){	
				if((int)operationResponse.Parameters[1]==1) {
					Manager.PlayerManager.share_1=true;
				}else if((int)operationResponse.Parameters[1]==2) {
					Manager.PlayerManager.share_2=true;
				}else if((int)operationResponse.Parameters[1]==3) {
					Manager.PlayerManager.share_3=true;
				}					
			}
		break;
		
		// Six parameters are read in int and text pairs for the premium state.
		case (byte)ClientServerOprCode.GET_PREMIUM_END_TIME:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.PlayerManager.ReUpdatePremium((int)operationResponse.Parameters[1], operationResponse.Parameters[2].ToString(),(int)operationResponse.Parameters[3],operationResponse.Parameters[4].ToString(),(int)operationResponse.Parameters[5], operationResponse.Parameters[6].ToString());
			}
		break;
		
		// Stores parameter 1 as an int in the player manager's new-level value.
		case (byte)ClientServerOprCode.IS_NEW_LVL:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.PlayerManager.isNewLvl=(int)operationResponse.Parameters[1];				
			}
		break;
		
			// Passes two ints to the battle manager when all turns have ended.
			case (byte)ClientServerOprCode.ALL_END_TURN:
			if(operationResponse.Parameters.ContainsKey(1)){
				Manager.BattleManager.AllEndTurn((int)operationResponse.Parameters[1],(int)operationResponse.Parameters[2]);
			}			
		break;
		
		// Parameter 1 chooses the target, 1 for new mail and 2 for the full mailbox. In both cases
		// the payload is compressed bytes that are decompressed before use.
		case (byte)ClientServerOprCode.MAIL_WORK:
			if(operationResponse.Parameters.ContainsKey(1)){
				if((int)operationResponse.Parameters[1]==1) {
					pnl_Mail_Menu.InNewMail(Utils.StringCompressor.DecompressString( ((byte[])operationResponse.Parameters[2]) ));
				}else if((int)operationResponse.Parameters[1]==2) {
					pnl_Mail_Menu.InAllMail(Utils.StringCompressor.DecompressString( ((byte[])operationResponse.Parameters[2]) ));
				}
			}
		break;
		
		
		default:
			// Logs the same text for every unhandled code, so the code itself is not recorded.
			Debug.Log("Error!");
		break;
		}
	}


	/// <summary>
	/// All five disconnect causes collapse into one status string. Any other status code, including
	/// errors, sets the fallback string.
	/// </summary>
	public void OnStatusChanged(StatusCode statusCode) {
		
		switch (statusCode) {
			case StatusCode.Connect:
				Status="Conected";
			break;
			
			case StatusCode.Disconnect:
			case StatusCode.DisconnectByServer:
			case StatusCode.DisconnectByServerLogic:
			case StatusCode.DisconnectByServerUserLimit:
			case StatusCode.TimeoutDisconnect:
				Status="Disconected";
			break;
			
			default:
				Status="Uncnown";
			break;
		}
	}

	/// <summary>
	/// Events are pushed by the server without a request and follow the same pattern: check key 1,
	/// then cast fixed keys. A missing key or a wrong type throws, as in OnOperationResponse.
	/// </summary>
	public void OnEvent(EventData eventData) {
		
		switch (eventData.Code) {
			
			case (byte)ClientEvenOprCode.ACTIVITY:				
				if(eventData.Parameters.ContainsKey(1)){
					// Parameter 1 is an int and parameter 2 the activity data as text.
					Manager.BattleManager.TryParseActivityData((int)eventData.Parameters[1], eventData.Parameters[2].ToString());
				}
			break;
			
			// Returns to the menu scene when key 1 is present and does not read its value.
			case (byte)ClientEvenOprCode.END_BATTLE:
				if(eventData.Parameters.ContainsKey(1)){
					Application.LoadLevel("game_menu");
				}
			break;
			
			case (byte)ClientEvenOprCode.CHAT_MSG:
				if(eventData.Parameters.ContainsKey(1)){
					// Passes an int and two text values as a battle chat message.
					Manager.BattleManager.SetBattleChatMsg((int)eventData.Parameters[1], eventData.Parameters[2].ToString(), eventData.Parameters[3].ToString());
				}
			break;
			
			case ((byte)ClientEvenOprCode.SET_MARK):
				if(eventData.Parameters.ContainsKey(1)){						
					// Handles the same code that SetMarkToMap sends as an operation.
					Manager.BattleManager.mm2.SetMark((int)eventData.Parameters[1],eventData.Parameters[2].ToString());
				}
			break;
			
			case (byte)ClientEvenOprCode.STOP_MOVE_EVENT:
				if(eventData.Parameters.ContainsKey(1)){
					// Three ints go to the battle manager's StopMove.
					Manager.BattleManager.StopMove((int)eventData.Parameters[1], (int)eventData.Parameters[2], (int)eventData.Parameters[3]);					
				}
			break;			
			
			// Unlike END_BATTLE, this event passes its text result to the battle manager and does
			// not load a scene here.
			case (byte)ClientEvenOprCode.END_BAHLE:
				if(eventData.Parameters.ContainsKey(1)){					
					Manager.BattleManager.EndBattle(eventData.Parameters[1].ToString());				
				}
			break;
			
			// DROP and DROP_OUT carry the same four values (int, int, text, int) but call
			// different handlers.
			case (byte)ClientEvenOprCode.DROP:
				if(eventData.Parameters.ContainsKey(1)){					
					Manager.BattleManager.TrySetDrop((int)eventData.Parameters[1],(int)eventData.Parameters[2],eventData.Parameters[3].ToString(),(int)eventData.Parameters[4]);				
				}
			break;
			
			case (byte)ClientEvenOprCode.DROP_OUT:
				if(eventData.Parameters.ContainsKey(1)){					
					Manager.BattleManager.TrySetDropOut((int)eventData.Parameters[1],(int)eventData.Parameters[2],eventData.Parameters[3].ToString(),(int)eventData.Parameters[4]);				
				}
			break;
			
			case (byte)ClientEvenOprCode.MEDICAL:
				if(eventData.Parameters.ContainsKey(1)){					
					// Four int parameters are passed to the battle manager's TryMedic.
					Manager.BattleManager.TryMedic((int)eventData.Parameters[1],(int)eventData.Parameters[2],(int)eventData.Parameters[3],(int)eventData.Parameters[4]);				
				}
			break;
			
			case (byte)ClientEvenOprCode.CHAR_WEAPON_CHANGE:
				if(eventData.Parameters.ContainsKey(1)){					
					// Parameter 4 is unboxed as bool, and parameters 1 and 3 as text.
					Manager.BattleManager.SetWeapon(eventData.Parameters[1].ToString(),(int)eventData.Parameters[2],eventData.Parameters[3].ToString(),(bool)eventData.Parameters[4] );				
				}
			break;
			
			case (byte)ClientEvenOprCode.START_MOVE_TIMER:
				if(eventData.Parameters.ContainsKey(1)){					
					// The timer value arrives as text and goes straight to the main interface.
					MainInterfase.StartTimer(eventData.Parameters[1].ToString());
				}
			break;
			
			case (byte)ClientEvenOprCode.UPDATE_TURN_TIME:
				if(eventData.Parameters.ContainsKey(1)){					
					// Parameter 1 is the new turn time for the room.
					Manager.BattleManager.UpdateRoomTurnTime((int)eventData.Parameters[1]);
				}
			break;
			
			default:
				Debug.Log("Error!");
			break;
		}
	}

	#endregion
	#region Custom Function

	/// <summary>
	/// Connect starts an asynchronous connection. The outcome is reported through OnStatusChanged
	/// during later Service calls.
	/// </summary>
	public void Init(PhotonPeer peer, string serverAddress, string appName) {
	
		_peers = peer;
		_peers.Connect(serverAddress, appName);
	}
	
	public void Disconnect(){
		// The disconnect result also comes back through OnStatusChanged while Service keeps
		// running.
		_peers.Disconnect();
		
	}

	/// <summary>
	/// Without regular calls no request leaves the client and no reply, event or status callback
	/// runs.
	/// </summary>
	public void Update() {
		_peers.Service();
	}
	
	public void LoadGameLevel(string lvlName){
	}
	
	
	#region Login
	
	/// <summary>
	/// Any command other than CMD_LOGIN sends nothing. Name, password and id go in keys 1 to 3, and
	/// the reply is handled in the LOGIN case.
	/// </summary>
	public void SendOperation(string comand, string name, string pass, int p_id) {

		if(comand == CMD_LOGIN){
			
			Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
			operationParams.Add(1, name);
			operationParams.Add(2, pass);
			operationParams.Add(3, p_id);
			// The third argument, true, sends the request reliably; every sender here does the
			// same except PingServer.
			_peers.OpCustom((byte)ClientServerOprCode.LOGIN, operationParams, true);
		}
	}
	#endregion
	#region End_Battle
	public void EndBattle() {
		// Key 1 is fixed at 1 in this request.
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, 1);
		_peers.OpCustom((byte)ClientServerOprCode.END_BATTLE, operationParams, true);
	}
	#endregion
	#region ChatMsg
	
	/// <summary>
	/// Pass-through: the caller builds the whole parameter dictionary.
	/// </summary>
	public void ChatMsgSender(Dictionary<byte, object> msg) {	
		_peers.OpCustom((byte)ClientServerOprCode.CHAT_MSG, msg, true);
	}
	#endregion
	
	#region GetPlayerOnServer
	
	/// <summary>
	/// The reply is handled in the ON_SERVER case, whose parameter 3 selects the mode.
	/// </summary>
	public void GetPlayerOnServer(Dictionary<byte, object> msg) {	
		_peers.OpCustom((byte)ClientServerOprCode.ON_SERVER, msg, true);
	}
	
	#endregion
	
	
	
	
	#region BUY_SELL_ITEM
	
	/// <summary>
	/// Pass-through with a dictionary built by the caller.
	/// </summary>
	public void BuySellItem(Dictionary<byte, object> msg) {	
		_peers.OpCustom((byte)ClientServerOprCode.BUY_SELL_ITEM, msg, true);
	}
	
	#endregion
	
	
	#region SendActivity
	/// <summary>
	/// Sends whatever room id the last FIND_OPONENT reply stored, and nothing at all for any
	/// command other than CMD_ACTIVITY. The operation code comes from the event enum.
	/// </summary>
	public void SendActivity(string comand, string activity) {
		
		if(comand == CMD_ACTIVITY ){		
			Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
			operationParams.Add(1, CMD_ACTIVITY);
			operationParams.Add(2, playerRoomID.ToString());
			operationParams.Add(3, activity);			
			_peers.OpCustom((byte)ClientEvenOprCode.ACTIVITY, operationParams, true);
		}
		
	}
	
	#endregion
	#region GetVersionChech
	
	/// <summary>
	/// Key 1 carries the fixed text "version".
	/// </summary>
	public void GetVersionChech() {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, "version");
		_peers.OpCustom((byte)ClientServerOprCode.GET_SERVERt_VERSION, operationParams, true);		
	}
	#endregion
	#region Update_skill
	/// <summary>
	/// Pass-through for skill updates, with a dictionary built by the caller.
	/// </summary>
	public void SendUpdateSkill(Dictionary<byte, object> msg ) {
		_peers.OpCustom((byte)ClientServerOprCode.CHAR_SKILLS_UPDATE, msg, true);
	}
	#endregion
	
	#region SetPlayerInventarCount
	
	/// <summary>
	/// Pass-through with a dictionary built by the caller.
	/// </summary>
	public void SetPlayerInventarCount(Dictionary<byte, object> msg) {	
		_peers.OpCustom((byte)ClientServerOprCode.PLAYER_INVENTAR_COUNT, msg, true);
	}
	
	#endregion
	#region IGNOR_PLAYER
	/// <summary>
	/// Uses raw code 108. Key 1 is the move value and key 2 the player name.
	/// </summary>
	public void SetPlayerToIgnor(int move, string pName) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, move);
		operationParams.Add(2, pName);
		_peers.OpCustom((byte)108, operationParams, true);
	}
	#endregion
	#region set_to_friends
	/// <summary>
	/// The "try" marker in key 5 matches the marker that OnOperationResponse checks on friend
	/// replies.
	/// </summary>
	public void SetPlayerToFriends(int move, string pName) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, move);
		operationParams.Add(2, pName);
		operationParams.Add(5, "try");
		_peers.OpCustom((byte)ClientServerOprCode.PLAYERR_FRIENDS, operationParams, true);
	}
	
	/// <summary>
	/// Adds the answer in key 3 and marks the request with "ans" in key 5.
	/// </summary>
	public void AnsPlayerToFriends(int tp, string pName, int answer) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, tp);
		operationParams.Add(2, pName);
		operationParams.Add(3, answer);
		operationParams.Add(5, "ans");
		_peers.OpCustom((byte)ClientServerOprCode.PLAYERR_FRIENDS, operationParams, true);
	}
	#endregion
	#region MinusWSKill
	/// <summary>
	/// The order of the arguments is swapped on the wire: skill goes in key 1 and charID in key 2.
	/// </summary>
	public void SetMinusWSkill(int charID, int skill) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, skill);
		operationParams.Add(2, charID);
		_peers.OpCustom((byte)ClientServerOprCode.BUY_WSKILL, operationParams, true);
	}
	#endregion
	
	#region GetServerRoomStatus
	/// <summary>
	/// Key 1 carries fixed text. The reply is parsed in the GET_SERVER_ROOM_STATUS case.
	/// </summary>
	public void GetServerRoomStatus() {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, "getroomstatus");
		_peers.OpCustom((byte)ClientServerOprCode.GET_SERVER_ROOM_STATUS, operationParams, true);
	}
	#endregion
	
	#region SetCurentDz
	/// <summary>
	/// Key 1 carries the given int.
	/// </summary>
	public void SetCurentDiapazone(int diz) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, diz);
		_peers.OpCustom((byte)ClientServerOprCode.CHEAGE_DIAPAZON, operationParams, true);
	}
	#endregion
	
	#region Find_Oponents
	/// <summary>
	/// The reply stores playerRoomID and starts the battle in the FIND_OPONENT case.
	/// </summary>
	public void GetFindOponent(int fId) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, fId);
		_peers.OpCustom((byte)ClientServerOprCode.FIND_OPONENT, operationParams, true);
	}
	
	/// <summary>
	/// Same as the other overload, plus key 2.
	/// </summary>
	public void GetFindOponent(int fId, int t) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, fId);
		operationParams.Add(2, t);
		_peers.OpCustom((byte)ClientServerOprCode.FIND_OPONENT, operationParams, true);
	}
	
	#endregion
	
	#region Add Char
	/// <summary>
	/// AddToCheckList, RemoveToCheckList, GetCheckList and SetCheckListNull share one code. Key 1
	/// selects the action (1, -1, 0 or 99), and key 2 carries the character id.
	/// </summary>
	public void AddToCheckList(int ch_ID) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, 1);
		operationParams.Add(2, ch_ID);
		_peers.OpCustom((byte)ClientServerOprCode.GET_CHECKED_CHARS, operationParams, true);
	}
	#endregion
	
	#region Remove Char
	public void RemoveToCheckList(int ch_ID) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, -1);
		operationParams.Add(2, ch_ID);
		_peers.OpCustom((byte)ClientServerOprCode.GET_CHECKED_CHARS, operationParams, true);
	}
	#endregion
	#region Get Check list
	public void GetCheckList(int ch_ID) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, 0);
		operationParams.Add(2, ch_ID);
		_peers.OpCustom((byte)ClientServerOprCode.GET_CHECKED_CHARS, operationParams, true);
	}
	#endregion
	
	#region Set null ch_list
	public void SetCheckListNull(int ch_ID) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, 99);
		operationParams.Add(2, ch_ID);
		_peers.OpCustom((byte)ClientServerOprCode.GET_CHECKED_CHARS, operationParams, true);
	}
	#endregion
	
	#region Set map load
	/// <summary>
	/// Pairs with the ZAGRUZKA_COMPLITE_IN_ROOM reply that delivers the battle data.
	/// </summary>
	public void SetLoadingMap(int id) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, id);
		_peers.OpCustom((byte)ClientServerOprCode.ZAGRUZKA_COMPLITE_IN_ROOM, operationParams, true);
	}
	#endregion
	
	#region Try makeMove
	/// <summary>
	/// TryMakeMove and TryMakeShoot send identical requests, so only the activity text in key 1
	/// tells them apart.
	/// </summary>
	public void TryMakeMove(string activity) {
		
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, activity);			
		_peers.OpCustom((byte)ClientEvenOprCode.ACTIVITY, operationParams, true);
		
	}
	
	public void TryMakeShoot(string activity) {
	
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, activity);			
		_peers.OpCustom((byte)ClientEvenOprCode.ACTIVITY, operationParams, true);		
	}
	#endregion
	
	#region EndTurn
	/// <summary>
	/// Raw code 31 with key 1 set to 1.
	/// </summary>
	public void EndTurn() {
		
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, 1);			
		_peers.OpCustom((byte)31, operationParams, true);
	}
	#endregion
	
	#region EndMove
	/// <summary>
	/// EndMove and StopMove both use code 32. Key 1 tells them apart: 1 ends the move, and 2 stops
	/// it with count, id and cID in keys 2 to 4.
	/// </summary>
	public void EndMove() {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, 1);			
		_peers.OpCustom((byte)32, operationParams, true);
	}
	#endregion
	
	#region StopMove
	public void StopMove(int count, int id, int cID) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, 2);
		operationParams.Add(2, count);
		operationParams.Add(3, id);
		operationParams.Add(4, cID);
		
		_peers.OpCustom((byte)32, operationParams, true);
	}
	#endregion
	
	#region SetChar
	/// <summary>
	/// The matching reply is handled in the CHAR_CHANGE case.
	/// </summary>
	public void SetChar(int chr) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, chr);
		_peers.OpCustom((byte)ClientServerOprCode.CHAR_CHANGE, operationParams, true);
	}
	#endregion
	
	#region ChangeWEapon
	/// <summary>
	/// Sends the given int in key 1.
	/// </summary>
	public void ChangeWeapon(int chr) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, chr);
		_peers.OpCustom((byte)ClientServerOprCode.CHAR_WEAPON_CHANGE, operationParams, true);
	}
	#endregion
	
	#region SendDrop
	/// <summary>
	/// Pass-through with a dictionary built by the caller. The reply updates the inventory.
	/// </summary>
	public void SendDrop(Dictionary<byte, object> msg ) {
		_peers.OpCustom((byte)ClientServerOprCode.GET_ITEM_FROM_ENEMI, msg, true);
	}
	/// <summary>
	/// Key 1 carries the given id.
	/// </summary>
	public void GetMedical(int id ) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, id);
		_peers.OpCustom((byte)ClientServerOprCode.MEDICAL, operationParams, true);
	}
	#endregion
	
	#region PING
	/// <summary>
	/// The only request here sent unreliably (false) and the only one using raw code 199.
	/// </summary>
	public void PingServer() {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, 1);
		_peers.OpCustom((byte)199, operationParams,false);
	}
	#endregion
	#region GetConfig
	
	/// <summary>
	/// Pass-through with a dictionary built by the caller.
	/// </summary>
	public void GetConfig(Dictionary<byte, object> msg ) {
		_peers.OpCustom((byte)ClientServerOprCode.GET_CONFIG, msg, true);
	}
	#endregion
	
	
	#region UpgradeItem
	
	/// <summary>
	/// The reply returns five values in the UPGRADE_ITEM case, including one float.
	/// </summary>
	public void TryUpgradeItem(int checkItemId, int curentCheckUpgrade, string type, int index) {
		
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, checkItemId);	
		operationParams.Add(2, curentCheckUpgrade);	
		operationParams.Add(3, type);	
		operationParams.Add(4, index);
		_peers.OpCustom((byte)ClientServerOprCode.UPGRADE_ITEM, operationParams,true);
	}
	
	#endregion
	
	#region GetGameConig
	/// <summary>
	/// Raw code 122 with key 1 set to 1.
	/// </summary>
	public void GetGameConfig() {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, 1);
		_peers.OpCustom((byte)122, operationParams,true);
	}
	#endregion
	
	#region Buy class for Char
	/// <summary>
	/// The reply is handled in the CHAR_CLASS_CHANGE case.
	/// </summary>
	public void TryBuyClass(int ch_ID, int class_id) {
		
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, ch_ID);	
		operationParams.Add(2, class_id);	
		
		_peers.OpCustom((byte)ClientServerOprCode.CHAR_CLASS_CHANGE, operationParams,true);
	}
	#endregion
	
	
	#region New name Char
	/// <summary>
	/// Key 1 is fixed at 1, followed by the id and the new name.
	/// </summary>
	public void SetNewCharName(int chr_id, string name) {		 
		
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, 1);	
		operationParams.Add(2, chr_id);	 
		operationParams.Add(3, name); 
		_peers.OpCustom((byte)ClientServerOprCode.NEW_CHAR_NAME, operationParams,true);
	}
	#endregion
	
	#region BUY BASKET
	
	/// <summary>
	/// Pass-through with a dictionary built by the caller.
	/// </summary>
	public void TryBuyBasket(Dictionary<byte, object> msg ) {
		_peers.OpCustom((byte)ClientServerOprCode.BUY_BASKET_ITEM, msg, true);
	}
	
	#endregion
	#region END trenning ZONE
	
	/// <summary>
	/// ExitBattle sends the same request when the current scene is the training zone.
	/// </summary>
	public void EndTrening() {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, 1);
		_peers.OpCustom((byte)ClientServerOprCode.END_TRENING, operationParams,true);
	}
	
	#endregion
	
	#region EXIT BATTLE
	//withou event
	public void ExitBattle() {
		// The scene name picks the operation code. Both branches send the same payload with key 1
		// set to 1.
		if( Application.loadedLevelName!="TrenningZone"){
			Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
			operationParams.Add(1, 1);
			_peers.OpCustom((byte)ClientServerOprCode.EXIT_BATTLE, operationParams,true);
		}else{
			Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
			operationParams.Add(1, 1);
			_peers.OpCustom((byte)ClientServerOprCode.END_TRENING, operationParams,true);
		}		
	}
	
	#endregion
	
	#region FARM_OPERATIONS	
	/// <summary>
	/// The four farm senders put in key 1 the same sub-command strings that OnOperationResponse
	/// matches for FARM_OPERATIONS.
	/// </summary>
	public void BuyFarm() {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, "buy_farm");
		_peers.OpCustom((byte)ClientServerOprCode.FARM_OPERATIONS, operationParams,true);
	}
	public void GetFarmData() {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, "farm_data_load");
		_peers.OpCustom((byte)ClientServerOprCode.FARM_OPERATIONS, operationParams,true);
	}
	/// <summary>
	/// Key 2 carries the building type.
	/// </summary>
	public void BuyFarmBuild(int buy_build_type) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, "farm_buy_build");
		operationParams.Add(2, buy_build_type);
		_peers.OpCustom((byte)ClientServerOprCode.FARM_OPERATIONS, operationParams,true);
	}
	
	public void FarmLvlUp() {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, "farm_level_up");
		_peers.OpCustom((byte)ClientServerOprCode.FARM_OPERATIONS, operationParams,true);
	}
	
	public void FarmCashOut() {
		
	}
	
	/// <summary>
	/// AddChar and KikChar share one code and are told apart by "add" or "kik" in key 1.
	/// </summary>
	public void AddChar(string t, int c) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, "add");
		operationParams.Add(2, t);
		operationParams.Add(3, c);
		_peers.OpCustom((byte)ClientServerOprCode.FARM_CHAR_OPERATIONS, operationParams,true);
	}
	public void KikChar(int curentCheck) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, "kik");
		operationParams.Add(2, curentCheck);
		_peers.OpCustom((byte)ClientServerOprCode.FARM_CHAR_OPERATIONS, operationParams,true);
	}
	
	#endregion
	#region Register
	/// <summary>
	/// The reply is handled in the REGISTR case, which sets playerID when the status is 0.
	/// </summary>
	public void RegistrNewUser(string name, string pass, string email, int pl_id) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, name);
		operationParams.Add(2, pass);
		operationParams.Add(3, email);
		operationParams.Add(4, pl_id);
		_peers.OpCustom((byte)ClientServerOprCode.REGISTR, operationParams,true);
	}
	
	#endregion
	#region SendBattleChatMsg
	/// <summary>
	/// Key 1 carries the type and key 2 the text.
	/// </summary>
	public void SendBattleChatMsg(int tp, string text) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, tp);
		operationParams.Add(2, text);
		_peers.OpCustom((byte)ClientServerOprCode.BATTLE_CHAT_MSG, operationParams,true);
	}
	#endregion
	#region BankOpr
	/// <summary>
	/// Raw code 8.
	/// </summary>
	public void Bank(int t,int iD) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, t);//type==0-get 1-send
		operationParams.Add(2, iD);//player_id
		_peers.OpCustom((byte)8, operationParams,true);
	}
	
	#endregion
	#region SendAdminMsg
	/// <summary>
	/// Key 1 carries the message text.
	/// </summary>
	public void SendAdminMsg(string text) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, text);
		
		_peers.OpCustom((byte)ClientServerOprCode.ADMIN_MSG, operationParams,true);
	}
	
	#endregion
	#region Premium
	
	/// <summary>
	/// The reply carries the six premium values parsed in the GET_PREMIUM_END_TIME case.
	/// </summary>
	public void CheckEndPremium() {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, "check");
		_peers.OpCustom((byte)ClientServerOprCode.GET_PREMIUM_END_TIME, operationParams,true);
	}
	
	#endregion
	#region QUIT //выход с аккаунта
	
	/// <summary>
	/// Raw code 222 with the fixed text "quit".
	/// </summary>
	public void QuitAccount() {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, "quit");
		_peers.OpCustom((byte)222, operationParams,true);
	}
	
	#endregion
	#region StopXp
	
	/// <summary>
	/// Sends the id in key 1 and t in key 2.
	/// </summary>
	public void StopXp(int id, int t) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, id);
		operationParams.Add(2, t);
		_peers.OpCustom((byte)ClientServerOprCode.X2XP_USE, operationParams,true);
	}
	
	#endregion
	#region Add Life to Char
	/// <summary>
	/// Sends the given id in key 1.
	/// </summary>
	public void AddLifeToChar(int curentCheck) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, curentCheck);
		_peers.OpCustom((byte)ClientServerOprCode.REEPAIR_BUNKER, operationParams,true);
	}
	
	#endregion
	
	#region Test private metod
	/// <summary>
	/// Sends the SET_MARK event code as an operation code, the same code that OnEvent handles.
	/// </summary>
	public void SetMarkToMap(int id) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, id);
		_peers.OpCustom((byte)ClientEvenOprCode.SET_MARK, operationParams, true);
	}
	#endregion
	
	#region FARM_MOVE
	/// <summary>
	/// Key 1 carries the fixed text "farm_start_cash_out".
	/// </summary>
	public void FarmStartCashOut() {//для отправки реквеста на захват !!!
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, "farm_start_cash_out");
		_peers.OpCustom((byte)ClientServerOprCode.FARM_OPERATIONS, operationParams,true);
	}
	
	public void FarmMinusCashOut() {
	}
	
	/// <summary>
	/// Sends do_type on the FARM_MOVE code, the same code whose replies drive the farm battle
	/// states above.
	/// </summary>
	public void FarmRequestAnsver(int do_type) {//для ответа согласие или отказ
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, do_type);
		_peers.OpCustom((byte)ClientServerOprCode.FARM_MOVE, operationParams,true);
	}
	
	/// <summary>
	/// Key 1 carries the given text.
	/// </summary>
	public void RecoverPass(string text) {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, text);
		_peers.OpCustom((byte)ClientServerOprCode.RECOVER_PASS, operationParams,true);
	}
	#endregion
	
	#region GET_AKCIYE
	/// <summary>
	/// The reply sets one of the three share flags in the GET_AKCIYE case.
	/// </summary>
	public void GetAkciye() {
		Dictionary<byte, object> operationParams = new Dictionary<byte, object>();
		operationParams.Add(1, 1);
		_peers.OpCustom((byte)ClientServerOprCode.GET_AKCIYE, operationParams,true);
	}
	#endregion
	
	#region EKARTA
	
	/// <summary>
	/// Pass-through with a dictionary built by the caller.
	/// </summary>
	public void SendPaymendtStatus(Dictionary<byte, object> msg ) {
		_peers.OpCustom((byte)ClientServerOprCode.GET_PAYMENT, msg, true);
	}
	#endregion
	
	#region BONUS
	
	/// <summary>
	/// Shares the GET_AKCIYE code with GetAkciye, so replies to both requests reach the same case.
	/// </summary>
	public void SendBonus(Dictionary<byte, object> msg ) {
		_peers.OpCustom((byte)ClientServerOprCode.GET_AKCIYE, msg, true);
	}
	#endregion
	
	#region MAIL
	
	/// <summary>
	/// Replies come back in the MAIL_WORK case as compressed payloads.
	/// </summary>
	public void MailsSysWork(Dictionary<byte, object> msg ) {
		_peers.OpCustom((byte)ClientServerOprCode.MAIL_WORK, msg, true);
	}
	#endregion
	
	#endregion
	#region CustomClasses
	
	#endregion
}

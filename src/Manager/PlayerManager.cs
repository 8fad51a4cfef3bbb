/*
 * Keeps the signed-in player's record, farm, and caches of online players in static fields, and
 * fills them from JSON strings and values that arrive through ServerInit.photonServer. Setters
 * parse with JSONParser, replace or change a field on _PlayerData or _PlayerFarm, then raise a
 * matching static event so listeners can redraw. Request methods pack byte-keyed dictionaries and
 * pass them to photonServer, so their results come back later through the setters. Battle queries
 * scan _PlayerData.allPlayerItems, whose locations read "ownerId,slot", and combine
 * ItemManager.GameItemList stats with SkillsConfigParser bonuses. Init must run first, because
 * every collection and model starts null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.JSON;
using UnityEngine;
using Models;
using Utilit;
/// <summary>
/// Менеджер игрока, отвечает за все данные игрока и книг
/// создания, получения, обновления
/// </summary>
namespace Manager
{
	public class PlayerManager {
		
	    /// <summary>
	    /// Each event is raised right after the state it names changes. The sender differs from
	    /// event to event: the player record, a character id, the time string, a boxed 0, or null.
	    /// A handler must check what its event passes before casting the sender.
	    /// </summary>
	    public static event System.EventHandler PlayerListLoad;
        public static event System.EventHandler PlayerDataLoad;
		public static event System.EventHandler PlayerFriendsIgnorUpdateEvent;
		public static event System.EventHandler PlayerWSkillsUpdateEvent;
		public static event System.EventHandler PlayerSelectedCharReload;
		public static event System.EventHandler PlayerChangWeapon;
		public static event System.EventHandler PlayerInventoryReloadEvent;
		public static event System.EventHandler CharLifeUpdateEvent;
		public static event System.EventHandler CharUpgradeItem;
		public static event System.EventHandler BasketUpdateEvent;
		public static event System.EventHandler FarmDataLoadEvent;
		public static event System.EventHandler OneSecRemainEvent;
		/// <summary>
		/// Raised with the raw server time string as its sender. Neither raiser stores that string
		/// in server_time.
		/// </summary>
		public static event System.EventHandler ReupdateServerTimeEvent;
		
		/// <summary>
		/// Keyed by a player's exact name. ParseOnlinePlayerData and RemovePlayerOnServer keep it
		/// in step with _OnlinePlayersFind.
		/// </summary>
		public static Dictionary<string,mdl_Player_On_server> _OnlinePlayers;
		public static Dictionary<string,mdl_Player_On_server> _OfflinePlayers;
		/// <summary>
		/// Maps a lower-cased name to the exact name, so a lookup that ignores case can recover the
		/// key used in _OnlinePlayers.
		/// </summary>
		public static Dictionary<string,string> _OnlinePlayersFind;
		
		/// <summary>
		/// ParseOnlinePlayerData does not touch it, but ParseOnePlayerData replaces the whole
		/// object while every other setter changes it in place. A listener that kept the old
		/// reference after a reload therefore reads stale data.
		/// </summary>
		public static mdl_Player _PlayerData;
		
		/// <summary>
		/// Rank thresholds, ascending and index-aligned with rankNameList. GetRankLvl and
		/// GetRankLvlIco depend on the ascending order.
		/// </summary>
		public static int[] rankXpList;
		public static string[] rankNameList;
		public static mdl_Farm _PlayerFarm;
		public static bool share_1 = false;
		public static bool share_2 = false;
		public static bool share_3 = false;
		
		public static int isNewLvl = -1;
		public static string server_time = string.Empty;
		/// <summary>
		/// In-game farm time, written only by ReUpdateServerTime.
		/// </summary>
		public static int in_game_time = 0;
		
		//farm battle
		public static bool farm_battle_req = false;
		
		/// <summary>
		/// Иничиализация, тип посути Awake
		/// </summary>
		public static void Init(){
			// Calling Init again throws away all cached players and the current player and farm
			// data.
			_OnlinePlayers = new Dictionary<string, mdl_Player_On_server>();
			_OnlinePlayersFind = new Dictionary<string, string>();
			_OfflinePlayers = new Dictionary<string, mdl_Player_On_server>();
			
			_PlayerData = new mdl_Player();
			_PlayerFarm = new mdl_Farm();
			
			// Sixteen thresholds and sixteen names, so a rank index from 0 to 15 maps straight to
			// a name. GetRankName clamps anything higher.
			rankXpList = new int[]{0,100,200,500,1000,1500,3000,5000,7000,9000,12000,20000,30000,40000,70000,100000};
			rankNameList = new string[]{"Refugee","Adapted","Beginner","Ordinary","Recruit","Scout","Grunt","Regular","Soldier","Corporal","Sergeant","Warrant Officer","Officer","Chief Officer","Commander","General"};
			
		}
		
		/// <summary>
		/// Reupdates the server time.
		/// </summary>
		/// <param name="time_date">Time date.</param>
		/// <param name="in_game_date">Игровое время на ферме</param>
		public static void ReUpdateServerTime(string time_date, int in_game_date){
			// Only the numeric game time is kept. The date string reaches listeners solely as the
			// event sender.
			in_game_time = in_game_date;
			if(ReupdateServerTimeEvent != null) ReupdateServerTimeEvent(time_date,null);
		}
		
		public static void FarmTimeUpdate(int time){
			// When the player owns no farm, or the models are missing, the timer value is dropped.
			// GenNextInsideTime later formats the stored value.
			if(_PlayerData != null && 
			   _PlayerFarm != null &&
			   _PlayerData.isFarmBuy == 1){
				_PlayerFarm.nextInsideTime = time;
			}
		}
		
		public static mdl_Player GetCurentUser(){
			return _PlayerData;
		}
		
		/// <summary>
		/// The server_time parameter hides the static field with the same name, so the field keeps
		/// its old value and the string is forwarded to listeners only.
		/// </summary>
		public static void ParseOnePlayerData(string data,string server_time){
			// The cast throws InvalidCastException if the payload's top level is not a JSON
			// object. The same applies to every parser in this class.
			JSONObject _jo = (JSONObject) new JSONParser(data).getValue();
			var _player = new mdl_Player(_jo.getObject("PlayerStat"));
			_PlayerData = _player;
			
			// Order matters. Time listeners run first, then player listeners see the new record,
			// and only then is farm data requested. Its reply cannot arrive before PlayerDataLoad
			// handlers have run.
			if(ReupdateServerTimeEvent != null) ReupdateServerTimeEvent(server_time,null);
			
			if(PlayerDataLoad != null)
				PlayerDataLoad(_PlayerData,null);
			
			//Запрашиваем данные о ферме если она существует
			if(_PlayerData.isFarmBuy == 1)
				ServerInit.photonServer.GetFarmData();
		}
		
		/// <summary>
		/// Отдает текущий вес рюкзака
		/// </summary>
		/// <returns>The curent char capacity.</returns>
		/// <param name="id">Identifier.</param>
		public static int GetCurentCharCapacity(int id){
			// Adds weight × amount for every item whose owner field equals id, whatever the slot,
			// so equipped items count toward the load as well. For example, items of weight 3 with
			// amounts 5 and 1 give 18. int.Parse throws if an owner field is not numeric.
			int weight = 0;
			foreach(mdl_Inventory_Item itm in _PlayerData.allPlayerItems){
				string[] itemloc = itm.location.Split(new char[]{','});
				if(int.Parse(itemloc[0]) == id){
					mdl_Item item = ItemManager.GetItem(itm.id);
					weight += item.weight * itm.amount;
				}
			}
			
			return weight;
		}
		
		/// <summary>
		/// Gets my player data.
		/// </summary>
		public static void GetMyPlayerData(){
			// Key 1 carries this client's own player id. GetPlayerOnServer uses the same call with
			// -1 in that key.
			Dictionary<byte,object> sfEventData = new Dictionary<byte, object>();
			sfEventData.Add( (byte)1, ServerInit.photonServer.playerID);
			ServerInit.photonServer.GetPlayerOnServer(sfEventData);
		}

		/// <summary>
		/// Обновление золота игрока
		/// </summary>
		/// <param name="summ1">Summ1.</param>
		/// <param name="summ2">Summ2.</param>
		public static void ReUpdatePlayerGold(int summ1,int summ2){
			// Parameter order is credits then gold: summ1 goes to credits and summ2 to gold.
			_PlayerData.gold = summ2;
			_PlayerData.credits = summ1;
			if(PlayerDataLoad != null)
				PlayerDataLoad(_PlayerData,null);
		}
		
		/// <summary>
		/// Получаем инфо других игроков
		/// </summary>
		public static void GetPlayerOnServer(){
			Dictionary<byte,object> sfEventData = new Dictionary<byte, object>();
			// Sends -1 in key 1 where GetMyPlayerData sends the own player id.
			sfEventData.Add( (byte)1, -1);
			ServerInit.photonServer.GetPlayerOnServer(sfEventData);
		}
		
		/// <summary>
		/// Удаляем игрока из кеша
		/// </summary>
		/// <param name="name">Name.</param>
		public static void RemovePlayerOnServer(string name){
			// Dictionary.Remove returns false for an absent key instead of throwing. An unknown
			// name therefore leaves both maps unchanged, yet PlayerListLoad still fires.
			_OnlinePlayers.Remove(name);
			_OnlinePlayersFind.Remove(name.ToLower());
			if(PlayerListLoad != null)
				PlayerListLoad(null,null);
		}
		
		/// <summary>
		/// Парсим данные об онлайн игроках
		/// </summary>
		/// <param name="data">Data.</param>
		public static void ParseOnlinePlayerData (string data){
			// Dictionary.Add throws ArgumentException when the name is already cached. A repeated
			// notice for one player stops before PlayerListLoad. If only the lower-cased key
			// collides, the player is already in _OnlinePlayers when the second Add throws.
			JSONObject _jo = (JSONObject) new JSONParser(data).getValue();
			var _player = new mdl_Player_On_server(_jo.getObject("PlayerStat"));
			_OnlinePlayers.Add(_player.name,_player);
			_OnlinePlayersFind.Add(_player.name.ToLower(),_player.name);
			
			if(PlayerListLoad != null)
				PlayerListLoad(null,null);
		}
		
		#region Шаблон 5
		/// <summary>
		/// Попытка покупки скилла для игрока
		/// </summary>
		/// <param name="skillId">Skill identifier.</param>
		/// <param name="catName">Category name.</param>
		/// <param name="charId">Character identifier.</param>
		public static void TryToBuySkill(int skillId,string catName,int charId){
			// Keys 1 to 4 carry the constant 1, the skill id, the category name, and the character
			// id. The method changes no local state.
			Dictionary<byte,object> sfEventData = new Dictionary<byte, object>();
			sfEventData.Add( (byte)1,1);
			sfEventData.Add( (byte)2,skillId);
			sfEventData.Add( (byte)3,catName);
			sfEventData.Add( (byte)4,charId);
			ServerInit.photonServer.SendUpdateSkill(sfEventData);
		}
		#endregion
		#region Ферма
		
		/// <summary>
		/// Загружаем доные о ферме
		/// </summary>
		/// <param name="data">Data.</param>
		public static void LoadFarmData(string data){
			// Replaces the farm object wholesale, so a nextInsideTime set earlier by
			// FarmTimeUpdate is replaced by whatever the payload holds.
			JSONObject _jo = (JSONObject) new JSONParser(data).getValue();
			var _player = new mdl_Farm(_jo.getObject("PlayerFarm"));
			_PlayerFarm = _player;
			
			if(FarmDataLoadEvent != null)
				FarmDataLoadEvent(null,null);
			
		}
		
		#endregion
		#region Корзинка в магазине
		
		/// <summary>
		/// Upddate inventar to JSON for basket recount
		/// </summary>
		/// <returns>The to JS.</returns>
		public static string InvevtoryToJSON(){
			// Wraps the items under "allPlayerItems", the key that SetPlayerInventar and its
			// siblings read. The output can therefore be parsed back by them.
			JSONObject _jo = new JSONObject();
			JSONArray jsArray = new JSONArray();
			for(int i = 0; i < _PlayerData.allPlayerItems.Count; i++){
					jsArray.addObject(
					_PlayerData.allPlayerItems[i].toJSON()
				);
			}
			_jo.addArray("allPlayerItems",jsArray);
			
			return _jo.ToString();
		}//End InvevtoryToJSON
		
		/// <summary>
		/// Upddate inventar to JSON for basket recount
		/// </summary>
		/// <returns>The to JS.</returns>
		public static string InvevtoryOtheToJSON(List<mdl_Inventory_Item> itemList){
			// The same shape as InvevtoryToJSON, but for any list. TryBuyBasket passes the shop's
			// cell list through it.
			JSONObject _jo = new JSONObject();
			JSONArray jsArray = new JSONArray();
			for(int i = 0; i < itemList.Count; i++){
					jsArray.addObject(
						itemList[i].toJSON()
				);
			}
			_jo.addArray("allPlayerItems",jsArray);
			
			return _jo.ToString();
		}//End InvevtoryOtheToJSON
		#endregion
		
		#region Магазин 9
		/// <summary>
		/// Покупка корзины в магазине
		/// </summary>
		public static void TryBuyBasket(){
			// The basket contents travel as JSON in key 1.
			string invetar = InvevtoryOtheToJSON(pnl_Shop.cellList);
			string shtablesBuy = string.Empty;
			foreach(int shtabls in pnl_Shop.buyList){
				// Ids are joined with a trailing comma, so buyList {4,7} becomes "4,7,". An empty
				// buyList sends an empty string.
				shtablesBuy += shtabls + ",";
			}
			
			Debug.Log(shtablesBuy);
			
			Dictionary<byte,object> sfEventData = new Dictionary<byte, object>();
			sfEventData.Add( (byte)1,invetar);
			sfEventData.Add( (byte)2,shtablesBuy);
			ServerInit.photonServer.TryBuyBasket(sfEventData);
		}//End TryBuyBasket
		#endregion
		
		#region Инветарь_6
		/// <summary>
		/// Устанавливаем данные инветаря из корзины
		/// </summary>
		/// <param name="inventarData">Inventar data.</param>
		public static void SetUpdateInventarAndMoney(string inventarData, int credit, int gold){
			// The inventory is replaced first, which raises PlayerInventoryReloadEvent with sender
			// 0 while gold and credits still hold their old values. The money is then set,
			// followed by BasketUpdateEvent and then PlayerDataLoad.
			SetPlayerInventarBasket( inventarData);
			_PlayerData.gold = gold;
			_PlayerData.credits = credit;
			
			if(BasketUpdateEvent != null)
				BasketUpdateEvent(null,null);
			
			if(PlayerDataLoad != null)
				PlayerDataLoad(_PlayerData,null);
		}//End SetUpdateInventarAndMoney
		
		/// <summary>
		/// Корзина
		/// </summary>
		/// <param name="data">Data.</param>
		public static void SetPlayerInventarBasket(string data){
			List<mdl_Inventory_Item> allPlayerItems = new List<mdl_Inventory_Item>();
			JSONObject _jo = (JSONObject) new JSONParser(data).getValue();
			JSONArray allPlayerItem= _jo.getArray("allPlayerItems");
			
			// The null check in the loop condition turns a missing "allPlayerItems" array into an
			// empty inventory rather than an exception.
			for(int i = 0;allPlayerItem != null && i < allPlayerItem.getLength() ; i++){
				allPlayerItems.Add(new mdl_Inventory_Item(allPlayerItem.getObject(i)));
			}
			
			_PlayerData.allPlayerItems = allPlayerItems;
			
			// MainInterfase.invBeckap receives the same list reference, so later in-place edits
			// such as RemoveShootAmmo show up there too.
			MainInterfase.invBeckap = _PlayerData.allPlayerItems;
			if(PlayerInventoryReloadEvent != null)
				PlayerInventoryReloadEvent(0,null);
		}//End SetPlayerInventarBasket
		
		/// <summary>
		/// Устанавливаем новый инветарь игрока
		/// </summary>
		/// <param name="data">Data.</param>
		public static void SetPlayerInventar(string data, int chrId){
			// Parses like SetPlayerInventarBasket, but raises the reload event with chrId as
			// sender.
			List<mdl_Inventory_Item> allPlayerItems = new List<mdl_Inventory_Item>();
			JSONObject _jo = (JSONObject) new JSONParser(data).getValue();
			JSONArray allPlayerItem= _jo.getArray("allPlayerItems");
			
			for(int i = 0;allPlayerItem != null && i < allPlayerItem.getLength() ; i++){
				allPlayerItems.Add(new mdl_Inventory_Item(allPlayerItem.getObject(i)));
			}
			
			_PlayerData.allPlayerItems = allPlayerItems;
			
			MainInterfase.invBeckap = _PlayerData.allPlayerItems;
			if(PlayerInventoryReloadEvent != null)
				PlayerInventoryReloadEvent(chrId,null);
		}//End
		
		/// <summary>
		/// Sets the player inventar and turn.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="chrId">Chr identifier.</param>
		public static void SetPlayerInventarAndTurn(string data, int chrId, int moves){
			
			// The moves are set before the inventory is parsed. GetCharBattleId returns 0 when no
			// battle object matches chrId, so in that case the object under key 0 receives the
			// moves.
			MapManager_v2.objList[GetCharBattleId(chrId)].GetComponent<playerMove>().newMoves = moves;
			
			List<mdl_Inventory_Item> allPlayerItems = new List<mdl_Inventory_Item>();
			JSONObject _jo = (JSONObject) new JSONParser(data).getValue();
			JSONArray allPlayerItem= _jo.getArray("allPlayerItems");
			
			for(int i = 0;allPlayerItem != null && i < allPlayerItem.getLength() ; i++){
				allPlayerItems.Add(new mdl_Inventory_Item(allPlayerItem.getObject(i)));
			}
			
			_PlayerData.allPlayerItems = allPlayerItems;
			
			MainInterfase.invBeckap = _PlayerData.allPlayerItems;
			
			// Called only after the new item list is stored. Then both the inventory and
			// weapon-change events fire with chrId.
			ControlManager.player.GetComponent<PlayerShoot>().ReUpdateShootRadius();
			
			if(PlayerInventoryReloadEvent != null)
				PlayerInventoryReloadEvent(chrId,null);
			if(PlayerChangWeapon != null)
				PlayerChangWeapon(chrId,null);
		}//End
		
		/// <summary>
		/// Находим место расположения чара во время битвы
		/// </summary>
		/// <returns>The char battle identifier.</returns>
		/// <param name="chrId">Chr identifier.</param>
		public static int GetCharBattleId(int chrId){
			// Returns the key of the first map object whose character id matches. The fallback 0
			// cannot be told apart from a real key 0.
			foreach(KeyValuePair<int, GameObject> ob in MapManager_v2.objList){
				if(ob.Value.GetComponent<playerMove>().chr.ch_ID == chrId) return ob.Key;
			}
			
			return 0;
		}
		
		/// <summary>
		/// Устанавливаем новый инветарь игрока
		/// </summary>
		/// <param name="data">Data.</param>
		public static List<mdl_Inventory_Item> SetClientInventarOut(string data){
			// Parses only. It changes no state and raises no event, which leaves callers free to
			// decide where the list goes.
			List<mdl_Inventory_Item> allPlayerItems = new List<mdl_Inventory_Item>();
			JSONObject _jo = (JSONObject) new JSONParser(data).getValue();
			JSONArray allPlayerItem= _jo.getArray("allPlayerItems");
			
			for(int i = 0;allPlayerItem != null && i < allPlayerItem.getLength() ; i++){
				allPlayerItems.Add(new mdl_Inventory_Item(allPlayerItem.getObject(i)));
			}
			
			return allPlayerItems;
		}//End
		#endregion
		#region Ломбард_6+4
		
		public static void SetUpgradeInventar(string data, int credits, int gold, float random, int isComplit){
			// Unlike SetPlayerInventar, it neither refreshes MainInterfase.invBeckap nor raises
			// PlayerInventoryReloadEvent. The upgrade panel learns the outcome before
			// CharUpgradeItem fires.
			_PlayerData.allPlayerItems = SetClientInventarOut(data);
			_PlayerData.gold = gold;
			_PlayerData.credits = credits;
			
			InterfaseManager.t_Upgrade.GetComponent<pnl_Upgrade>().UpgradeComplit(isComplit, random);
			
			if(CharUpgradeItem != null)
				CharUpgradeItem(_PlayerData,null);
		}
		
		/// <summary>
		/// Преобразовыем данные перса в json
		/// </summary>
		/// <param name="charID">Char I.</param>
		public static string CharacterToJSON(int charID){
			// charId is used as a position in the characters collection.
			return _PlayerData.characters[charID].toJSON().ToString();
		}
		
		/// <summary>
		/// Смена имени перса
		/// </summary>
		/// <param name="charId">Char identifier.</param>
		/// <param name="name">Name.</param>
		/// <param name="gold">Gold.</param>
		public static void NewCharName(int charId, string name, int gold){
			// The gold argument is written into credits.
			_PlayerData.characters[charId].ch_name = name;
			_PlayerData.credits = gold;
			
			if(PlayerDataLoad != null)
				PlayerDataLoad(_PlayerData,null);
			
		}//End NewCharName
		#endregion
		#region Друзья(3) + Игнор(5)
		/// <summary>
		/// Если в списке игнорируемых
		/// </summary>
		/// <returns><c>true</c>, if ignore compare was ised, <c>false</c> otherwise.</returns>
		/// <param name="name">Name.</param>
		public static bool IsIgnoreCompare(string name){
			// List.Contains is an exact, case-sensitive match, unlike the lower-cased lookup in
			// _OnlinePlayersFind.
			if(_PlayerData.ignorList.Contains(name)) return true;  //Компарим игнор
			return false;
		}//End IsIgnoreCompare
		
		/// <summary>
		/// Если в списке друзей
		/// </summary>
		/// <returns><c>true</c>, if friends compare was ised, <c>false</c> otherwise.</returns>
		/// <param name="name">Name.</param>
		public static bool IsFriendsCompare(string name){
			if(_PlayerData.friendsList.Contains(name)) return true;  //Компарим друзей
			return false;
		}//End IsFriendsCompare
		
		/// <summary>
		/// Устанавливаем лист друзей
		/// </summary>
		/// <param name="data">Data.</param>
		public static void SetFriendsList(string data){
			// Replaces the whole list. A missing array yields an empty list. Friends, ignore, and
			// unconfirmed updates all share PlayerFriendsIgnorUpdateEvent.
			List<string> friendsList = new List<string>();
			JSONObject _jo = (JSONObject) new JSONParser(data).getValue();
			JSONArray arraList= _jo.getArray("friendsList");
			
			for(int i = 0;arraList != null && i < arraList.getLength() ; i++){
				friendsList.Add(arraList.getString(i));
			}
			
			_PlayerData.friendsList = friendsList;
			if(PlayerFriendsIgnorUpdateEvent != null)
				PlayerFriendsIgnorUpdateEvent(null,null);
		}
		
		/// <summary>
		/// Устанавливаем лист Игнора
		/// </summary>
		/// <param name="data">Data.</param>
		public static void SetIgnorList(string data){
			List<string> ignorList = new List<string>();
			JSONObject _jo = (JSONObject) new JSONParser(data).getValue();
			// The JSON key is spelled "ignoreList", while the model field is ignorList.
			JSONArray arraList= _jo.getArray("ignoreList");
			
			for(int i = 0;arraList != null && i < arraList.getLength() ; i++){
				ignorList.Add(arraList.getString(i));
			}
			
			_PlayerData.ignorList = ignorList;
			if(PlayerFriendsIgnorUpdateEvent != null)
				PlayerFriendsIgnorUpdateEvent(null,null);
		}
		
		/// <summary>
		/// Устанавливаем лист Неподтвержденных
		/// </summary>
		/// <param name="data">Data.</param>
		public static void SetNotConfirmedList(string data){
			// Fills notConfirmedFriendsList from the "notConfirmedList" array. A missing array
			// yields an empty list.
			List<string> _notconfList = new List<string>();
			JSONObject _jo = (JSONObject) new JSONParser(data).getValue();
			JSONArray arraList= _jo.getArray("notConfirmedList");
			
			for(int i = 0;arraList != null && i < arraList.getLength() ; i++){
				_notconfList.Add(arraList.getString(i));
			}
			
			_PlayerData.notConfirmedFriendsList = _notconfList;
			Debug.Log(_PlayerData.notConfirmedFriendsList.Count);
			if(PlayerFriendsIgnorUpdateEvent != null)
				PlayerFriendsIgnorUpdateEvent(null,null);
		}
		#endregion
		
		/// <summary>
		/// Сет оружейных навыков перса
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="chrID">Char I.</param>
		public static void SetWSkills(string data,int chrID){
			// Replaces the weapon-skill block of the character at position chrID.
			// GetSkillCofBuyWeaponName and NewCharClass read and change this block.
			JSONObject _jo = (JSONObject) new JSONParser(data).getValue();
			var _player = new mdl_Char_Weapon_Skils(_jo.getObject("ch_w_skils"));
			_PlayerData.characters[chrID].ch_w_skils = _player;
			if(PlayerWSkillsUpdateEvent != null)
				PlayerWSkillsUpdateEvent(null,null);
		}//End SetWSkills
		
		/// <summary>
		/// Возращаем список чаров с чекбоксами
		/// </summary>
		/// <param name="data">Data.</param>
		public static void ReturnCheckedChars(string data){
			// Reads the array with getInt, so it holds numeric ids, and replaces selectedChars
			// wholesale.
			List<int> tempSelectedList = new List<int>();
			JSONObject _jo = (JSONObject) new JSONParser(data).getValue();
			JSONArray arraList= _jo.getArray("selectedChars");
			
			for(int i = 0;arraList != null && i < arraList.getLength() ; i++){
				tempSelectedList.Add(arraList.getInt(i));
			}
			
			_PlayerData.selectedChars = tempSelectedList;
			if(PlayerSelectedCharReload!= null)
				PlayerSelectedCharReload(null,null);
			
		}//End ReturnCheckedChars
		
		#region Navik
		/// <summary>
		/// Отдаем увеличение точности и дальнобойности выбраного оружия
		/// </summary>
		/// <returns>First- from | Second - to</returns>
		public static int[] GetCurentFireRangeChar(int charId){
			// Takes the first item in this character's "left" slot that is a shooting weapon, a
			// "choper", or an "explosion". The lower bound comes from the weapon. The upper bound
			// gets the "fire_range" skill bonus for the character's level, except for Shield,
			// Hammer and Macheto. For example, range {1,6} with bonus 2 gives {1,8}. When no such
			// item is found, {1,1} is returned.
			int[] rangetTable = new int[2];
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "left" && charId == int.Parse(itemloc[0])){
					if(ItemManager.IsShootWeapon( ItemManager.GameItemList[item.id].type) || 
					   ItemManager.GameItemList[item.id].type == "choper"){
						// The cast expects every shooting or "choper" item to be stored as
						// mdl_Item_Machine_Gun. Any other stored type throws InvalidCastException.
						mdl_Item_Machine_Gun mdl_weapon = (mdl_Item_Machine_Gun)ItemManager.GameItemList[item.id];
						rangetTable[0] = mdl_weapon.range[0];
						
						if(mdl_weapon.name != "Shield" &&
						   mdl_weapon.name != "Hammer" &&
						   mdl_weapon.name != "Macheto") rangetTable[1] = mdl_weapon.range[1] + SkillsConfigParser._skillsList["fire_range"][mdl_chr.ch_skill_buy.skill_fire_range_lvl].add;
						else rangetTable[1] = mdl_weapon.range[1];
						
						return rangetTable;
						
					}else if(ItemManager.GameItemList[item.id].type == "explosion"){
						mdl_Item_Explosion mdl_weapon = (mdl_Item_Explosion)ItemManager.GameItemList[item.id];
						rangetTable[0] = mdl_weapon.range[0];
						if(mdl_weapon.name != "Shield" &&
						   mdl_weapon.name != "Hammer" &&
						   mdl_weapon.name != "Macheto") rangetTable[1] = mdl_weapon.range[1] + SkillsConfigParser._skillsList["fire_range"][mdl_chr.ch_skill_buy.skill_fire_range_lvl].add;
						else rangetTable[1] = mdl_weapon.range[1];
						
						return rangetTable;
					}
				}
			}
			
			return new int[]{1,1};
		}//End GetCurentFireRangeChar
		
		/// <summary>
		/// Отдаем звук выбраного оружия
		/// </summary>
		/// <returns>The curent weapon sound.</returns>
		/// <param name="charId">Char identifier.</param>
		public static string GetCurentWeaponSound(int charId){
			// Uses the same left-slot search as GetCurentFireRangeChar and returns "kikHend" when
			// nothing qualifies.
			float itemAccuracy = 0f;
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "left" && charId == int.Parse(itemloc[0])){
					if(ItemManager.IsShootWeapon( ItemManager.GameItemList[item.id].type) || 
					   ItemManager.GameItemList[item.id].type == "choper"){
						mdl_Item_Machine_Gun mdl_weapon = (mdl_Item_Machine_Gun)ItemManager.GameItemList[item.id];
						
						return mdl_weapon.sound;
						
					}else if(ItemManager.GameItemList[item.id].type == "explosion"){
						mdl_Item_Explosion mdl_weapon = (mdl_Item_Explosion)ItemManager.GameItemList[item.id];
						
						return mdl_weapon.sound;
					}
				}
			}
			
			return "kikHend";
		}//End
		
		/// <summary>
		/// Отдаем имя изображения оружия в правой ячейке
		/// </summary>
		/// <returns>The curent weapon image.</returns>
		public static string GetOtheWeaponImg(int charId,out int ammo2Id){
			// Searches the "right" slot instead of "left". The out value must be set on every
			// path, so the fallback pairs -1 with "doll_hand".
			float itemAccuracy = 0f;
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "right" && charId == int.Parse(itemloc[0])){
					if(ItemManager.IsShootWeapon( ItemManager.GameItemList[item.id].type) || 
					   ItemManager.GameItemList[item.id].type == "choper"){
						mdl_Item_Machine_Gun mdl_weapon = (mdl_Item_Machine_Gun)ItemManager.GameItemList[item.id];
						ammo2Id = mdl_weapon.ammo_id;
						return mdl_weapon.img;
						
					}else if(ItemManager.GameItemList[item.id].type == "explosion"){
						mdl_Item_Explosion mdl_weapon = (mdl_Item_Explosion)ItemManager.GameItemList[item.id];
						ammo2Id = mdl_weapon.ammo_id;
						return mdl_weapon.img;
					}
				}
			}
			
			ammo2Id = -1;
			return "doll_hand";
		}//End
		
		/// <summary>
		/// Отдаем тип выбраного оружия
		/// </summary>
		/// <returns>The curent weapon type.</returns>
		public static string GetCurentWeaponType(int charId){
			// Returns the type of the first left-slot item of any kind, not only weapons. "hend"
			// means the slot is empty.
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "left" && charId == int.Parse(itemloc[0])){
					return ItemManager.GameItemList[item.id].type;
				}
			}
			
			return "hend";
		}
		
		/// <summary>
		/// Отдаем имя изображения выбраного оружия
		/// </summary>
		/// <returns>The curent weapon image.</returns>
		public static string GetCurentWeaponImg(int charId,out int ammo1Id){
			// The left-slot counterpart of GetOtheWeaponImg. When nothing suitable is found, it
			// reports -1 and "doll_knife".
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "left" && charId == int.Parse(itemloc[0])){
					if(ItemManager.IsShootWeapon( ItemManager.GameItemList[item.id].type) || 
					   ItemManager.GameItemList[item.id].type == "choper"){
				   		mdl_Item_Machine_Gun mdl_weapon = (mdl_Item_Machine_Gun)ItemManager.GameItemList[item.id];
						ammo1Id = mdl_weapon.ammo_id;
						return mdl_weapon.img;
				   
					}else if(ItemManager.GameItemList[item.id].type == "explosion"){
						mdl_Item_Explosion mdl_weapon = (mdl_Item_Explosion)ItemManager.GameItemList[item.id];
						ammo1Id = mdl_weapon.ammo_id;
						return mdl_weapon.img;
					}
				}
			}
			
			ammo1Id = -1;
			return "doll_knife";
		}//End
		
		/// <summary>
		/// Отдаем количество притоков для стрельбы
		/// </summary>
		/// <param name="charId">Char identifier.</param>
		public static int GetCurentWeaponShootCount(int charId){
			
			// Here charId is a key into MapManager_v2.objList, not a position in
			// _PlayerData.characters. The item is found by the name that PlayerView reports.
			int i = ItemManager.GetItemFromName(MapManager_v2.objList[charId].GetComponent<PlayerView>().getCurentWp);
			// The result is capped at 8, so a lookup giving 12 returns 8.
			if(i > 8) i = 8;
			
			return i;
		}
		
		/// <summary>
		/// Дастает имя оружия
		/// </summary>
		/// <returns>The curent weapon name.</returns>
		/// <param name="charId">Char identifier.</param>
		public static string GetCurentWeaponName(int charId){
			// The "hend" fallback is one of the names that GetSkillCofBuyWeaponName maps to the
			// w_hand skill.
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "left" && charId == int.Parse(itemloc[0])){
					return ItemManager.GameItemList[item.id].name;
				}
			}
			
			return "hend";
		}//End GetCurentWeaponName
		
		/// <summary>
		/// Дастает id Текущего оружия
		/// </summary>
		/// <param name="charId">Char identifier.</param>
		public static int GetCurentWeaponID(int charId){
			// The fallback 999 is the same GameItemList key that GetCurentWeaponDmg reads when no
			// weapon qualifies.
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "left" && charId == int.Parse(itemloc[0])) return item.id;
			}
			return 999;
		}//End
		
		/// <summary>
		/// Отдаем id оружия в правой ячейке
		/// </summary>
		/// <returns>The curent weapon right I.</returns>
		/// <param name="charId">Char identifier.</param>
		public static int GetCurentWeaponRightID(int charId){
			// Right-slot counterpart, also falling back to 999.
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "right" && charId == int.Parse(itemloc[0])) return item.id;
			}
			
			return 999;
		}
		
		/// <summary>
		/// Набор с повреждением для определенного перса
		/// </summary>
		/// <returns>The curent weapon dmg.</returns>
		public static List<int> GetCurentWeaponDmg(int charId){
			// Returns four values: shotDmg1[0], shotDmg1[1], shotDmg2[0] and shotDmg2[1], each
			// with bonuses added. Each [0] value gets half the "increased_dmg" bonus plus once the
			// weapon-class skill. Each [1] value gets the full bonus plus twice the class skill.
			// Each part is truncated to int on its own.
			float itemDmg = 0f;
			List<int> dmgList = new List<int>();
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			mdl_Item_Machine_Gun _uwEdge = new mdl_Item_Machine_Gun();
			int shtek = 0;
			
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "left" && charId == int.Parse(itemloc[0])){
					if(ItemManager.IsShootWeapon( ItemManager.GameItemList[item.id].type) || 
					   ItemManager.GameItemList[item.id].type == "choper"){
						mdl_Item_Machine_Gun mdl_weapon = (mdl_Item_Machine_Gun)ItemManager.GameItemList[item.id];
						
						// For example, base 20, bonus 10 and class skill 5 give (int)(20 + 0.2 ×
						// 5) = 21, plus (int)(0.2 × 5) = 1, for 22. A [1] base of 30 gives
						// (int)(30 + 3) = 33, plus (int)(0.3 × 10) = 3, for 36.
						shtek = (int)(mdl_weapon.shotDmg1[0] + (float)mdl_weapon.shotDmg1[0] / 100f *(SkillsConfigParser._skillsList["increased_dmg"][mdl_chr.ch_skill_buy.skill_increased_lvl].add*0.5f));
						shtek += (int)((float)mdl_weapon.shotDmg1[0]/100f * GetSkillCofBuyWeaponName(mdl_weapon.name,charId));
						dmgList.Add(shtek);
						
						shtek = (int)(mdl_weapon.shotDmg1[1] + (float)mdl_weapon.shotDmg1[1] / 100f * SkillsConfigParser._skillsList["increased_dmg"][mdl_chr.ch_skill_buy.skill_increased_lvl].add);
						shtek += (int)((float)mdl_weapon.shotDmg1[1]/100f * GetSkillCofBuyWeaponName(mdl_weapon.name,charId)*2);
						dmgList.Add(shtek);
						
						shtek = (int)(mdl_weapon.shotDmg2[0] + (float)mdl_weapon.shotDmg2[0] / 100f * (SkillsConfigParser._skillsList["increased_dmg"][mdl_chr.ch_skill_buy.skill_increased_lvl].add*0.5f));
						shtek += (int)((float)mdl_weapon.shotDmg2[0]/100f * GetSkillCofBuyWeaponName(mdl_weapon.name,charId));
						dmgList.Add(shtek);
						
						shtek = (int)(mdl_weapon.shotDmg2[1] + (float)mdl_weapon.shotDmg2[1] / 100f * SkillsConfigParser._skillsList["increased_dmg"][mdl_chr.ch_skill_buy.skill_increased_lvl].add);
						shtek += (int)((float)mdl_weapon.shotDmg2[1]/100f * (GetSkillCofBuyWeaponName(mdl_weapon.name,charId)*2));
						dmgList.Add(shtek);
						
						return dmgList;
						
					}else if(ItemManager.GameItemList[item.id].type == "explosion"){
						mdl_Item_Explosion mdl_weapon = (mdl_Item_Explosion)ItemManager.GameItemList[item.id];
						shtek = (int)(mdl_weapon.shotDmg1[0] + (float)mdl_weapon.shotDmg1[0] / 100f *(SkillsConfigParser._skillsList["increased_dmg"][mdl_chr.ch_skill_buy.skill_increased_lvl].add*0.5f));
						shtek += (int)((float)mdl_weapon.shotDmg1[0]/100f * GetSkillCofBuyWeaponName(mdl_weapon.name,charId));
						dmgList.Add(shtek);
						
						shtek = (int)(mdl_weapon.shotDmg1[1] + (float)mdl_weapon.shotDmg1[1] / 100f * SkillsConfigParser._skillsList["increased_dmg"][mdl_chr.ch_skill_buy.skill_increased_lvl].add);
						shtek += (int)((float)mdl_weapon.shotDmg1[1]/100f * GetSkillCofBuyWeaponName(mdl_weapon.name,charId)*2);
						dmgList.Add(shtek);
						
						shtek = (int)(mdl_weapon.shotDmg2[0] + (float)mdl_weapon.shotDmg2[0] / 100f * (SkillsConfigParser._skillsList["increased_dmg"][mdl_chr.ch_skill_buy.skill_increased_lvl].add*0.5f));
						shtek += (int)((float)mdl_weapon.shotDmg2[0]/100f * GetSkillCofBuyWeaponName(mdl_weapon.name,charId));
						dmgList.Add(shtek);
						
						shtek = (int)(mdl_weapon.shotDmg2[1] + (float)mdl_weapon.shotDmg2[1] / 100f * SkillsConfigParser._skillsList["increased_dmg"][mdl_chr.ch_skill_buy.skill_increased_lvl].add);
						shtek += (int)((float)mdl_weapon.shotDmg2[1]/100f * (GetSkillCofBuyWeaponName(mdl_weapon.name,charId)*2));
						dmgList.Add(shtek);
						
						return dmgList;
					}
				}
			}
			
			// With no qualifying left-slot item, the same four formulas run on GameItemList[999].
			// That entry must be a mdl_Item_Machine_Gun, or the cast throws.
			_uwEdge = (mdl_Item_Machine_Gun)ItemManager.GameItemList[999];
			
			shtek = (int)(_uwEdge.shotDmg1[0] + (float)_uwEdge.shotDmg1[0] / 100f *(SkillsConfigParser._skillsList["increased_dmg"][mdl_chr.ch_skill_buy.skill_increased_lvl].add*0.5f));
			shtek += (int)((float)_uwEdge.shotDmg1[0]/100f * GetSkillCofBuyWeaponName(_uwEdge.name,charId));
			dmgList.Add(shtek);
			
			shtek = (int)(_uwEdge.shotDmg1[1] + (float)_uwEdge.shotDmg1[1] / 100f * SkillsConfigParser._skillsList["increased_dmg"][mdl_chr.ch_skill_buy.skill_increased_lvl].add);
			shtek += (int)((float)_uwEdge.shotDmg1[1]/100f * GetSkillCofBuyWeaponName(_uwEdge.name,charId)*2);
			dmgList.Add(shtek);
			
			shtek = (int)(_uwEdge.shotDmg2[0] + (float)_uwEdge.shotDmg2[0] / 100f * (SkillsConfigParser._skillsList["increased_dmg"][mdl_chr.ch_skill_buy.skill_increased_lvl].add*0.5f) );
			shtek += (int)((float)_uwEdge.shotDmg2[0]/100f * GetSkillCofBuyWeaponName(_uwEdge.name,charId));
			dmgList.Add(shtek);
			
			shtek = (int)(_uwEdge.shotDmg2[1] + (float)_uwEdge.shotDmg2[1] / 100f * SkillsConfigParser._skillsList["increased_dmg"][mdl_chr.ch_skill_buy.skill_increased_lvl].add );
			shtek += (int)((float)_uwEdge.shotDmg2[1]/100f * (GetSkillCofBuyWeaponName(_uwEdge.name,charId)*2));
			dmgList.Add(shtek);
			
			return dmgList;
		}//End GetCurentWeaponDmg
		
		
		/// <summary>
		/// Отдаем увеличение точности и дальнобойности выбраного оружия
		/// </summary>
		/// <returns>First- Accuracy | Second - Range</returns>
		public static int[] GetCurentWeaponAcur(int charId){
			// Both entries get the same "accuracy" skill bonus for the character's level. For
			// example, weapon accuracy {60,40} with bonus 5 gives {65,45}. The {85,85} fallback
			// carries no bonus.
			int[] accuracyTable = new int[2];
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "left" && charId == int.Parse(itemloc[0])){
					if(ItemManager.IsShootWeapon( ItemManager.GameItemList[item.id].type) || 
					   ItemManager.GameItemList[item.id].type == "choper"){
						mdl_Item_Machine_Gun mdl_weapon = (mdl_Item_Machine_Gun)ItemManager.GameItemList[item.id];
						accuracyTable[0] = mdl_weapon.accuracy[0] + SkillsConfigParser._skillsList["accuracy"][mdl_chr.ch_skill_buy.skill_accuracy_lvl].add;
						accuracyTable[1] = mdl_weapon.accuracy[1] + SkillsConfigParser._skillsList["accuracy"][mdl_chr.ch_skill_buy.skill_accuracy_lvl].add;
						return accuracyTable;
					}else if(ItemManager.GameItemList[item.id].type == "explosion"){
						mdl_Item_Explosion mdl_weapon = (mdl_Item_Explosion)ItemManager.GameItemList[item.id];
						accuracyTable[0] = mdl_weapon.accuracy[0] + SkillsConfigParser._skillsList["accuracy"][mdl_chr.ch_skill_buy.skill_accuracy_lvl].add;
						accuracyTable[1] = mdl_weapon.accuracy[1] + SkillsConfigParser._skillsList["accuracy"][mdl_chr.ch_skill_buy.skill_accuracy_lvl].add;
						return accuracyTable;
					}
				}
			}
			
			return new int[]{85,85};
		}//End GetCurentWeaponAcur
		
		/// <summary>
		/// Insert weapon ammos
		/// </summary>
		/// <returns>The weapon ammo.</returns>
		/// <param name="charId">Char identifier.</param>
		/// <param name="ammo1">Ammo1.</param>
		/// <param name="ammo2">Ammo2.</param>
		public static int[] GetWeaponAmmo(int charId,int ammo1,int ammo2){
			// Scans every slot of the character. For each id, the last matching stack wins rather
			// than being summed, and an id not found stays 0. When ammo1 equals ammo2, both
			// entries get the same amount.
			float itemAccuracy = 0f;
			int[] accuracyTable = new int[2];
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(charId == int.Parse(itemloc[0])){
					if(item.id == ammo1) accuracyTable[0] = item.amount;
					if(item.id == ammo2) accuracyTable[1] = item.amount;
				}
			}
			
			return accuracyTable;
		}//End GetWeaponAmmo
		
		/// <summary>
		/// Отдаем количества очков действий для перса в зависимости от оружия
		/// они сокращаются от мувнитов самого перса
		/// </summary>
		/// <returns>The curent turn count.</returns>
		/// <param name="charId">Char identifier.</param>
		public static int GetCurentTurnCount(int charId) {
			// Reads actionPoints from the first qualifying left-slot weapon. Without one, it
			// returns 2.
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "left" && charId == int.Parse(itemloc[0])){
					if(ItemManager.IsShootWeapon( ItemManager.GameItemList[item.id].type) || 
					   ItemManager.GameItemList[item.id].type == "choper"){
						mdl_Item_Machine_Gun mdl_weapon = (mdl_Item_Machine_Gun)ItemManager.GameItemList[item.id];
						return mdl_weapon.actionPoints;
						
					}else if(ItemManager.GameItemList[item.id].type == "explosion"){
						mdl_Item_Explosion mdl_weapon = (mdl_Item_Explosion)ItemManager.GameItemList[item.id];
						return mdl_weapon.actionPoints;
					}
				}
			}
			
			return 2;
		}//End GetCurentTurnCount
		
		/// <summary>
		/// Отдаем тру если hend находиться в левой или правой ячейке
		/// </summary>
		/// <returns><c>true</c>, if or right hend was lefted, <c>false</c> otherwise.</returns>
		/// <param name="charId">Char identifier.</param>
		public static bool IsLeftOrRightHend(int charId,int id) {
			// True only when the item id sits in this character's left or right slot. Other slots
			// are ignored.
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "left" || itemloc[1] == "right"){
					if(charId == int.Parse(itemloc[0]) && item.id == id) return true;
					
				} 
			}
			return false;
		}//End IsLeftOrRightHend
		
		/// <summary>
		/// Дастает количество патрон перса в инветаре
		/// </summary>
		/// <returns>The weapon ammo invetntar.</returns>
		/// <param name="charId">Char identifier.</param>
		/// <param name="ammo1">Ammo1.</param>
		public static int GetWeaponAmmoInvetntar(int charId,int ammo1){
			// Returns the amount of the first matching stack in the "inventory" or "left" slot,
			// not a total. -1 means no stack was found, which keeps it apart from a stack holding
			// 0.
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "inventory" || itemloc[1] == "left"){
					if(charId == int.Parse(itemloc[0]) && item.id == ammo1) return item.amount;
					
				} 
			}
			return -1;
		}//End GetWeaponAmmoInvetntar
		
		/// <summary>
		/// Дастает количество патрон перса которые используются в выстреле слеанные
		/// </summary>
		/// <returns>The curent weapon ammo shoot.</returns>
		/// <param name="charId">Char identifier.</param>
		public static int GetCurentWeaponAmmoShoot(int charId){
			// Returns the weapon's shotCount. The 0 fallback makes RemoveShootAmmo take nothing
			// when the left hand holds no qualifying weapon.
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "left" && charId == int.Parse(itemloc[0])){
					//Стрелковое оружие
					if(ItemManager.IsShootWeapon( ItemManager.GameItemList[item.id].type) || 
					   ItemManager.GameItemList[item.id].type == "choper"){
						mdl_Item_Machine_Gun mdl_weapon = (mdl_Item_Machine_Gun)ItemManager.GameItemList[item.id];
						return mdl_weapon.shotCount;
						
						//Взрывчатка
					}else if(ItemManager.GameItemList[item.id].type == "explosion"){
						mdl_Item_Explosion mdl_weapon = (mdl_Item_Explosion)ItemManager.GameItemList[item.id];
						return mdl_weapon.shotCount;
					}
				}
				
			}
			return 0;
		}//End GetCurentWeaponAmmoShoot

		/// <summary>
		/// The character is picked by position charId, but items are matched against that
		/// character's ch_ID. The two must agree for anything to be found. For example, head 10 and
		/// body 20 armour plus a left-hand Shield give 90, plus the "defense" skill bonus.
		/// </summary>
		public static int GetCurentArrmor(int charId){
			mdl_Character mdl_chr = _PlayerData.characters[charId];
			int armor = 0;
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "head" && mdl_chr.ch_ID == int.Parse(itemloc[0])){
					// Items in head, body and legs are cast to mdl_Item_Armor. A non-armour item
					// stored there would throw.
					mdl_Item_Armor mdl_item = (mdl_Item_Armor) ItemManager.GetItem( item.id);
					armor += mdl_item.armor;
				}else if(itemloc[1] == "body" && mdl_chr.ch_ID == int.Parse(itemloc[0])){
					mdl_Item_Armor mdl_item = (mdl_Item_Armor) ItemManager.GetItem( item.id);
					armor += mdl_item.armor;
				}else if(itemloc[1] == "legs" && mdl_chr.ch_ID == int.Parse(itemloc[0])){
					mdl_Item_Armor mdl_item = (mdl_Item_Armor) ItemManager.GetItem( item.id);
					armor += mdl_item.armor;
				}else if(itemloc[1] == "left" && mdl_chr.ch_ID == int.Parse(itemloc[0])){
					mdl_Item mdl_item = ItemManager.GetItem( item.id);
					if(mdl_item.name == "Shield") armor += 60;
				}
			}
			
			return armor + SkillsConfigParser._skillsList["defense"][mdl_chr.ch_skill_buy.skill_defense_lvl].add;
		}
		
		/// <summary>
		/// Получаем броню перса
		/// </summary>
		/// <param name="st_arrmor">St arrmor.</param>
		/// <param name="shoot">Shoot.</param>
		public static int GetCurentArrmor(string st_arrmor, int shoot){
			// Field 6 of the comma list, divided by 7 and rounded, is a percentage taken off
			// shoot. For example, "35" gives 5, so 200 becomes 190. Math.Round rounds halves to
			// even, so 17.5 / 7 = 2.5 becomes 2.
			string[] armor = st_arrmor.Split(new char[]{','});
			int nArr = (int)System.Math.Round( (double)(float.Parse(armor[6]) / 7) );
			return (int)(shoot - ((float)shoot / 100 * nArr));
		}
		
		/// <summary>
		/// Меняем оружие местами в инвенатре
		/// </summary>
		/// <param name="pm">Player move.</param>
		public static void ChangWeapon(playerMove pm){
			// The swap costs 2 moves. With fewer than 2 moves left, nothing happens: there is no
			// server call and no event.
			mdl_Character mdl_chr = _PlayerData.characters[pm.chr.ch_ID];
			
			if(pm.newMoves >= 2)
			{
				pm.newMoves -= 2;
				// Every left item of the character becomes right and every right item becomes
				// left, so stacks in both hands change places in one pass.
				foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
					string[] itemloc = item.location.Split( new char[]{','});
					
					if(itemloc[1] == "left" && pm.chr.ch_ID == int.Parse(itemloc[0])){
						item.location = itemloc[0] + ",right";
					}else if(itemloc[1] == "right" && pm.chr.ch_ID == int.Parse(itemloc[0])){
						item.location = itemloc[0] + ",left";
					}
				}
				// The radius is recalculated only after the locations are swapped. Then the server
				// is told and listeners get the character id.
				ControlManager.player.GetComponent<PlayerShoot>().ReUpdateShootRadius();
				
				ServerInit.photonServer.ChangeWeapon(pm.chr.ch_ID);
				
				if(PlayerChangWeapon != null)
					PlayerChangWeapon(pm.chr.ch_ID,null);
			}
		}//End
		
		/// <summary>
		/// Gets the overload lvl.
		/// </summary>
		/// <returns>The overload lvl.</returns>
		/// <param name="chr">Chr.</param>
		public static int GetoOverload(mdl_Character chr){
			// Limit = base capacity plus the "capacity" skill bonus. For example, a limit of 100 +
			// 20 = 120 with a load of 90 exceeds 0.7 × 120 = 84 but not 108, so the result is 6.
			// Loads above 90%, 70% and 50% give 9, 6 and 3. Anything else gives 0.
			int curCap = GetCurentCharCapacity(chr.ch_ID);
			int sumCap = chr.ch_sk_capacity + SkillsConfigParser._skillsList["capacity"][chr.ch_skill_buy.skill_capacity_lvl].add;
			
			int nCol = 0;
			if(sumCap*0.9f < curCap) return 9;
			else if(sumCap*0.7f < curCap) return 6;
			else if(sumCap*0.5f < curCap) return 3;
			else return 0;
		}
		
		/// <summary>
		/// Удаляем боезапас
		/// </summary>
		/// <param name="charId">Char identifier.</param>
		/// <param name="ammoId1">Ammo id1.</param>
		public static void RemoveShootAmmo(int charId,int ammoId1){
			foreach(mdl_Inventory_Item item in _PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split( new char[]{','});
				
				// Ammo id 10 is taken from the left hand. Every other ammo id is taken from the
				// character's "inventory" slot.
				if(ammoId1 != 10){
					if(itemloc[1] == "inventory" && charId == int.Parse(itemloc[0]) && item.id == ammoId1){	//Удаляем из инвентаря
						// Subtracts one shot's worth, using GetCurentWeaponAmmoShoot. Matching
						// stacks after the first are reduced too, because the loop continues
						// unless a stack reaches exactly 0.
						item.amount -= GetCurentWeaponAmmoShoot(charId);
						
						if(item.amount == 0) {
							// Removing an item during a foreach would make the next MoveNext
							// throw, so the break right after Remove is needed. A stack that drops
							// below zero is not removed.
							_PlayerData.allPlayerItems.Remove(item);
							break;
						}
					}//End
					
				}else{
					if(itemloc[1] == "left" && charId == int.Parse(itemloc[0]) && item.id == ammoId1){	//Удаляем из левой руки
						item.amount -= GetCurentWeaponAmmoShoot(charId);
						
						if(item.amount == 0) {
							_PlayerData.allPlayerItems.Remove(item);
							break;
						}
					}//End
				}
			}
		}//End RemoveShootAmmo
		
		
		/// <summary>
		/// Add to Inventar outer item
		/// </summary>
		/// <param name="ammoId">Ammo identifier.</param>
		/// <param name="charId">Char identifier.</param>
		/// <param name="minus">Minus.</param>
		/// <param name="itemsList">Items list.</param>
		public static void AddFoInventar(int ammoId, int charId, int minus, List<mdl_Inventory_Item> itemsList){
			// Works on the list passed in, which need not be _PlayerData's. The first matching
			// inventory stack of the character absorbs the amount.
			var invetar = itemsList;
			foreach(mdl_Inventory_Item item in invetar){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "inventory" && charId == int.Parse(itemloc[0]) && item.id == ammoId){
					item.amount += minus;
					return;
				}
			}
			
			// With no matching stack, a new one is appended with location "charId,inventory".
			mdl_Inventory_Item newitem = new mdl_Inventory_Item();
			newitem.amount = minus;
			newitem.id = ammoId;
			newitem.location = charId + ",inventory";
			invetar.Add(newitem);
		}//End
		
		/// <summary>
		/// A stack holding exactly minus is removed. Otherwise minus is subtracted. The immediate
		/// return keeps Remove from disturbing the enumerator. With no match, the list is left
		/// untouched.
		/// </summary>
		public static void RemoveFromInventar(int ammoId, int charId, int minus, List<mdl_Inventory_Item> itemsList){
			var invetar = itemsList;
			
			foreach(mdl_Inventory_Item item in invetar){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "inventory" && charId == int.Parse(itemloc[0]) && item.id == ammoId){
					if(item.amount == minus){
						invetar.Remove(item);
						return;
					}
					item.amount -= minus;
					return;
				}
			}
			
		}
		
		
		#endregion
		#region CharLife
		
		/// <summary>
		/// Обновляем живучесть перса
		/// </summary>
		/// <param name="chrId">Chr identifier.</param>
		/// <param name="life">Life.</param>
		public static void CharLifeUpdate(int chrId,int life ){
			// chrId is a position in the characters collection. Listeners get a null sender and
			// must reread the data.
			Debug.Log(chrId);
			_PlayerData.characters[chrId].curentLife = life;
			if(CharLifeUpdateEvent != null)
				CharLifeUpdateEvent(null,null);
		}
		#endregion
		#region swithItem_v2
		/// <summary>
		/// Like RemoveFromInventar, but the owner field is ignored and charId is never read. The
		/// first "inventory" stack with that id is hit, whoever owns it.
		/// </summary>
		public static void RemoveFromDrop(int ammoId, int charId, int minus, List<mdl_Inventory_Item> itemsList){
			var invetar = itemsList;
			
			foreach(mdl_Inventory_Item item in invetar){
				string[] itemloc = item.location.Split( new char[]{','});
				if(itemloc[1] == "inventory" && item.id == ammoId){
					if(item.amount == minus){
						invetar.Remove(item);
						return;
					}
					item.amount -= minus;
					return;
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Новый класс - ставим новый класс и списываем деньги за него
		/// </summary>
		/// <param name="charId">Char identifier.</param>
		/// <param name="char_class">Char class | server model</param>
		/// <param name="gold">Gold.</param>
		public static void NewCharClass(int charId, int char_class, int gold){
			// Class codes 1 to 7 each set one class flag to 2. Any other code changes only the
			// gold.
			if(char_class == 1){
				_PlayerData.characters[charId].ch_w_skils.class_hand = 2;
			}else if(char_class == 2){
				_PlayerData.characters[charId].ch_w_skils.class_light = 2;
			}else if(char_class == 3){
				_PlayerData.characters[charId].ch_w_skils.class_automatic = 2;
			}else if(char_class == 4){
				_PlayerData.characters[charId].ch_w_skils.class_sniper = 2;
			}else if(char_class == 5){
				_PlayerData.characters[charId].ch_w_skils.class_throwing = 2;
			}else if(char_class == 6){
				_PlayerData.characters[charId].ch_w_skils.class_heavy = 2;
			}else if(char_class == 7){
				_PlayerData.characters[charId].ch_w_skils.class_shotgun = 2;
			}
			
			// Unlike NewCharName, the money goes into gold here.
			_PlayerData.gold = gold;
			if(PlayerDataLoad != null)
				PlayerDataLoad(_PlayerData,null);
		}//End
		
		#region Ранги
		/// <summary>
		/// Выяснаем Уровень перса по его ранку
		/// </summary>
		/// <param name="rankPoint">Rank point.</param>
		public static int GetRankLvl(int rankPoint){
			// Returns the first index whose threshold is not below the points, so values between
			// thresholds round up. For example, 0 gives 0, 100 gives 1, 150 gives 2, and 100001
			// gives 15. The i - 1 < 0 branch applies only at index 0, so negative points also give
			// 0.
			for(int i = 0; i < rankXpList.Length; i++){
				if(rankPoint <= rankXpList[i]){
					return (i - 1 < 0) ? 0 : i;
				}
			}
			
			return (rankXpList.Length)-1;
		}//End GetRankLvl
		
		/// <summary>
		/// Выяснаем Уровень перса по его ранку
		/// </summary>
		/// <param name="rankPoint">Rank point.</param>
		public static int GetRankLvlIco(int rankPoint){
			// Uses a strict comparison, so 0 gives 1, 100 gives 2, and 150 gives 2. Points of
			// 100000 or more fall through to 16.
			if(rankPoint < 0) return 1;
			
			for(int i = 0; i < rankXpList.Length; i++){
				if(rankPoint < rankXpList[i]){
					return (i < 0) ? 1 : i;
				}
			}
			return rankXpList.Length;
		}
		
		/// <summary>
		/// Отдаем имя ранга
		/// </summary>
		/// <returns>The rank name.</returns>
		/// <param name="rankLvl">Rank lvl.</param>
		public static string GetRankName(int rankLvl){
			// Indexes past the end map to the last name, which covers the 16 that GetRankLvlIco
			// can return. A negative index throws IndexOutOfRangeException.
			if(rankLvl < rankNameList.Length) return rankNameList[rankLvl];
			return rankNameList[rankNameList.Length-1];
		}//End GetRankName
		#endregion
		
		
		#region Ферма
		/// <summary>
		/// Покупаем ферму
		/// </summary>
		/// <param name="gold">Gold.</param>
		public static void BuyFarm(int gold){
			// The flag is set before the farm data request, matching the check in
			// ParseOnePlayerData and FarmTimeUpdate.
			_PlayerData.isFarmBuy = 1;
			_PlayerData.gold = gold;
			
			if(PlayerDataLoad != null)
				PlayerDataLoad(_PlayerData,null);
			ServerInit.photonServer.GetFarmData();
		}//End BuyFarm
		
		/// <summary>
		/// Если при входе фермедата уже есть заново перегружаем её
		/// </summary>
		public static void UpdateFarmData(){
			if(FarmDataLoadEvent != null)
				FarmDataLoadEvent(null,null);
		}
		
		/// <summary>
		/// Покупка постройки
		/// </summary>
		/// <param name="credit">Credit.</param>
		/// <param name="bbt">Bbt.</param>
		/// <param name="gold">Gold.</param>
		public static void BuyFarmBuild(int credit,int bbt,int gold){
			_PlayerData.credits = credit;
			_PlayerData.gold = gold;
			// Resolves to the private single-argument overload, which raises the building level
			// before the event fires.
			BuyFarmBuild(bbt);
			
			
			if(FarmDataLoadEvent != null)
				FarmDataLoadEvent(null,null);
		}//End BuyFarmBuild
		
		/// <summary>
		/// Отдаем самый высокий лвл чара
		/// </summary>
		/// <returns>The max char lvl.</returns>
		public static int GetMaxCharLvl(){
			// Returns 0 when there are no characters. GetMaxAddChar depends on this result.
			int mx = 0;
			foreach(mdl_Character chr in _PlayerData.characters)
				if(mx < chr.ch_level) mx = chr.ch_level;
			
			return mx;
		}//End GetMaxCharLvl
		
		/// <summary>
		/// Повышаем уровень постройки фермы по её типу
		/// </summary>
		/// <param name="bbt">Bbt.</param>
		private static void BuyFarmBuild(int bbt){
			// Each building code raises one counter by one level. An unknown code changes nothing,
			// yet the public overload still raises FarmDataLoadEvent.
			if(bbt == 2){
				_PlayerFarm.farm_b_Out_Gate_1++;
			}else if(bbt == 22){
				_PlayerFarm.farm_b_Out_Gate_2++;
			}else if(bbt == 1){
				_PlayerFarm.farm_b_Out_1++;
			}else if(bbt == 11){
				_PlayerFarm.farm_b_Out_2++;
			}else if(bbt == 3){
				_PlayerFarm.farm_b_Angar++;
			}else if(bbt == 6){
				_PlayerFarm.farm_b_Gate++;
			}else if(bbt == 4){
				_PlayerFarm.farm_b_Tower++;
			}else if(bbt == 5){
				_PlayerFarm.farm_b_Wall++;
			}
		}//End
		
		/// <summary>
		/// Level up farm
		/// </summary>
		/// <param name="credit">Credit.</param>
		/// <param name="lvl">Lvl.</param>
		/// <param name="gold">Gold.</param>
		public static void FarmLvlUp(int credit,int lvl,int gold){
			_PlayerData.credits = credit;
			_PlayerData.gold = gold;
			// Money and farm level are written before listeners are told.
			_PlayerFarm.farm_lvl = lvl;
			
			
			if(FarmDataLoadEvent != null)
				FarmDataLoadEvent(null,null);
		}
		
		/// <summary>
		/// Farms the award update.
		/// </summary>
		/// <param name="aw_g">Aw g.</param>
		/// <param name="aw_r">Aw r.</param>
		public static void FarmAwardUpdate(int aw_g, int aw_r){
			// The values are stored whenever a farm exists. The event fires only while the
			// "FarmMap" scene is loaded.
			if(_PlayerData.isFarmBuy == 1 && _PlayerFarm != null){
				_PlayerFarm.farm_produce_g = aw_g;
				_PlayerFarm.farm_produce_r = aw_r;
				
				if(Application.loadedLevelName == "FarmMap" && FarmDataLoadEvent != null)
					FarmDataLoadEvent(null,null);
			}
		}
		#endregion
		
		/// <summary>
		/// Забираем відсоток w_skils 
		/// </summary>
		/// <returns>The skill cof buy weapon name.</returns>
		/// <param name="w_name">W name.</param>
		public static float GetSkillCofBuyWeaponName(string w_name,int chr_id){
			// Matches exact, case-sensitive weapon names to a class skill value. Any other name
			// returns 0, so it gets no class bonus in GetCurentWeaponDmg.
			if(w_name == "Shield" || w_name == "hend" || w_name == "Hammer" || w_name == "Crossbow" || w_name == "Macheto"){
				return _PlayerData.characters[chr_id].ch_w_skils.w_hand;
				
			}else if(w_name == "Pistol" || w_name == "Revolver" || w_name == "DesertEgle"){
				return _PlayerData.characters[chr_id].ch_w_skils.w_light;
				
			}else if(w_name == "AKM" || w_name == "UZI" || w_name == "P90" || w_name == "M16" 
										 || w_name == "hkmp5" || w_name == "Scar"){
				return _PlayerData.characters[chr_id].ch_w_skils.w_automatic;
				
			}else if(w_name == "M249" || w_name == "Machinegun" || w_name == "MGNew"){
				return _PlayerData.characters[chr_id].ch_w_skils.w_heavy;
				
			}else if(w_name == "M24" || w_name == "Sniper Rifle" || w_name == "SRNew"){
				return _PlayerData.characters[chr_id].ch_w_skils.w_sniper;
				
			}else if(w_name == "RPG" || w_name == "Grenade" || w_name == "F1" || w_name == "MLR" || w_name == "M79"){
				return _PlayerData.characters[chr_id].ch_w_skils.w_throwing;
				
			}else if(w_name == "Shoot Gun" || w_name == "Shoot Gun2" || w_name == "SnipShot"){
				return _PlayerData.characters[chr_id].ch_w_skils.w_shotgun;
			}
			
			return 0f;
		}//End GetSkillCofBuyWeaponName
		
		/// <summary>
		/// Получаем ранг знак юнита
		/// </summary>
		/// <returns>The rank zna.</returns>
		public static int GerRankRaiting(){
			// Sum of all character ranks divided by 15, rounded up. For example, a sum of 31 gives
			// 3. No characters gives 0.
			int dr = 0;
			foreach(mdl_Character chr in _PlayerData.characters){
				dr += chr.ch_rank;
			}
			return (int)System.Math.Ceiling((float)dr / 15f);
		}//End GerRankRaiting
		
		/// <summary>
		/// Читаем конфиг ранков и выдаем нужный + цвет
		/// </summary>
		/// <returns>The team rank data.</returns>
		/// <param name="rankPoint">Rank point.</param>
		public static int GetTeamRankLvl(int rankPoint){
			// Points divided by 250, rounded up, then clamped to 0–152. For example, 600 gives 3
			// and 100000 gives 152.
			int lvlIco = (int)System.Math.Ceiling((float)rankPoint / 250f);
			if(lvlIco < 0) lvlIco = 0;
			if(lvlIco > 152) lvlIco = 152; // 38*4
			
			return lvlIco;
		}
		
		public static void ReUpdatePremium(int par1, string par2, int par3, string par4, int par5, string par6){
			// Three premium kinds, each stored as an index into the premium list plus a time
			// string.
			_PlayerData.curent_basic = par1;
			_PlayerData.curent_basic_time = par2;
			
			_PlayerData.curent_up = par3;
			_PlayerData.curent_up_time = par4;
			
			_PlayerData.curent_master = par5;
			_PlayerData.curent_master_time = par6;
			
			if(PlayerDataLoad != null)
				PlayerDataLoad(_PlayerData,null);
		}
		
		public static string[] GetUpPlusTxt1(){
			float dr = 0;
			float b_health = 0;
			float defence = 0;
			float b_bonus = 0;
			float up_bonus = 0;
			float repair = 0;
			
			foreach(mdl_Character chr in _PlayerData.characters){
				dr += chr.ch_rank;
			}
			
			// Unlike GerRankRaiting, the rank average here is rounded to the nearest value, not
			// up. For example, a rank sum of 3000 gives 200, then Ceiling(200 / 250) = 1, so the
			// bonuses become health 0.5, defence 1, bonus 0.5 and repair 1.
			dr = (int)System.Math.Round((dr / 15f));
			int lvlIco = (int)System.Math.Ceiling((dr / 250f));
			if(lvlIco > 0){
				b_health += (0.5f * lvlIco);
				defence += (1.0f * lvlIco);
				b_bonus += (0.5f * lvlIco);
				repair += (1.0f * lvlIco);
			}
			
			//Verify Basic
			if(_PlayerData.curent_basic > -1){
				mdl_Premium _premi = Parsers.BankParser.premium_list[_PlayerData.curent_basic];
				b_health += _premi.effect[0];
				defence += _premi.effect[1];
				b_bonus += _premi.effect[2];
				repair += _premi.effect[4];
			}
			
			if(_PlayerData.curent_master > -1){
				mdl_Premium _premi = Parsers.BankParser.premium_list[_PlayerData.curent_master];
				b_bonus += _premi.effect[2];
				repair += _premi.effect[4];
			}
			
			if(_PlayerData.curent_up > -1){
				mdl_Premium _premi = Parsers.BankParser.premium_list[_PlayerData.curent_up];
				up_bonus += _premi.effect[3];
			}
			
			// Shows health, repair and bonus in the first string, and defence and up bonus in the
			// second. GetZnack adds a "+" before positive values.
			string s1 = Localizer.GetText("global.add_plus_1") + " " + GetZnack(b_health) + b_health + "%\n" +
						Localizer.GetText("global.add_plus_2") + " " + GetZnack(repair) + repair + "%\n" +
						Localizer.GetText("global.add_plus_3") + " " + GetZnack(b_bonus) + b_bonus + "%";
			
			string s2 = Localizer.GetText("global.add_plus_4") + " " + GetZnack(defence) + defence + "%\n" + 
						Localizer.GetText("global.add_plus_5") + " " + GetZnack(up_bonus) + up_bonus + "%";
			return new string[]{s1,s2};
		}//End GetUpPlusTxt1
		
		/// <summary>
		/// Checking if char on diapazon or not
		/// </summary>
		/// <returns><c>true</c>, if on diapazon was charred, <c>false</c> otherwise.</returns>
		/// <param name="min">Minimum.</param>
		/// <param name="max">Max.</param>
		public static bool IsCharOnDiapazon(int min, int max){
			// Both bounds are inclusive. There is no match when the list is empty.
			foreach(mdl_Character chr in _PlayerData.characters){
				if(chr.ch_level >= min && chr.ch_level <= max) return true;
			}
			
			return false;
		}//END IsCharOnDiapazon
		
		private static string GetZnack(float c){
			// Only positive values get a "+". Negative floats already print their own minus sign,
			// and zero gets no sign.
			if(c > 0) return "+";
			return string.Empty;
		}//End GetZnack
		
		/// <summary>
		/// Доступные чары для спец миссии
		/// </summary>
		/// <returns>The special diapazone char.</returns>
		public static List<mdl_Character> GetSpecialDiapazoneChar(int dp){
			// Keeps the characters whose FarmManager.GetChrDiapazon value equals dp. The result is
			// an empty list when none match.
			List<mdl_Character> list = new List<mdl_Character>();
			foreach(mdl_Character chr in _PlayerData.characters){
				if(dp == FarmManager.GetChrDiapazon(chr.ch_level)) list.Add(chr);
			}
			return list;
		}
		
		/// <summary>
		/// Получаем сколько чаров можно еще добавить
		/// </summary>
		public static int GetMaxAddChar(){
			// Starts at 4, adds 5 at level 6, then 1 each at levels 7, 8, 9, 10, 12 and 15. For
			// example, max level 9 gives 12, level 11 gives 13, and level 15 or higher gives 15.
			int chrCount = 4;
			int maxLvl = GetMaxCharLvl();
			if(maxLvl >= 6){
				chrCount += 5;
			}
			
			if(maxLvl >= 7){
				chrCount++;
			}
			
			if(maxLvl >= 8){
				chrCount++;
			}
			
			if(maxLvl >= 9){
				chrCount++;
			}
			
			if(maxLvl >= 10){
				chrCount++;
			}
			
			if(maxLvl >= 12){
				chrCount++;
			}
			
			if(maxLvl >= 15){
				chrCount++;
			}
			
			return chrCount;
			
		}//End GetMaxAddChar
		/// <summary>
		/// Дастаем время до обновления побед на ферме
		/// </summary>
		public static string GenNextInsideTime(){
			// Formats as minutes:seconds with seconds zero-padded. For example, 65 gives "1:05".
			// TimeSpan.Minutes is only the 0–59 part, so 3725 seconds shows as "2:05" and the hour
			// is dropped.
			TimeSpan ts = TimeSpan.FromSeconds(_PlayerFarm.nextInsideTime);
			
			return (ts.Seconds < 10) ? ts.Minutes + ":0" + ts.Seconds : ts.Minutes + ":" + ts.Seconds;
		}
		
		/// <summary>
		/// Farm levels 1 to 6 set inclusive character-level ranges. Any other value leaves
		/// InterfaseManager.diapazon unchanged.
		/// </summary>
		public static void SedDiapazonFromFarmLvl(int f_lvl){
			if(f_lvl == 1){
				InterfaseManager.diapazon = new int[]{1,5};
			}else if(f_lvl == 2){
				InterfaseManager.diapazon = new int[]{6,10};
			}else if(f_lvl == 3){
				InterfaseManager.diapazon = new int[]{11,15};
			}else if(f_lvl == 4){
				InterfaseManager.diapazon = new int[]{16,25};
			}else if(f_lvl == 5){
				InterfaseManager.diapazon = new int[]{26,40};
			}else if(f_lvl == 6){
				InterfaseManager.diapazon = new int[]{41,50};
			}
		}
	}
}

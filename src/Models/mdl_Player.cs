using System;
using System.Collections.Generic;
using DRADELOR.JSON;

namespace Models {
	/// <summary>
	/// The logged-in player's profile (the "PlayerStat" object). characters is kept in ch_ID
	/// order, so characters[id] is the character with ch_ID id. curent_basic/up/master are the
	/// active premium entries (indices into BankParser.premium_list, -1 when none) and
	/// curent_*_time their end times as "dd.MM.yyyy HH:mm:ss".
	/// </summary>
	public class mdl_Player {
		public string name = string.Empty;
		public int gold;
		public int credits;
		public int level = 1;
		public int player_lvl_room = 1;
		public int isFarmBuy;
		
		public List<mdl_Character> characters;
		public List<mdl_Inventory_Item> allPlayerItems;
		public List<string> friendsList;
		public List<string> ignorList;
		public List<string> notConfirmedFriendsList;
		public List<int> selectedChars;
		
		public int curent_basic = -1;
		public string curent_basic_time = string.Empty;
		public int curent_up = -1;
		public string curent_up_time = string.Empty;
		public int curent_master = -1;
		public string curent_master_time = string.Empty;
		
		public mdl_Player(){
			characters = new List<mdl_Character>();
			allPlayerItems = new List<mdl_Inventory_Item>();
			friendsList = new List<string>();
			ignorList = new List<string>();
			notConfirmedFriendsList = new List<string>();
			selectedChars = new List<int>();
		}
		
		public mdl_Player(JSONObject data) : this(){
			fromJSON(data);
		}
		
		/// <summary>
		/// name, gold and credits must be present. Missing lists stay empty, a missing premium
		/// stays -1 with an empty time, level and player_lvl_room read 1 and isFarmBuy 0. The
		/// lists use the server's keys: "characters", "allPlayerItems", "friendsList",
		/// "ignoreList", "notConfirmedList", "selectedChars".
		/// </summary>
		public void fromJSON(JSONObject data){
			name = data.getString("name");
			gold = data.getInt("gold");
			credits = data.getInt("credits");
			level = GetInt(data, "level", 1);
			player_lvl_room = GetInt(data, "player_lvl_room", 1);
			isFarmBuy = GetInt(data, "isFarmBuy", 0);
			
			JSONArray arr = data.getArray("characters");
			for(int i = 0; arr != null && i < arr.getLength(); i++){
				characters.Add(new mdl_Character(arr.getObject(i)));
			}
			// Sorted by ch_ID, so the list index is the character id when the ids run 0, 1, 2...
			characters.Sort((a, b) => a.ch_ID.CompareTo(b.ch_ID));
			
			arr = data.getArray("allPlayerItems");
			for(int i = 0; arr != null && i < arr.getLength(); i++){
				allPlayerItems.Add(new mdl_Inventory_Item(arr.getObject(i)));
			}
			ReadStrings(data.getArray("friendsList"), friendsList);
			ReadStrings(data.getArray("ignoreList"), ignorList);
			ReadStrings(data.getArray("notConfirmedList"), notConfirmedFriendsList);
			arr = data.getArray("selectedChars");
			for(int i = 0; arr != null && i < arr.getLength(); i++){
				selectedChars.Add(arr.getInt(i));
			}
			
			curent_basic = GetInt(data, "curent_basic", -1);
			curent_basic_time = GetString(data, "curent_basic_time");
			curent_up = GetInt(data, "curent_up", -1);
			curent_up_time = GetString(data, "curent_up_time");
			curent_master = GetInt(data, "curent_master", -1);
			curent_master_time = GetString(data, "curent_master_time");
		}
		
		internal static void ReadStrings(JSONArray arr, List<string> list){
			for(int i = 0; arr != null && i < arr.getLength(); i++){
				list.Add(arr.getString(i));
			}
		}
		
		internal static int GetInt(JSONObject data, string key, int def){
			try{
				return data.getInt(key);
			}catch(NullReferenceException){
				return def;
			}
		}
		
		private static string GetString(JSONObject data, string key){
			try{
				return data.getString(key);
			}catch(NullReferenceException){
				return string.Empty;
			}
		}
	}
}

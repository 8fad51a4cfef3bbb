using System;
using System.Collections.Generic;
using DRADELOR.JSON;

namespace Models {
	/// <summary>
	/// What the lobby shows of another player: level, status, lists, the five ratings, the number
	/// of characters and their summed battle record. time_in_game is in seconds.
	/// </summary>
	public class mdl_Player_On_server {
		public string name = string.Empty;
		public int level;
		public int player_status;
		public List<string> friendsList;
		public List<string> ignorList;
		
		public int rating_all;
		public int rating_battle;
		public int rating_rank;
		public int rating_farm;
		public int farm_rating_plus;
		public int charCount;
		
		public int game;
		public int win;
		public int lose;
		public int kill;
		public int death;
		public int set_dmg;
		public int get_dmg;
		public int time_in_game;
		
		public mdl_Player_On_server(){
			friendsList = new List<string>();
			ignorList = new List<string>();
		}
		
		/// <summary>
		/// An online player as the server sends it. Only name must be present; every other key
		/// reads 0 or an empty list when missing.
		/// </summary>
		public mdl_Player_On_server(JSONObject data) : this(){
			name = data.getString("name");
			level = GetInt(data, "level");
			player_status = GetInt(data, "player_status");
			ReadStrings(data.getArray("friendsList"), friendsList);
			ReadStrings(data.getArray("ignoreList"), ignorList);
			rating_all = GetInt(data, "rating_all");
			rating_battle = GetInt(data, "rating_battle");
			rating_rank = GetInt(data, "rating_rank");
			rating_farm = GetInt(data, "rating_farm");
			farm_rating_plus = GetInt(data, "farm_rating_plus");
			charCount = GetInt(data, "charCount");
			game = GetInt(data, "game");
			win = GetInt(data, "win");
			lose = GetInt(data, "lose");
			kill = GetInt(data, "kill");
			death = GetInt(data, "death");
			set_dmg = GetInt(data, "set_dmg");
			get_dmg = GetInt(data, "get_dmg");
			time_in_game = GetInt(data, "time_in_game");
		}
		
		/// <summary>
		/// An offline player from the database: the profile plus the Raiting row's columns alls,
		/// best, team, rank and farm. The battle record is the sum over the characters, and the
		/// status is 0.
		/// </summary>
		public mdl_Player_On_server(mdl_Player p, int all, int best, int team, int rank, int farm){
			name = p.name;
			level = p.level;
			friendsList = new List<string>(p.friendsList);
			ignorList = new List<string>(p.ignorList);
			rating_all = all;
			rating_battle = best;
			rating_rank = team;
			farm_rating_plus = rank;
			rating_farm = farm;
			charCount = p.characters.Count;
			foreach(mdl_Character chr in p.characters){
				game += chr.ch_statistic.game;
				win += chr.ch_statistic.win;
				lose += chr.ch_statistic.lose;
				kill += chr.ch_statistic.kill;
				death += chr.ch_statistic.death;
				set_dmg += chr.ch_statistic.set_dmg;
				get_dmg += chr.ch_statistic.get_dmg;
			}
		}
		
		private static void ReadStrings(JSONArray arr, List<string> list){
			for(int i = 0; arr != null && i < arr.getLength(); i++){
				list.Add(arr.getString(i));
			}
		}
		
		private static int GetInt(JSONObject data, string key){
			try{
				return data.getInt(key);
			}catch(NullReferenceException){
				return 0;
			}
		}
	}
}

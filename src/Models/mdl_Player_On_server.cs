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
			level = mdl_Player.GetInt(data, "level", 0);
			player_status = mdl_Player.GetInt(data, "player_status", 0);
			mdl_Player.ReadStrings(data.getArray("friendsList"), friendsList);
			mdl_Player.ReadStrings(data.getArray("ignoreList"), ignorList);
			rating_all = mdl_Player.GetInt(data, "rating_all", 0);
			rating_battle = mdl_Player.GetInt(data, "rating_battle", 0);
			rating_rank = mdl_Player.GetInt(data, "rating_rank", 0);
			rating_farm = mdl_Player.GetInt(data, "rating_farm", 0);
			farm_rating_plus = mdl_Player.GetInt(data, "farm_rating_plus", 0);
			charCount = mdl_Player.GetInt(data, "charCount", 0);
			game = mdl_Player.GetInt(data, "game", 0);
			win = mdl_Player.GetInt(data, "win", 0);
			lose = mdl_Player.GetInt(data, "lose", 0);
			kill = mdl_Player.GetInt(data, "kill", 0);
			death = mdl_Player.GetInt(data, "death", 0);
			set_dmg = mdl_Player.GetInt(data, "set_dmg", 0);
			get_dmg = mdl_Player.GetInt(data, "get_dmg", 0);
			time_in_game = mdl_Player.GetInt(data, "time_in_game", 0);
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
	}
}

using System;
using DRADELOR.JSON;
using Manager;

namespace Models {
	/// <summary>
	/// One fighter: base skills (ch_sk_*), bought skill levels, weapon skills and battle record.
	/// _PlayerName, playerTeam and cell_position place it in a battle room; cell_position is -1
	/// while it has no map cell.
	/// </summary>
	public class mdl_Character {
		public int ch_ID;
		public string ch_name;
		public int ch_level;
		public int ch_exp;
		public int ch_rank;
		public int curentLife;
		
		public int ch_sk_life;
		public int ch_sk_defense;
		public int ch_sk_moves;
		public int ch_sk_visibility;
		public int ch_sk_medication;
		public int ch_sk_capacity;
		public int ch_sk_available_point;
		
		public int isExpStop;
		
		public string _PlayerName = string.Empty;
		public int playerTeam;
		public int cell_position = -1;
		
		public mdl_Char_Weapon_Skils ch_w_skils;
		public mdl_Char_Statistic ch_statistic;
		public mdl_Skill_Buy ch_skill_buy;
		
		public mdl_Character(JSONObject data){
			fromJSON(data);
		}
		
		/// <summary>
		/// Identity, life and base skills must be present. The other keys may be absent: numbers
		/// then read 0 (cell_position -1), the name of the owner empty, and the three nested
		/// objects take their defaults.
		/// </summary>
		public void fromJSON(JSONObject data){
			ch_ID = data.getInt("ch_ID");
			ch_name = data.getString("ch_name");
			ch_level = data.getInt("ch_level");
			ch_exp = data.getInt("ch_exp");
			curentLife = data.getInt("curentLife");
			ch_sk_life = data.getInt("ch_sk_life");
			ch_sk_defense = data.getInt("ch_sk_defense");
			ch_sk_moves = data.getInt("ch_sk_moves");
			ch_sk_visibility = data.getInt("ch_sk_visibility");
			ch_sk_medication = data.getInt("ch_sk_medication");
			ch_sk_capacity = data.getInt("ch_sk_capacity");
			
			ch_rank = mdl_Player.GetInt(data, "ch_rank", 0);
			ch_sk_available_point = mdl_Player.GetInt(data, "ch_sk_available_point", 0);
			isExpStop = mdl_Player.GetInt(data, "isExpStop", 0);
			playerTeam = mdl_Player.GetInt(data, "playerTeam", 0);
			cell_position = mdl_Player.GetInt(data, "cell_position", -1);
			try{
				_PlayerName = data.getString("_PlayerName");
			}catch(NullReferenceException){
				_PlayerName = string.Empty;
			}
			
			JSONObject obj = data.getObject("ch_w_skils");
			ch_w_skils = (obj != null) ? new mdl_Char_Weapon_Skils(obj) : new mdl_Char_Weapon_Skils();
			obj = data.getObject("ch_statistic");
			ch_statistic = (obj != null) ? new mdl_Char_Statistic(obj) : new mdl_Char_Statistic();
			obj = data.getObject("ch_skill_buy");
			ch_skill_buy = (obj != null) ? new mdl_Skill_Buy(obj) : new mdl_Skill_Buy();
		}
		
		public JSONObject toJSON(){
			JSONObject result = new JSONObject();
			result.addValue("ch_ID", new JSONValue(ch_ID));
			result.addValue("ch_name", new JSONValue(ch_name));
			result.addValue("ch_level", new JSONValue(ch_level));
			result.addValue("ch_exp", new JSONValue(ch_exp));
			result.addValue("curentLife", new JSONValue(curentLife));
			result.addValue("ch_sk_life", new JSONValue(ch_sk_life));
			result.addValue("ch_sk_defense", new JSONValue(ch_sk_defense));
			result.addValue("ch_sk_moves", new JSONValue(ch_sk_moves));
			result.addValue("ch_sk_visibility", new JSONValue(ch_sk_visibility));
			result.addValue("ch_sk_medication", new JSONValue(ch_sk_medication));
			result.addValue("ch_sk_capacity", new JSONValue(ch_sk_capacity));
			result.addValue("ch_rank", new JSONValue(ch_rank));
			result.addValue("ch_sk_available_point", new JSONValue(ch_sk_available_point));
			result.addValue("isExpStop", new JSONValue(isExpStop));
			result.addValue("playerTeam", new JSONValue(playerTeam));
			result.addValue("cell_position", new JSONValue(cell_position));
			result.addValue("_PlayerName", new JSONValue(_PlayerName));
			result.addObject("ch_w_skils", ch_w_skils.toJSON());
			result.addObject("ch_statistic", ch_statistic.toJSON());
			result.addObject("ch_skill_buy", ch_skill_buy.toJSON());
			return result;
		}
		
		/// <summary>
		/// Armour worn by this character among the player's items, as
		/// "head,body,foot,headMark,bodyMark,footMark": the armour model of each part
		/// (ItemManager.ArmorToInt of the item name, 0 when the slot is empty) and then the item's
		/// up_type. Example: only itm_a_h2 with up_type 3 on the head gives "2,0,0,3,0,0".
		/// </summary>
		public string GetCurentArmorName(){
			int[] arm = new int[6];
			foreach(mdl_Inventory_Item item in PlayerManager._PlayerData.allPlayerItems){
				string[] itemloc = item.location.Split(new char[]{','});
				if(itemloc.Length < 2 || itemloc[0] != ch_ID.ToString()) continue;
				int part = Array.IndexOf(new string[]{"head", "body", "legs"}, itemloc[1]);
				if(part < 0) continue;
				mdl_Item itm = ItemManager.GetItem(item.id);
				arm[part] = ItemManager.ArmorToInt(itm.name);
				arm[part + 3] = itm.up_type;
			}
			return string.Join(",", arm);
		}
	}
}

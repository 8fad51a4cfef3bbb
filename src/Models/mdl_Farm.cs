/*
 * Holds a farm's level, production values, gate settings, building counts and door state, and
 * converts them to and from a JSONObject. GetFarmAttack and GetFarmDeff derive totals from this
 * object's counts and from entries in the shared FarmParserManager.farm_build_list. That table
 * must hold entries for the keys they use before either is called. Both constructors create
 * farm_build, which fromJSON and toJSON never touch.
 */
using System;
using System.Collections.Generic;
using DRADELOR.JSON;
using Manager;

namespace Models {
	public class mdl_Farm {
		public int farm_lvl = 1;
		public int farm_produce_g = 0;
		public int farm_produce_r = 0;
		public int farm_gate_type = 0;
		public int farm_gate_action = 0;
		
		public int farm_b_main = 1;
		public int farm_b_Out_1 = 0;
		public int farm_b_Out_2 = 0;
		public int farm_b_Out_Gate_1 = 0;
		public int farm_b_Out_Gate_2 = 0;
		public int farm_b_Angar = 0;
		public int farm_b_Gate = 0;
		public int farm_b_Tower = 0;
		public int farm_b_Wall = 0;
		
		public List<int> farm_build;
		
		public int isDoorOpen = 0;
		public int nextInsideTime = 0;
		
		/// <summary>
		/// A new farm starts at level 1 with farm_b_main at 1 and every other count at 0.
		/// </summary>
		public mdl_Farm(){
			farm_lvl = 1;
			farm_b_main = 1;
			farm_build = new List<int>();
		}
		
		public mdl_Farm(JSONObject data){
			farm_build = new List<int>();
			fromJSON(data);
		}
		
		/// <summary>
		/// Only isDoorOpen and nextInsideTime fall back to 0. A failing read of any earlier key
		/// stops fromJSON and leaves the later fields unchanged.
		/// </summary>
		public void fromJSON(JSONObject data){
			farm_lvl = data.getInt("farm_lvl");
			farm_gate_type = data.getInt("farm_gate_type");
			farm_gate_action = data.getInt("farm_gate_action");
			farm_produce_g = data.getInt("farm_produce_g");
			farm_produce_r = data.getInt("farm_produce_r");
			farm_b_main = data.getInt("farm_b_main");
			farm_b_Out_1 = data.getInt("farm_b_Out_1");
			farm_b_Out_2 = data.getInt("farm_b_Out_2");
			farm_b_Out_Gate_1 = data.getInt("farm_b_Out_Gate_1");
			farm_b_Out_Gate_2 = data.getInt("farm_b_Out_Gate_2");
			farm_b_Angar = data.getInt("farm_b_Angar");
			farm_b_Gate = data.getInt("farm_b_Gate"); 
			farm_b_Tower = data.getInt("farm_b_Tower");
			farm_b_Wall = data.getInt("farm_b_Wall");
			
			try{
				isDoorOpen = data.getInt("isDoorOpen");
			}catch(NullReferenceException){
				isDoorOpen = 0;
			}
			
			try{
				nextInsideTime = data.getInt("nextInsideTime");
			}catch(NullReferenceException){
				nextInsideTime = 0;
			}
		}
		
		public JSONObject toJSON(){
			JSONObject result = new JSONObject();
			result.addValue("farm_lvl", new JSONValue(farm_lvl));
			result.addValue("farm_gate_type", new JSONValue(farm_gate_type));
			result.addValue("farm_gate_action", new JSONValue(farm_gate_action));
			result.addValue("farm_produce_g", new JSONValue(farm_produce_g));
			result.addValue("farm_produce_r", new JSONValue(farm_produce_r));
			
			result.addValue("farm_b_main", new JSONValue(farm_b_main));
			result.addValue("farm_b_Out_1", new JSONValue(farm_b_Out_1));
			result.addValue("farm_b_Out_2", new JSONValue(farm_b_Out_2));
			result.addValue("farm_b_Out_Gate_1", new JSONValue(farm_b_Out_Gate_1));
			result.addValue("farm_b_Out_Gate_2", new JSONValue(farm_b_Out_Gate_2));
			result.addValue("farm_b_Angar", new JSONValue(farm_b_Angar));
			
			result.addValue("farm_b_Gate", new JSONValue(farm_b_Gate));
			result.addValue("farm_b_Tower", new JSONValue(farm_b_Tower));
			result.addValue("farm_b_Wall", new JSONValue(farm_b_Wall));
			result.addValue("isDoorOpen", new JSONValue(isDoorOpen));
			result.addValue("nextInsideTime", new JSONValue(nextInsideTime));
			return result;
		}
		
		/// <summary>
		/// Adds the attack of each present structure to a base of 50, counting towers once per
		/// tower, then multiplies by farm_lvl. For example, take farm_lvl 2, farm_b_Out_1 set and
		/// three towers. If entry 1 has attack 10 and entry 4 has attack 5, the result is (50 + 10
		/// + 15) * 2 = 150.
		/// </summary>
		public int GetFarmAttack(){
			int result = 50;
			if(farm_b_Out_1 > 0){result += FarmParserManager.farm_build_list[1].attack;}
			if(farm_b_Out_2 > 0){result += FarmParserManager.farm_build_list[11].attack;}
			if(farm_b_Out_Gate_1 > 0){result += FarmParserManager.farm_build_list[2].attack;}
			if(farm_b_Out_Gate_2 > 0){result += FarmParserManager.farm_build_list[22].attack;}
			if(farm_b_Tower > 0){result += FarmParserManager.farm_build_list[4].attack * farm_b_Tower;}
			return result*farm_lvl;
		}
		
		/// <summary>
		/// Each present structure adds its deff plus the level bonus farm_lvl - 1; towers and walls
		/// add it once per unit. Gate values 1 to 4 add a fixed amount, and other gate values add
		/// nothing. For example, farm_lvl 3 gives a bonus of 2, so the base is 22. Two walls with
		/// entry 5 deff 10 add 24, and gate 2 adds 104, for a total of 150.
		/// </summary>
		public int GetFarmDeff(){
			int result = 20+GetFarmLvlAddToDeff(farm_lvl);
			if(farm_b_Out_1 > 0){result += FarmParserManager.farm_build_list[1].deff+GetFarmLvlAddToDeff(farm_lvl);}
			if(farm_b_Out_2 > 0){result += FarmParserManager.farm_build_list[11].deff+GetFarmLvlAddToDeff(farm_lvl);}
			if(farm_b_Out_Gate_1 > 0){result += FarmParserManager.farm_build_list[2].deff+GetFarmLvlAddToDeff(farm_lvl);}
			if(farm_b_Out_Gate_2 > 0){result += FarmParserManager.farm_build_list[22].deff+GetFarmLvlAddToDeff(farm_lvl);}
			if(farm_b_Tower > 0){result += (FarmParserManager.farm_build_list[4].deff+GetFarmLvlAddToDeff(farm_lvl)) * farm_b_Tower;}
			if(farm_b_Wall > 0){result += (FarmParserManager.farm_build_list[5].deff+GetFarmLvlAddToDeff(farm_lvl)) * farm_b_Wall;}
			if(farm_b_Gate == 1){result += 50+GetFarmLvlAddToDeff(farm_lvl);}
			else if(farm_b_Gate == 2){result += 100+(GetFarmLvlAddToDeff(farm_lvl)*2);}
			else if(farm_b_Gate == 3){result += 125+(GetFarmLvlAddToDeff(farm_lvl)*2);}
			else if(farm_b_Gate == 4){result += 150+(GetFarmLvlAddToDeff(farm_lvl)*2);}
			return result;
		}
		
		/// <summary>
		/// Level 1 gives 0, so a level-1 farm gets no bonus anywhere in GetFarmDeff.
		/// </summary>
		private int GetFarmLvlAddToDeff(int fl){
			return fl-1;
		}
	}
}

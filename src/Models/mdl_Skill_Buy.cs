/*
 * Holds a character's nine bought skill levels and converts them to and from a JSONObject whose
 * keys are the field names. fromJSON reads each key through GetLvl, and toJSON writes every level
 * as a JSONValue.
 */
using System;
using DRADELOR.JSON;

namespace Models {
	/// <summary>
	/// Bought level of each character skill, an index into SkillsConfigParser._skillsList[skill];
	/// 0 is the level a new character starts with.
	/// </summary>
	public class mdl_Skill_Buy {
		public int skill_moves_lvl;
		public int skill_visibility_lvl;
		public int skill_life_lvl;
		public int skill_medication_lvl;
		public int skill_defense_lvl;
		public int skill_capacity_lvl;
		public int skill_fire_range_lvl;
		public int skill_increased_lvl;
		public int skill_accuracy_lvl;
		
		/// <summary>
		/// Leaves all nine levels at the default int value 0.
		/// </summary>
		public mdl_Skill_Buy(){}
		
		public mdl_Skill_Buy(JSONObject data){
			fromJSON(data);
		}
		
		/// <summary>
		/// A missing key reads as level 0.
		/// </summary>
		public void fromJSON(JSONObject data){
			skill_moves_lvl = GetLvl(data, "skill_moves_lvl");
			skill_visibility_lvl = GetLvl(data, "skill_visibility_lvl");
			skill_life_lvl = GetLvl(data, "skill_life_lvl");
			skill_medication_lvl = GetLvl(data, "skill_medication_lvl");
			skill_defense_lvl = GetLvl(data, "skill_defense_lvl");
			skill_capacity_lvl = GetLvl(data, "skill_capacity_lvl");
			skill_fire_range_lvl = GetLvl(data, "skill_fire_range_lvl");
			skill_increased_lvl = GetLvl(data, "skill_increased_lvl");
			skill_accuracy_lvl = GetLvl(data, "skill_accuracy_lvl");
		}
		
		/// <summary>
		/// Writes the same nine keys that fromJSON reads, so passing a toJSON result back to
		/// fromJSON restores the same levels.
		/// </summary>
		public JSONObject toJSON(){
			JSONObject result = new JSONObject();
			result.addValue("skill_moves_lvl", new JSONValue(skill_moves_lvl));
			result.addValue("skill_visibility_lvl", new JSONValue(skill_visibility_lvl));
			result.addValue("skill_life_lvl", new JSONValue(skill_life_lvl));
			result.addValue("skill_medication_lvl", new JSONValue(skill_medication_lvl));
			result.addValue("skill_defense_lvl", new JSONValue(skill_defense_lvl));
			result.addValue("skill_capacity_lvl", new JSONValue(skill_capacity_lvl));
			result.addValue("skill_fire_range_lvl", new JSONValue(skill_fire_range_lvl));
			result.addValue("skill_increased_lvl", new JSONValue(skill_increased_lvl));
			result.addValue("skill_accuracy_lvl", new JSONValue(skill_accuracy_lvl));
			return result;
		}
		
		/// <summary>
		/// Only NullReferenceException is caught, so any other exception from getInt reaches the
		/// caller of fromJSON. The fields assigned before it keep their new values, and the rest
		/// keep their old ones.
		/// </summary>
		private static int GetLvl(JSONObject data, string key){
			try{
				return data.getInt(key);
			}catch(NullReferenceException){
				return 0;
			}
		}
	}
}

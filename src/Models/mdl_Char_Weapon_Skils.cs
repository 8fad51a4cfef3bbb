/*
 * Holds seven float values and seven matching int class values, and converts all fourteen to and
 * from a JSONObject. The float fields start at 10.0. Only an instance built with the parameterless
 * constructor keeps those values, because fromJSON overwrites each one. The class fields start at
 * 0 and are set to 1 when their read throws NullReferenceException.
 */
using System;
using DRADELOR.JSON;

namespace Models {
	public class mdl_Char_Weapon_Skils {
		
		public float w_hand = 10.0f;
		public float w_light = 10.0f;
		public float w_automatic = 10.0f;
		public float w_sniper = 10.0f;
		public float w_throwing = 10.0f;
		public float w_heavy = 10.0f;
		public float w_shotgun = 10.0f;
		
		public int class_hand;
		public int class_light;
		public int class_automatic;
		public int class_sniper;
		public int class_throwing;
		public int class_heavy;
		public int class_shotgun;
		
		public mdl_Char_Weapon_Skils(JSONObject data){
			fromJSON(data);
		}
		
		public mdl_Char_Weapon_Skils(){}
		
		public void fromJSON(JSONObject data){
			// The float reads have no fallback. If one throws, fromJSON stops there, and every
			// later field, including all class fields, keeps its previous value.
			w_hand = data.getFloat("w_hand");
			w_light = data.getFloat("w_light");
			w_automatic = data.getFloat("w_automatic");
			w_sniper = data.getFloat("w_sniper");
			w_throwing = data.getFloat("w_throwing");
			w_heavy = data.getFloat("w_heavy");
			w_shotgun  = data.getFloat("w_shotgun");
			
			// Each class read has its own try block, so one failing key falls back to 1 without
			// affecting the others.
			try{
				class_hand = data.getInt("class_hand");
			}catch(NullReferenceException){
				class_hand = 1;
			}
			
			try{
				class_light = data.getInt("class_light");
			}catch(NullReferenceException){
				class_light = 1;
			}
			
			try{
				class_automatic = data.getInt("class_automatic");
			}catch(NullReferenceException){
				class_automatic = 1;
			}
			
			try{
				class_sniper = data.getInt("class_sniper");
			}catch(NullReferenceException){
				class_sniper = 1;
			}
			
			try{
				class_throwing = data.getInt("class_throwing");
			}catch(NullReferenceException){
				class_throwing = 1;
			}
			
			try{
				class_heavy = data.getInt("class_heavy");
			}catch(NullReferenceException){
				class_heavy = 1;
			}
			
			try{
				class_shotgun = data.getInt("class_shotgun");
			}catch(NullReferenceException){
				class_shotgun = 1;
			}
		}
		
		/// <summary>
		/// Writes the same fourteen keys fromJSON reads, in the same order: floats first, then
		/// class values.
		/// </summary>
		public JSONObject toJSON(){
			JSONObject result = new JSONObject();
			result.addValue("w_hand", new JSONValue(w_hand));
			result.addValue("w_light", new JSONValue(w_light));
			result.addValue("w_automatic", new JSONValue(w_automatic));
			result.addValue("w_sniper", new JSONValue(w_sniper));
			result.addValue("w_throwing", new JSONValue(w_throwing));
			result.addValue("w_heavy", new JSONValue(w_heavy));
			result.addValue("w_shotgun", new JSONValue(w_shotgun));
			result.addValue("class_hand", new JSONValue(class_hand));
			result.addValue("class_light", new JSONValue(class_light));
			result.addValue("class_automatic", new JSONValue(class_automatic));
			result.addValue("class_sniper", new JSONValue(class_sniper));
			result.addValue("class_throwing", new JSONValue(class_throwing));
			result.addValue("class_heavy", new JSONValue(class_heavy));
			result.addValue("class_shotgun", new JSONValue(class_shotgun));
			return result;
		}
	}
}

/*
 * Holds seven match counters, reads and writes them as a JSONObject, and folds them into a single
 * rating. Each field is read in its own try block. A NullReferenceException on one key sets only
 * that field to 0, and the rest still load.
 */
using System;
using DRADELOR.JSON;

namespace Models {
	public class mdl_Char_Statistic {
		public int game;
		public int win;
		public int lose;
		public int kill;
		public int death;
		public int set_dmg;
		public int get_dmg;
		
		public mdl_Char_Statistic(){}
		
		public mdl_Char_Statistic(JSONObject data){
			fromJSON(data);
		}
		
		/// <summary>
		/// Weights the counters and rounds up. For example, game 10, win 4, lose 2, kill 6, death
		/// 3, set_dmg 500 and get_dmg 300 give 2 + 1.4 + 2.1 + 2 = 7.5, which becomes 8. Negative
		/// sums round toward zero.
		/// </summary>
		public int GetRaiting(){
			int r = 0;
			r = (int)Math.Ceiling((float)(game*0.2f+(win*0.5f-lose*0.3f)+(kill*0.5f-death*0.3f)+((set_dmg-get_dmg)*0.01f)));
			return r;
		}
		
		public void fromJSON(JSONObject data){
			try{
				game = data.getInt("game");
			}catch(NullReferenceException){
				game = 0;
			}
			
			try{
				// win is stored under the key in, both here and in toJSON; the two must change
				// together.
				win = data.getInt("in");
			}catch(NullReferenceException){
				win = 0;
			}
			
			try{
				lose = data.getInt("lose");
			}catch(NullReferenceException){
				lose = 0;
			}
			
			try{
				kill = data.getInt("kill");
			}catch(NullReferenceException){
				kill = 0;
			}
			
			try{
				death = data.getInt("death");
			}catch(NullReferenceException){
				death = 0;
			}
			
			try{
				set_dmg = data.getInt("set_dmg");
			}catch(NullReferenceException){
				set_dmg = 0;
			}
			
			try{
				get_dmg = data.getInt("get_dmg");
			}catch(NullReferenceException){
				get_dmg = 0;
			}
		}
		
		public JSONObject toJSON(){
			JSONObject result = new JSONObject();
			result.addValue("game", new JSONValue(game));
			result.addValue("in", new JSONValue(win));
			result.addValue("lose", new JSONValue(lose));
			result.addValue("kill", new JSONValue(kill));
			result.addValue("death", new JSONValue(death));
			result.addValue("set_dmg", new JSONValue(set_dmg));
			result.addValue("get_dmg", new JSONValue(get_dmg));
			return result;
		}
	}
}

/*
 * Holds one chat message and converts it to and from a JSONObject under the keys name, type, msg,
 * time, special and toName. The field constructor and the JSON constructor are two ways to fill
 * the same six fields. toJSON writes back exactly the keys fromJSON reads, so a round trip keeps
 * every field.
 */
using UnityEngine;
using DRADELOR.JSON;

namespace Models.Chat {
	public class mdl_Chat_Msg {
		
		public string name;
		public int type;
		public string msg;
		public string time;
		public int special;
		public string toName;
		
		public mdl_Chat_Msg(string name, int type, string msg, string time, int special, string toName){
			this.name = name;
			this.type = type;
			this.msg = msg;
			this.time = time;
			this.special = special;
			this.toName = toName;
		}
		
		public mdl_Chat_Msg(JSONObject data){
			fromJSON(data);
		}
		
		public void fromJSON(JSONObject data){
			type = data.getInt("type");
			name = data.getString("name");
			msg = data.getString("msg");
			time = data.getString("time");
			special = data.getInt("special");
			toName = data.getString("toName");
		}
		
		/// <summary>
		/// Key names here must stay identical to those in fromJSON for a round trip to work.
		/// </summary>
		public JSONObject toJSON(){
			JSONObject result = new JSONObject();
			result.addValue("name", new JSONValue(name));
			result.addValue("type", new JSONValue(type));
			result.addValue("msg", new JSONValue(msg));
			result.addValue("time", new JSONValue(time));
			result.addValue("special", new JSONValue(special));
			result.addValue("toName", new JSONValue(toName));
			return result;
		}
	}
}

/*
 * Holds a player's GameObject, id, team, position, walk flag, life and name. fromJSON reads the
 * id, team, walk flag, life and name, but never modelObject or playerReciver.
 */
using UnityEngine;
using DRADELOR.JSON;

namespace Models {
	public class MapPlayer {
		
		public GameObject modelObject;
		public int id;
		public string team;
		public Vector3 pos;
		public playerMove playerReciver;
		public bool isWalk;
		public int p_life;
		public string p_name;
		
		public MapPlayer(int cid, GameObject mo, string t, Vector3 p, int life){
			id = cid;
			modelObject = mo;
			team = t;
			pos = p;
			p_life = life;
		}
		
		public MapPlayer(JSONObject data){
			fromJSON(data);
		}
		
		public void fromJSON(JSONObject data){
			id = data.getInt("id");
			// team is read from the JSON key kind.
			team = data.getString("kind");
			// Position is not read from the JSON; it is reset to the zero vector.
			pos = new Vector3();
			// Any nonzero isWalk value reads as true.
			isWalk = (data.getInt("isWalk") == 0) ? false : true;
			p_life = data.getInt("p_life");
			p_name = data.getString("p_name");	
		}		
	}
}

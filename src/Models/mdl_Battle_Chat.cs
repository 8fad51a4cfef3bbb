/*
 * Holds a type, a message text and a sender name, all set by the only constructor.
 */
using UnityEngine;

namespace Models {
	public class mdl_Battle_Chat  {

		public int type;
		public string msg = string.Empty;
		public string send_name = string.Empty;

		public mdl_Battle_Chat(int t, string m, string s){
			type = t;
            msg = m;
			send_name = s;
		}
	}
}

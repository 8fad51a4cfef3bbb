/*
 * Plain holder for a shop entry's ids, type, coast and count.
 */
using UnityEngine;

namespace Models {
	public class mdl_Shop_Item {
	 
		public int id;
		public int itemId;
		public string type;
		public int coast;
		
		public int count;
		
		public mdl_Shop_Item(){}
	}
}

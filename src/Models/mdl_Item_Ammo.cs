/*
 * Extends mdl_Item with one integer bonus field and no parsing.
 */
using UnityEngine;

namespace Models{
	public class mdl_Item_Ammo : mdl_Item {
		
		public int bonus;
		
		public mdl_Item_Ammo(){	}
	}
}

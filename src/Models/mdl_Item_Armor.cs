/*
 * Extends mdl_Item with one integer armor field and no parsing.
 */
using UnityEngine;

namespace Models{
	public class mdl_Item_Armor : mdl_Item {
		
		public int armor;
		
		public mdl_Item_Armor(){ }
	}
}

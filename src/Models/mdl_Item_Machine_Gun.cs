/*
 * Extends mdl_Item with the same shot fields as mdl_Item_Explosion except radius, and no parsing.
 */
using UnityEngine;

namespace Models{
	public class mdl_Item_Machine_Gun : mdl_Item {
		
		public int[] shotDmg1;
		public int[] shotDmg2;
		public int shotCount;
		public int[] accuracy;
		public int[] range;
		public int actionPoints;
		public int ammo_id;
		public string sound;
		
		public mdl_Item_Machine_Gun(){ }
	}
}

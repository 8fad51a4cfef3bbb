/*
 * Extends mdl_Item with per-shot int arrays, action points, a radius, an ammo id and a sound name.
 */
using UnityEngine;

namespace Models{
	public class mdl_Item_Explosion : mdl_Item {
		
		public int[] shotDmg1;
		public int[] shotDmg2;
		public int shotCount;
		public int[] accuracy;
		public int[] range;
		public int actionPoints;
		public int radius;
		public int ammo_id;
		public string sound;
		
		public mdl_Item_Explosion(){	}
	}
}

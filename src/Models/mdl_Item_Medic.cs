/*
 * Extends mdl_Item with medication and actionPoints integers and no parsing.
 */
using UnityEngine;

namespace Models{
	public class mdl_Item_Medic : mdl_Item {
		
		public int medication;
		public int actionPoints;
		
		public mdl_Item_Medic(){ }
	}
}

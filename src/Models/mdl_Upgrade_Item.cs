/*
 * Plain holder for an upgrade's target item id, two costs and two chances.
 */
using UnityEngine;

namespace Models{
	public class mdl_Upgrade_Item {
		
		public int type;
        public int to_item_id;
		public int g_cost;
		public int r_cost;
		public float g_chance;
		public float r_chnce;
		
		public mdl_Upgrade_Item(){}
	}
}

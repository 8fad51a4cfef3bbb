/*
 * A scene component that tags a farm building with an id and type and toggles its renderer; a
 * second plain class holds ten integer fields.
 */
using UnityEngine;

namespace Models {
	public class mdl_Farm_Building : MonoBehaviour {
		
		public int id = -1;
		public int type = -1;
		
		public mdl_Farm_Building(){ }
		
		// Use this for initialization
		void Start () {
			// Only type 0 starts visible; others stay hidden until SetShow. SetID must therefore
			// run before Start for its type to count here.
			if(type == 0){
				transform.renderer.enabled = true;
			}else{
				transform.renderer.enabled = false;
			}
		}
		
		public void SetID(int i, int t){
			id = i;
			type = t;
		}
		
		public void SetShow(){
			transform.renderer.enabled = true;
		}
		
		// Update is called once per frame
		void Update () {
	
		}
	}
			
	public class mdl_Farm_Building_Const {
		public int type;
		public int deff;
		public int attack;
		public int max_coll;
		public int warehouse_g;
		public int warehouse_r;
		public int cost;
		public int cost_type;
		public int get_lvl_char;
		public int get_lvl_farm;
		
		public mdl_Farm_Building_Const(){}
	}
}

/*
 * Base class with the fields shared by the item subclasses; fields are public and set by callers.
 */
using UnityEngine;
using DRADELOR.JSON;

namespace Models{
	public class mdl_Item {
		
		public int id;
		public string type;
		public int up_type;
		public string name;
		public string show_name;
		public string img;
		public int weight;
		public int status;
		public string description;
		
		public mdl_Item(){	}
	}
}

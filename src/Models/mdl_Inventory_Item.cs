/*
 * Holds an item id, an amount and a location string, and converts them to and from a JSONObject
 * under keys of the same names.
 */
using UnityEngine;
using DRADELOR.JSON;

namespace Models{
	public class mdl_Inventory_Item {
		public int id;
		public int amount;
		public string location;
		
		public mdl_Inventory_Item(){
			
		}
		
		/// <summary>
		/// This constructor sets location to two comma-separated parts; the parameterless
		/// constructor leaves it null.
		/// </summary>
		public mdl_Inventory_Item(int id, int amount){
			this.id = id;
			this.amount = amount;
			this.location = "0,none"; // стелаж, позиция
		}
		
		public mdl_Inventory_Item(JSONObject data){
			fromJSON(data);
		}
		
		public void fromJSON(JSONObject data){
			id = data.getInt("id");
			amount = data.getInt("amount");
			location = data.getString("location");
		}
		
		public JSONObject toJSON(){
			JSONObject result = new JSONObject();
			result.addValue("id", new JSONValue(id));
			result.addValue("amount", new JSONValue(amount));
			result.addValue("location", new JSONValue(location));	
			return result;		
		}
    }
}

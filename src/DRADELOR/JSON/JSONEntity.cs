/*
 * Base for every JSON node; holds the member name that JSONObject lookups match on and serves as
 * tree node data.
 */
using UnityEngine;
using DRADELOR.Structs;

namespace DRADELOR.JSON
{
	public class JSONEntity : INodeData 
	{
		private string name;
		
		public JSONEntity()
		{
			
		}

		public string getName()
		{
			return name;
		}

		public void setName(string value)
		{
			name = value;
		}

		public override string ToString()
		{
			return "[JSONEntity " + name + "]";
		}
	}

}

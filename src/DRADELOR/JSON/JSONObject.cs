/*
 * Named JSON members kept twice: names holds insertion order for ToString, and values stores each
 * entity in an AVLHashTree under a key computed from its name. Lookups compute the same key and
 * walk the linked nodes until one whose entity carries the requested name, so names sharing a key
 * are still told apart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRADELOR.Structs;

namespace DRADELOR.JSON 
{
	public class JSONObject : JSONEntity 
	{
		private List<string> names;
        private AVLHashTree values;
		
		/// <summary>
		/// Pairs names[i] with values[i], so values needs at least as many items as names;
		/// duplicates are not checked and setName is not called, so a value is found by name only
		/// if it already carries that name.
		/// </summary>
		public JSONObject(List<string> names, List<JSONEntity> values)
		{
			this.values = new AVLHashTree();
			this.names = new List<string>();
			for (int i = 0; i < names.Count; i++) 
			{
				string name = names[i] as string;
				float hashIndex = AVLHashTree.hashIndex(name,1024);
				this.names.Add(names[i]);
				this.values.AddNode(values[i], hashIndex);
			}
		}

        public JSONObject()
        {
            this.values = new AVLHashTree();
            this.names = new List<string>();
        }

		public void addEntity(string name, JSONEntity value)
		{
			// A name already present is logged and the new value dropped; the first value stays.
			if (names.IndexOf(name) >= 0) 
			{
			    UnityEngine.Debug.Log("Value already exist in JSONObject: " + name + " = " + value.ToString());
			    return;
			}
			names.Add(name);
			// The name is stored on the value because findValueByName matches on it.
			value.setName(name);
			values.AddNode(value, AVLHashTree.hashIndex(name,1024));
		}

		public void addObject(string name, JSONObject value)
		{
			if (names.IndexOf(name) >= 0) 
			{
				UnityEngine.Debug.Log("Value already exist in JSONObject: " + name + " = " + value.ToString());
				return;
			}
			names.Add(name);
			value.setName(name);
			values.AddNode(value, AVLHashTree.hashIndex(name,1024));
		}

		public void addArray(string name, JSONArray value)
		{
			if (names.IndexOf(name) >= 0) 
			{
				UnityEngine.Debug.Log("Value already exist in JSONObject: " + name + " = " + value.ToString());
				return;
			}
			names.Add(name);
			value.setName(name);
			values.AddNode(value, AVLHashTree.hashIndex(name,1024));
		}

		public void addValue(string name, JSONValue value)
		{
			if (names.IndexOf(name) >= 0) 
			{
				UnityEngine.Debug.Log("Value already exist in JSONObject: " + name + " = " + value.ToString());
				return;
			}
			names.Add(name);
			value.setName(name);
			values.AddNode(value, AVLHashTree.hashIndex(name,1024));
		}

		public JSONObject getObject(string name)
		{
			return findValueByName(name) as JSONObject;
		}

		public JSONArray getArray(string name)
		{
			return findValueByName(name) as JSONArray;
		}

		public string getString(string name)
		{
			// A missing name or a member that is not a JSONValue leaves null here and the call
			// throws NullReferenceException.
			return (findValueByName(name) as JSONValue).getString();
		}

		public int getInt(string name)
		{
			return (findValueByName(name) as JSONValue).getInt();
		}

		public float getFloat(string name)
		{
			return (findValueByName(name) as JSONValue).getFloat();
		}

		private JSONEntity findValueByName(string name)
		{
			float hashIndex = AVLHashTree.hashIndex(name,1024);
			AVLNode node = values.GetNodeList(hashIndex);
			// Nodes reached through N share the hash key; comparing names picks the right one.
			while (node != null && (node.Data as JSONEntity).getName() != name)
			{
				node = node.N;
			}
			if (node != null) return node.Data as JSONEntity;
			else return null;
		}

		public override string ToString()
		{
			var str = "{";
			for (var i = 0; i < names.Count; i++) 
			{
				var name = names[i];
				// Members are written in insertion order, names as they are, each value through
				// its own ToString.
				str += "\"" + name + "\":" + findValueByName(name).ToString();
				if (i + 1 < names.Count) str += ",";
			}
			return str + "}";
		}
	}
    
}

/*
 * Ordered list of JSON entities that writes itself as a JSON array. Typed constructors wrap each
 * element, the getters cast the element at an index to the requested type, and ToString joins each
 * element's own text with commas.
 */
using System.Collections.Generic;
using UnityEngine;
using DRADELOR.Structs;

namespace DRADELOR.JSON
{
	public class JSONArray : JSONEntity 
	{
        /// <summary>
        /// Elements in insertion order; the getters' indices refer to this order.
        /// </summary>
        private List<JSONEntity> values;

        public JSONArray()
        {
			values = new List<JSONEntity> ();
		}

        public JSONArray(JSONEntity[] values)
        {
            this.values = new List<JSONEntity>();
            for (var i = 0; i < values.Length; i++)
            {
                this.values.Add(values[i]);
            }
        }

        public JSONArray(string[] values)
        {
            this.values = new List<JSONEntity>();
            for (var i = 0; i < values.Length; i++)
            {
                this.values.Add(new JSONValue(values[i]));
            }
        }

        /// <summary>
        /// Numbers are stored as their ToString text, so they are written as quoted strings: new
        /// JSONArray(new int[] {1, 2}) prints ["1","2"].
        /// </summary>
        public JSONArray(float[] values)
        {
            this.values = new List<JSONEntity>();
            for (var i = 0; i < values.Length; i++)
            {
                this.values.Add(new JSONValue(values[i].ToString()));
            }
        }

        public JSONArray(int[] values)
        {
            this.values = new List<JSONEntity>();
            for (var i = 0; i < values.Length; i++)
            {
                this.values.Add(new JSONValue(values[i].ToString()));
            }
        }

        public void addObject(JSONObject value)
        {
            values.Add(value);
        }

        public void addArray(JSONArray value)
        {
            values.Add(value);
        }

        public void addValue(JSONValue value)
        {
            values.Add(value);
        }

        public void addEntity(JSONEntity value)
        {
            values.Add(value);
        }

        /// <summary>
        /// Returns null when the element is not a JSONObject; an index outside 0 to Count minus 1
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public JSONObject getObject(int index)
        {
            return values[index] as JSONObject;
        }

        public JSONArray getArray(int index)
        {
            return values[index] as JSONArray;
        }

        /// <summary>
        /// The element must be a JSONValue, otherwise the as cast yields null and the call throws
        /// NullReferenceException.
        /// </summary>
        public string getString(int index)
        {
            return (values[index] as JSONValue).getString();
        }

        public int getInt(int index)
        {
            return (values[index] as JSONValue).getInt();
        }

        public float getFloat(int index)
        {
            return (values[index] as JSONValue).getFloat();
        }

        public JSONEntity getEntity(int index)
        {
            return values[index];
        }

        public int getLength()
        {
            return values.Count;
        }

        /// <summary>
        /// An empty array gives [].
        /// </summary>
        public override string ToString()
        {
            var str = "[";
            for (var i = 0; i < values.Count; i++)
            {
                str += values[i].ToString();
                if (i < values.Count - 1) str += ",";
            }
            return str + "]";
        }
	}

}

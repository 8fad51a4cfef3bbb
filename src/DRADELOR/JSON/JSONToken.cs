/*
 * Pairs a JSONTokenType code with an optional value; both can be changed after creation.
 */
using UnityEngine;

namespace DRADELOR.JSON
{
	public class JSONToken 
	{
		private int _type;
		private object _value;
		
		public JSONToken(int type = JSONTokenType.UNKNOWN, object value = null)
		{	
			_type = type;
			_value = value;
		}

		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		public object value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
}

/*
 * Exception for JSON parse errors that also carries a position and a piece of text, both read-only
 * after construction.
 */
using System;
using UnityEngine;

namespace DRADELOR.JSON
{
	public class JSONParseException : Exception 
	{
		private int _location;
		private string _text;
		
		public JSONParseException(string message = "", int location = 0, string text = " ") : base(message)
		{ 
			_location = location;
			_text = text;
		}

		public int location
		{
			get { return _location; }
		}

		public string text
		{
			get { return _text; }
		}
	}
}

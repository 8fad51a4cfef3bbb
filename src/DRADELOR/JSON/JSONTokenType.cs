/*
 * Integer codes for token kinds, stored in JSONToken.type; UNKNOWN is the token default, and no
 * constant uses 5.
 */
using UnityEngine;

namespace DRADELOR.JSON
{
	public class JSONTokenType 
	{
		public const int UNKNOWN = -1;
		public const int COMMA = 0;
		public const int LEFT_BRACE = 1;
		public const int RIGHT_BRACE = 2;
		public const int LEFT_BRACKET = 3;
		public const int RIGHT_BRACKET = 4;
		public const int COLON = 6;
		public const int TRUE = 7;
		public const int FALSE = 8;
		public const int NULL = 9;
		public const int STRING = 10;
		public const int NUMBER = 11;
	}
}

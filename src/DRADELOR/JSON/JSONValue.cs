/*
 * Leaf JSON value holding any object. Getters convert through the value's text form, and ToString
 * writes booleans as literals, int, float and double in invariant culture, and everything else as
 * a quoted, escaped string.
 */
using UnityEngine;
using DRADELOR.Structs;

namespace DRADELOR.JSON
{
	public class JSONValue : JSONEntity 
	{
		private object value;

        public JSONValue(object value)
        {
            this.value = value;
        }

        public string getString()
        {
            return this.value.ToString();
        }

        /// <summary>
        /// Parses the text form, so a value stored as the string "42" returns 42, and non-numeric
        /// text throws FormatException.
        /// </summary>
        public int getInt()
        {
            return int.Parse(this.value.ToString()); ;
        }

        public float getFloat()
        {
            return float.Parse(this.value.ToString());
        }

        public bool getBool()
        {
            // Casts directly, so a value not boxed as bool throws InvalidCastException.
            return (bool)this.value;
        }

        public override string ToString()
        {
            if (this.value is bool)
            {
                return (bool)this.value ? "true" : "false";
            }
            // Invariant culture keeps the decimal separator a dot whatever the system locale;
            // other numeric types such as long fall through to the quoted branch.
            if (this.value is int || this.value is float || this.value is double)
            {
                return ((System.IFormattable)this.value).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
            }
            return escapeString(this.value.ToString());
        }

        private static string escapeString(string str)
        {
            var buf = string.Empty;
            var len = str.Length;
            for (var i = 0; i < len; i++)
            {
                var c = str[i];
                switch (c)
                {
                    case '"':
                        buf += "\\\"";
                        break;
                    case '\\':
                        buf += "\\\\";
                        break;
                    case '\b':
                        buf += "\\b";
                        break;
                    case '\f':
                        buf += "\\f";
                        break;
                    case '\n':
                        buf += "\\n";
                        break;
                    case '\r':
                        buf += "\\r";
                        break;
                    case '\t':
                        buf += "\\t";
                        break;
                    default:
                        if (c < ' ')
                        {
                            var t = ((int)c).ToString("x");
                            var pad = (t.Length == 2) ? "00" : "000";
                            buf = buf + "\\u" + pad + t;
                        }
                        else
                        {
                            buf += c;
                        }
                        break;
                }
            }
            return "\"" + buf + "\"";
        }
	}
}

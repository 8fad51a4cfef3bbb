/*
 * Loads a Resources text asset by name and parses it into an XmlDocument by re-encoding its text
 * as UTF-8 into a memory stream.
 */
using UnityEngine;
using System.Xml;

namespace Utilit{
	public class Parser
	{
		public Parser ()
		{
		}
		
		public static XmlDocument LoadXMLConfig(string filename)
		{
			// The as cast gives null for a missing asset, so reading txtAsset.text then throws.
			TextAsset txtAsset  = Resources.Load(filename) as TextAsset;
			byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(txtAsset.text);
			System.IO.MemoryStream stream = new System.IO.MemoryStream(byteArray);
			stream.Flush();
			stream.Position = 0;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(stream);
			return xmlDoc;
		}
	}
	
}

/*
 * Loads localisation XML from Manager.ConfigManager.conf_Local into the static local dictionary,
 * keyed by the dot-joined element path of each text node. Initialize must run before GetText.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

namespace Utilit{
	public class Localizer
	{
		private static XmlDocument xmlDoc;
		public static Dictionary<string,string> local;
		
		private static string local_eng = "Configs/local_rus";

		public static void Initialize(){
			local = new Dictionary<string, string>();
			string local_config = local_eng;
			xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(Manager.ConfigManager.conf_Local);
			
			foreach (XmlNode Nodes in xmlDoc.DocumentElement)
			{
				GetXMLTest(Nodes,Nodes.Name + ("/"));
			}
		}
		
		
		/// <summary>
		/// Walks the tree recursively and always returns an empty string; its results go into
		/// local.
		/// </summary>
		public static string GetXMLTest(XmlNode node,string patch)
		{
			if(node.ChildNodes.Count>0){
				foreach (XmlNode Nodes in node.ChildNodes){
					GetXMLTest(Nodes,patch + Nodes.Name + ("/"));
				}
			}else{
				// Example: the text in <menu><start> builds menu/start/#text/, which becomes the
				// key menu.start.
				patch = patch.Replace("/#text/",string.Empty);
				patch = patch.Replace("/",".");
				// When paths are duplicated, the first value is kept.
				if(!local.ContainsKey(patch)){
					local.Add(patch,node.Value);
				}
			}
			return string.Empty;
		}
		
		public static string GetText(string text)
		{
			// Throws KeyNotFoundException for a key that is not present.
			return local[text];
		}
		
		private static string GetXMLStringData(string text)
		{
			text = text.Replace(".","/");
			XmlNode selectedNode = xmlDoc.SelectSingleNode("//" + text + "/text()");
			return selectedNode.Value.ToString();
		}

	}
	
}

/*
 * Loads upgrade options from the XML text in ConfigManager.conf_Upgrade into a static two-level
 * lookup, and formats upgrade chances as coloured labels. Init parses each upgrade_item element in
 * turn. AddItemInList and AddChildItemInList share the static _upgrade and itemId fields, so an
 * item's dictionary has to be created before its children fill it.
 */
namespace Manager
{
	using System.Xml;
	using System.Collections.Generic;
	using Parsers;
	using Models;
	using Utilit;
	
	class UpgradeManager
	{
		/// <summary>
		/// Keyed first by item_id, then by each child's type attribute; Dictionary.Add throws on a
		/// repeated key, which stops Init partway with earlier items already stored.
		/// </summary>
		public static Dictionary<int, Dictionary<int, mdl_Upgrade_Item>> _upgradeList;
		/// <summary>
		/// After Init, this still references the last parsed item's dictionary.
		/// </summary>
		public static Dictionary<int, mdl_Upgrade_Item> _upgrade;
		private static XmlDocument upgradeConfig;
		
		private static int itemId;
		
		
		public static void Init()
		{
			_upgradeList = new Dictionary<int, Dictionary<int, mdl_Upgrade_Item>>();
			upgradeConfig = new XmlDocument();
			upgradeConfig.LoadXml(ConfigManager.conf_Upgrade);
			ParseConfig();
		}
		
		private static void ParseConfig()
		{
			XmlNodeList nodes = upgradeConfig.GetElementsByTagName("upgrade_item");
			for(int index = 0;index<nodes.Count;index++){	
				AddItemInList(nodes[index]);
			}
		}
		
		
		private static void AddItemInList(XmlNode node)
		{
			_upgrade = new Dictionary<int, mdl_Upgrade_Item>();
			
			itemId = int.Parse(node.Attributes["item_id"].Value);
			
			for(int childIndex = 0;childIndex<node.ChildNodes.Count;childIndex++){	
				AddChildItemInList(node.ChildNodes[childIndex]);
			}
			
			_upgradeList.Add(itemId, _upgrade);
		}
		
		
		/// <summary>
		/// Each child node must be an element with all six attributes under exactly these names,
		/// including g_coast and r_coast, or reading Value throws; float.Parse follows the current
		/// culture's decimal separator.
		/// </summary>
		private static void AddChildItemInList(XmlNode node)
		{
			mdl_Upgrade_Item _mdl = new mdl_Upgrade_Item();
			
			_mdl.type = int.Parse(node.Attributes["type"].Value);
			_mdl.to_item_id = int.Parse(node.Attributes["up_id"].Value);
			_mdl.g_cost = int.Parse(node.Attributes["g_coast"].Value);
			_mdl.g_chance = float.Parse(node.Attributes["g_chance"].Value);
			_mdl.r_cost = int.Parse(node.Attributes["r_coast"].Value);
			_mdl.r_chnce = float.Parse(node.Attributes["r_chance"].Value);
			
			_upgrade.Add(_mdl.type, _mdl);
		}
		
		
		public static string GetUpChance(float g_chance)
		{
			float up_chnce = 0;
			
			// The premium bonus applies only when curent_up is above -1, and the sum is what gets
			// both compared and printed.
			if(PlayerManager._PlayerData.curent_up > -1)
			{
				up_chnce += BankParser.premium_list[PlayerManager._PlayerData.curent_up].effect[3];
			}
			
			up_chnce += g_chance;
			
			string c = Localizer.GetText("upgrade.upgrade_chance");
			string[] color_element = c.Split(',');
			// Thresholds are checked from highest to lowest, so the first bound that is exceeded
			// picks the colour. For example, with g_chance 30 and a bonus of 10, the shown and
			// tested value is 40, which gives the third colour.
			if(up_chnce > 72)
			{
				return "[1ec822]" + up_chnce + "%[-]";
			}
			else if(up_chnce > 55)
			{
				return "[a7f804]" + up_chnce + "%[-]";
			}
			else if(up_chnce > 31)
			{
				return "[aa8404]" + up_chnce + "%[-]";
			}
			else if(up_chnce > 1)
			{
				return "[f67472]" + up_chnce + "%[-]";
			}
			else
			{
				// Reached for any total of 1 or less, including 0; every bound is strict, so a
				// total of exactly 72 takes the second colour.
				return "[aa0704]" + up_chnce + "%[-]";
			}
		}
	}
}

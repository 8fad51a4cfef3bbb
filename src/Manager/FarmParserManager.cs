using System.Collections.Generic;
using System.Xml;
using Models;

namespace Manager
{
	/// <summary>
	/// Farm config (ConfigManager.conf_Farm). &lt;build&gt; id is the building code the farm uses (0 main, 1/11 outer, 2/22 outer gate,
	/// 3 hangar, 4 tower, 5 wall, 6 gate levels 1-2, 7 gate levels 3-4); &lt;level&gt; lvl N: rm_add/bm_add earned per hour at N, cost to
	/// reach N from N-1, build = codes that must be built to reach N; inside_time = seconds the farm stays open after a cash-out.
	/// &lt;farm inside_time="600"&gt;&lt;build id="1" type="1" deff="10" attack="5" max_coll="1" warehouse_g="0" warehouse_r="0" cost="1000" cost_type="0" get_lvl_char="1" get_lvl_farm="1"/&gt;&lt;level lvl="2" rm_add="150" bm_add="2" cost="5000" build="1,11"/&gt;&lt;/farm&gt;
	/// </summary>
	public class FarmParserManager
	{
		public static Dictionary<int, mdl_Farm_Building_Const> farm_build_list;
		private static XmlDocument farmConfig;
		
		/// <summary>
		/// Needs ConfigManager.conf_Farm to be loaded first. Fills farm_build_list here and the level
		/// tables of FarmManager. A repeated call starts again from empty tables.
		/// </summary>
		public static void Init()
		{
			farm_build_list = new Dictionary<int, mdl_Farm_Building_Const>();
			farmConfig = new XmlDocument();
			farmConfig.LoadXml(ConfigManager.conf_Farm);
			ParseConfig();
		}
		
		private static void ParseConfig()
		{
			FarmManager.inside_time = int.Parse(farmConfig.DocumentElement.Attributes["inside_time"].Value);
			
			// Every attribute is required; a repeated id makes Dictionary.Add throw.
			XmlNodeList nodes = farmConfig.GetElementsByTagName("build");
			for(int i = 0;i<nodes.Count;i++){
				XmlNode node = nodes[i];
				mdl_Farm_Building_Const b = new mdl_Farm_Building_Const();
				b.type = int.Parse(node.Attributes["type"].Value);
				b.deff = int.Parse(node.Attributes["deff"].Value);
				b.attack = int.Parse(node.Attributes["attack"].Value);
				b.max_coll = int.Parse(node.Attributes["max_coll"].Value);
				b.warehouse_g = int.Parse(node.Attributes["warehouse_g"].Value);
				b.warehouse_r = int.Parse(node.Attributes["warehouse_r"].Value);
				b.cost = int.Parse(node.Attributes["cost"].Value);
				b.cost_type = int.Parse(node.Attributes["cost_type"].Value);
				b.get_lvl_char = int.Parse(node.Attributes["get_lvl_char"].Value);
				b.get_lvl_farm = int.Parse(node.Attributes["get_lvl_farm"].Value);
				farm_build_list.Add(int.Parse(node.Attributes["id"].Value), b);
			}
			
			// Levels are stored at lvl - 1, so they must run 1, 2, 3 ... without a gap; level 1's
			// cost and build are not read.
			nodes = farmConfig.GetElementsByTagName("level");
			FarmManager.farm_rm_add = new int[nodes.Count];
			FarmManager.farm_bm_add = new int[nodes.Count];
			FarmManager.farm_lvl_cost = new int[nodes.Count];
			FarmManager.farm_lvl_build = new int[nodes.Count][];
			for(int i = 0;i<nodes.Count;i++){
				XmlNode node = nodes[i];
				int lvl = int.Parse(node.Attributes["lvl"].Value) - 1;
				FarmManager.farm_rm_add[lvl] = int.Parse(node.Attributes["rm_add"].Value);
				FarmManager.farm_bm_add[lvl] = int.Parse(node.Attributes["bm_add"].Value);
				FarmManager.farm_lvl_cost[lvl] = int.Parse(node.Attributes["cost"].Value);
				
				string[] param = node.Attributes["build"].Value.Split(new char[]{','}, System.StringSplitOptions.RemoveEmptyEntries);
				FarmManager.farm_lvl_build[lvl] = new int[param.Length];
				for(int p = 0;p<param.Length;p++) FarmManager.farm_lvl_build[lvl][p] = int.Parse(param[p]);
			}
		}
	}
}

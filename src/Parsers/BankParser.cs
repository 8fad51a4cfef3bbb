using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Manager;
using Models;

namespace Parsers
{
	/// <summary>
	/// Bank config (ConfigManager.conf_Premium): &lt;buy&gt; offers paid with real money, &lt;change&gt; gold-to-credits
	/// exchanges, &lt;premium&gt; packs; effect is five comma-separated bonuses: exp, credits, master, upgrade chance, rank.
	/// &lt;bank&gt;&lt;buy id="101" name="Gold 100" type="gold" count="100" cost="99" android_id="gold_100" ios_id="gold_100"/&gt;&lt;change id="1" name="Exchange 10" type="gold" give="10" get="1000"/&gt;&lt;premium id="0" name="Basic" type="basic" effect="10,10,0,0,0" lvl="1" time="3" cost="50" img="premium_basic"/&gt;&lt;/bank&gt;
	/// </summary>
	public class BankParser
	{
		public static Dictionary<int, mdl_Buy> buy_list;
		public static Dictionary<int, mdl_Change> change_list;
		/// <summary>
		/// Keyed by ID, which is what mdl_Player's curent_basic/up/master hold.
		/// </summary>
		public static Dictionary<int, mdl_Premium> premium_list;
		private static XmlDocument bankConfig;
		
		/// <summary>
		/// Needs ConfigManager.conf_Premium to be loaded first. A repeated call starts again from
		/// empty lists. Every attribute is required, and a repeated id makes Dictionary.Add throw.
		/// </summary>
		public static void Init()
		{
			buy_list = new Dictionary<int, mdl_Buy>();
			change_list = new Dictionary<int, mdl_Change>();
			premium_list = new Dictionary<int, mdl_Premium>();
			bankConfig = new XmlDocument();
			bankConfig.LoadXml(ConfigManager.conf_Premium);
			ParseConfig();
		}
		
		private static void ParseConfig()
		{
			XmlNodeList nodes = bankConfig.GetElementsByTagName("buy");
			for(int i = 0;i<nodes.Count;i++){
				mdl_Buy b = new mdl_Buy();
				b.ID = int.Parse(nodes[i].Attributes["id"].Value);
				b.name = nodes[i].Attributes["name"].Value;
				b.type = nodes[i].Attributes["type"].Value;
				b.count = int.Parse(nodes[i].Attributes["count"].Value);
				b.cost = int.Parse(nodes[i].Attributes["cost"].Value);
				b.android_id = nodes[i].Attributes["android_id"].Value;
				b.ios_id = nodes[i].Attributes["ios_id"].Value;
				buy_list.Add(b.ID, b);
			}
			
			nodes = bankConfig.GetElementsByTagName("change");
			for(int i = 0;i<nodes.Count;i++){
				mdl_Change c = new mdl_Change();
				c.ID = int.Parse(nodes[i].Attributes["id"].Value);
				c.name = nodes[i].Attributes["name"].Value;
				c.type = nodes[i].Attributes["type"].Value;
				c.give = int.Parse(nodes[i].Attributes["give"].Value);
				c.get = int.Parse(nodes[i].Attributes["get"].Value);
				change_list.Add(c.ID, c);
			}
			
			nodes = bankConfig.GetElementsByTagName("premium");
			for(int i = 0;i<nodes.Count;i++){
				mdl_Premium p = new mdl_Premium();
				p.ID = int.Parse(nodes[i].Attributes["id"].Value);
				p.name = nodes[i].Attributes["name"].Value;
				p.type = nodes[i].Attributes["type"].Value;
				// "10,10,0,0,0" gives {10, 10, 0, 0, 0}; the panels read five entries. The point
				// is the decimal separator whatever the culture.
				string[] param = nodes[i].Attributes["effect"].Value.Split(',');
				p.effect = new float[param.Length];
				for(int e = 0;e<param.Length;e++) p.effect[e] = float.Parse(param[e], CultureInfo.InvariantCulture);
				p.lvl = int.Parse(nodes[i].Attributes["lvl"].Value);
				p.time = int.Parse(nodes[i].Attributes["time"].Value);
				p.cost = int.Parse(nodes[i].Attributes["cost"].Value);
				p.img = nodes[i].Attributes["img"].Value;
				premium_list.Add(p.ID, p);
			}
		}
	}
}

using System.Collections.Generic;
using System.Xml;

namespace Utilit
{
	/// <summary>
	/// Skill config (ConfigManager.conf_Skill): one &lt;skill&gt; per skill name, its &lt;level&gt; children in order,
	/// the first being level 0 (the untrained base, usually all zero):
	/// &lt;skills&gt;&lt;skill name="life"&gt;&lt;level add="0" coast="0" type="ingame" required="0" plus="0"/&gt;&lt;level add="5" coast="500" type="ingame" required="2" plus="5"/&gt;&lt;/skill&gt;&lt;/skills&gt;
	/// Names the game reads: moves, visibility, life, medication, defense, capacity, fire_range, increased_dmg, accuracy.
	/// </summary>
	public class SkillsConfigParser
	{
		/// <summary>
		/// Skill name to its levels; the index is the level, so Count - 1 is the highest level.
		/// </summary>
		public static Dictionary<string, List<mdl_Skill_Config>> _skillsList;
		private static XmlDocument skillConfig;
		
		/// <summary>
		/// Needs ConfigManager.conf_Skill to be loaded first. A repeated call starts again from an
		/// empty _skillsList.
		/// </summary>
		public static void Init()
		{
			_skillsList = new Dictionary<string, List<mdl_Skill_Config>>();
			skillConfig = new XmlDocument();
			skillConfig.LoadXml(Manager.ConfigManager.conf_Skill);
			ParseConfig();
		}
		
		private static void ParseConfig()
		{
			XmlNodeList nodes = skillConfig.GetElementsByTagName("skill");
			for(int index = 0;index<nodes.Count;index++){
				AddSkillInList(nodes[index]);
			}
		}
		
		/// <summary>
		/// Every level needs all five attributes; a missing one throws on .Value. A repeated skill
		/// name makes Dictionary.Add throw.
		/// </summary>
		private static void AddSkillInList(XmlNode node)
		{
			List<mdl_Skill_Config> levels = new List<mdl_Skill_Config>();
			for(int i = 0;i<node.ChildNodes.Count;i++){
				XmlNode lvl = node.ChildNodes[i];
				if(lvl.Name != "level") continue;
				
				mdl_Skill_Config sc = new mdl_Skill_Config();
				sc.add = int.Parse(lvl.Attributes["add"].Value);
				sc.coast = int.Parse(lvl.Attributes["coast"].Value);
				sc.type = lvl.Attributes["type"].Value;
				sc.required = int.Parse(lvl.Attributes["required"].Value);
				sc.plus = lvl.Attributes["plus"].Value;
				levels.Add(sc);
			}
			_skillsList.Add(node.Attributes["name"].Value, levels);
		}
		
		/// <summary>
		/// Full currency name for a cost type: "ingame" is paid in credits (global.rm), "real" in
		/// gold (global.bm). Any other type is returned as it is.
		/// </summary>
		public static string GetFoolValute(string type)
		{
			if(type == "ingame") return Localizer.GetText("global.rm");
			if(type == "real") return Localizer.GetText("global.bm");
			return type;
		}
	}
}

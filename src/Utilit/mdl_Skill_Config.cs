namespace Utilit
{
	/// <summary>
	/// One level of a character skill, as read by SkillsConfigParser. add is what the level adds to
	/// the base stat; coast is paid in the currency named by type ("ingame" = credits, "real" =
	/// gold); required is the character level needed; plus is the text shown as the gain.
	/// </summary>
	public class mdl_Skill_Config
	{
		public int add;
		public int coast;
		public string type;
		public int required;
		public string plus;
	}
}

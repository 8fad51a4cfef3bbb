/*
 * Holds display values for one character; the main constructor copies some of them from an
 * mdl_Character.
 */
using UnityEngine;
using Utilit;

namespace Models {
	public class mdl_Test_Indicator{
		
		public int ind_type;
		public string ply_name;
		public string ch_name;
		public int ch_lvl;
		public int max_life;
		public int cur_life;
		public int[] dmg;
		public int acur;
		public int shoot_dist;
		public int arrmor;
		public int[] current_dmg;
		public int max_dist;
		
		public mdl_Test_Indicator(mdl_Character chr, int t){
			ind_type = t;
			ply_name = chr._PlayerName;
			ch_name = chr.ch_name;
			ch_lvl = chr.ch_level;
			cur_life = chr.curentLife;
			// Maximum life is ch_sk_life plus the life skill entry chosen by skill_life_lvl; the
			// arrays and the other stats stay at their defaults.
			max_life = chr.ch_sk_life + SkillsConfigParser._skillsList["life"][chr.ch_skill_buy.skill_life_lvl].add;
		}
		
		public mdl_Test_Indicator(){}
	}
}

/*
 * Holds one battle's award values and converts them to and from a 16-field comma-separated string;
 * the field order in ToStr matches the indexes FromStr reads. Floats are written and parsed with
 * the invariant culture, so their decimal point is always '.' and never collides with the comma
 * separator. SetAwards turns the scaled weapon values into fractions and adds the bonus to
 * experience and damage.
 */
using System;
using System.Globalization;

namespace Models {
	public class mdl_Battle_Award {

		//вспомогательный счетчик для вычисления процентов, т.к. сервер присылает округленные значения -0.9999,
		//например вместо -10.0000
		private const int COUNTER = 10000;

		/// <summary>
		/// Only ID is set here; the other fields stay 0 and t_type stays -1 until FromStr or direct
		/// assignment.
		/// </summary>
		public mdl_Battle_Award (int id) 
		{
			this.ID = id;
		}
						
		public mdl_Battle_Award(string data) 
		{
			this.FromStr(data);
		}
		
		public string ToStr() {
            return ID.ToString(NumberFormatInfo.InvariantInfo) + "," +
                w_hand.ToString(NumberFormatInfo.InvariantInfo) + "," +
                w_light.ToString(NumberFormatInfo.InvariantInfo) + "," +
                w_automatic.ToString(NumberFormatInfo.InvariantInfo) + "," +
                w_sniper.ToString(NumberFormatInfo.InvariantInfo) + "," + 
                w_throwing.ToString(NumberFormatInfo.InvariantInfo) + "," + 
                w_heavy.ToString(NumberFormatInfo.InvariantInfo) + "," + 
                w_shotgun.ToString(NumberFormatInfo.InvariantInfo) + "," + 
                p_xp.ToString(NumberFormatInfo.InvariantInfo) + "," + 
                p_gold.ToString(NumberFormatInfo.InvariantInfo) + "," + 
                p_dmg.ToString(NumberFormatInfo.InvariantInfo) + "," + 
                t_type.ToString(NumberFormatInfo.InvariantInfo) + "," +
				p_rank.ToString(NumberFormatInfo.InvariantInfo) + "," + 
				room_c.ToString(NumberFormatInfo.InvariantInfo) + "," + 
				f_rm.ToString(NumberFormatInfo.InvariantInfo) + "," + 
				f_bm.ToString(NumberFormatInfo.InvariantInfo);
        }
		
		/// <summary>
		/// Needs at least 16 parts. Fewer throws IndexOutOfRangeException, and a non-numeric part
		/// throws FormatException after the fields before it have already been overwritten.
		/// </summary>
		public void FromStr(string d) {
			string[] a = d.Split(',');
			this.ID = int.Parse(a[0]);
			this.w_hand = float.Parse(a[1], NumberFormatInfo.InvariantInfo);
			this.w_light = float.Parse(a[2], NumberFormatInfo.InvariantInfo);
			this.w_automatic = float.Parse(a[3], NumberFormatInfo.InvariantInfo);
			this.w_sniper = float.Parse(a[4], NumberFormatInfo.InvariantInfo);
			this.w_throwing = float.Parse(a[5], NumberFormatInfo.InvariantInfo);
			this.w_heavy = float.Parse(a[6], NumberFormatInfo.InvariantInfo);
			this.w_shotgun = float.Parse(a[7], NumberFormatInfo.InvariantInfo);
			this.p_xp = float.Parse(a[8], NumberFormatInfo.InvariantInfo);
			this.p_gold = int.Parse(a[9]);
			this.p_dmg = int.Parse(a[10]);
			this.t_type = int.Parse(a[11]);
			this.p_rank = int.Parse(a[12]);
			this.room_c = int.Parse(a[13]);
			this.f_rm = int.Parse(a[14]);
			this.f_bm = int.Parse(a[15]);
		}
		
		//Каждую награду введенную в процентных значениях делим на вспомогательный счетчик
		//приводим ее к нормальному числу
		//Добавляем плюшку за выполнение миссии на проффессионала
		public void SetAwards() {
			// Example: a w_hand of 1500 becomes 0.15. SetAwards is not idempotent; a second call
			// divides again and adds the bonus again.
			this.w_hand /= COUNTER;
			this.w_light /= COUNTER; 
			this.w_automatic /= COUNTER; 
			this.w_sniper /= COUNTER;
			this.w_throwing /= COUNTER;
			this.w_heavy /= COUNTER;
			this.w_shotgun /= COUNTER;
			// The bonus is 20% of the current value, rounded: p_xp 100 becomes 120.
			this.p_xp += (int)Math.Round(this.p_xp * 0.2f);
			// The flat 100 and the 20% share are both taken from the old value: p_dmg 50 becomes
			// 50 + 100 + 10 = 160.
			this.p_dmg += 100 + (int)Math.Round(this.p_dmg * 0.2f);
		}
		
		public int ID;
		public float w_hand;
		public float w_light;
		public float w_automatic;
		public float w_sniper;
		
		public float w_throwing;
		public float w_heavy;
		public float w_shotgun;
		
		public float p_xp;
		public int p_gold;
		public int p_dmg;
		
		public int t_type =-1;
		public int p_rank;
		public int room_c;
		public int f_rm;
		public int f_bm;
	}
}

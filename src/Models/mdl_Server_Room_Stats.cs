/*
 * Holds twelve room counters as six pairs and converts them to and from one comma-separated string
 * in a fixed order.
 */
using UnityEngine;

namespace Models {
	public class mdl_Server_Room_Stats {
		
		public int batle_1x1_count;
		public int batle_1x1_count_start;
		public int batle_2x2_count;
		public int batle_2x2_count_start;
		public int batle_3x3_count;
		public int batle_3x3_count_start;
		public int batle_4x4_count;
		public int batle_4x4_count_start;
		public int batle_12x12_count;
		public int batle_12x12_count_start;
		public int batle_22x22_count;
		public int batle_22x22_count_start;
		
		public mdl_Server_Room_Stats(string data){
			fromStrArray(data);
		}
		
		public mdl_Server_Room_Stats(){
			
		}
		
		/// <summary>
		/// Parts are read by position. For example, "3,1,0,0,0,0,0,0,0,0,2,0" gives batle_1x1_count
		/// 3, batle_1x1_count_start 1 and batle_22x22_count 2. Fewer than twelve parts throws
		/// IndexOutOfRangeException, a non-number throws FormatException, and extra parts are
		/// ignored.
		/// </summary>
		public void fromStrArray(string data){
			string[] ar = data.Split(',');
			batle_1x1_count = int.Parse(ar[0]);
			batle_1x1_count_start = int.Parse(ar[1]);
			batle_2x2_count = int.Parse(ar[2]);
			batle_2x2_count_start = int.Parse(ar[3]);
			batle_3x3_count = int.Parse(ar[4]);
			batle_3x3_count_start = int.Parse(ar[5]);
			batle_4x4_count = int.Parse(ar[6]);
			batle_4x4_count_start = int.Parse(ar[7]);
			batle_12x12_count = int.Parse(ar[8]);
			batle_12x12_count_start = int.Parse(ar[9]);
			batle_22x22_count = int.Parse(ar[10]);
			batle_22x22_count_start = int.Parse(ar[11]);
		}
		
		/// <summary>
		/// The field order here must match the indices in fromStrArray for a round trip.
		/// </summary>
		public string toStrArray(){
			string result = batle_1x1_count+","+
							batle_1x1_count_start+","+
							batle_2x2_count+","+
							batle_2x2_count_start+","+
							batle_3x3_count+","+
							batle_3x3_count_start+","+
							batle_4x4_count+","+
							batle_4x4_count_start+","+
							batle_12x12_count+","+
							batle_12x12_count_start+","+
							batle_22x22_count+","+
							batle_22x22_count_start;
			return result;
		}
	}
}

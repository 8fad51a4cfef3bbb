namespace Models {
	/// <summary>
	/// One row of the rating table: place, player name, team rank points (for the rank badge) and
	/// the value of the rating type shown.
	/// </summary>
	public class mdl_Raiting {
		public int position;
		public string name;
		public int team;
		public int value;
		
		public mdl_Raiting(int position, string name, int team, int value){
			this.position = position;
			this.name = name;
			this.team = team;
			this.value = value;
		}
	}
}

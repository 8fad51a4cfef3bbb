namespace Models {
	/// <summary>
	/// What the local side last showed of one fighter (map ID): whether it is seen, and whether the
	/// fighter under control can shoot it.
	/// </summary>
	public class mdl_Enemy_View {

		public int id;
		public bool isView = false;
		public bool isShoot = false;

		public mdl_Enemy_View(int i){
			id = i;
		}
	}
}

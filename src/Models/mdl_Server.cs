namespace Models {
	/// <summary>
	/// One entry of the server list; isExist is set once a ping of server_host answers.
	/// </summary>
	public class mdl_Server {
		public int id;
		public string server_host;
		public string server_port;
		public string server_name;
		public bool isExist = false;
		
		public mdl_Server(int id, string host, string port, string name){
			this.id = id;
			this.server_host = host;
			this.server_port = port;
			this.server_name = name;
		}
	}
}

using UnityEngine;
using Models;
using System.Collections.Generic;
using Utilit;

namespace Manager
{
    public class ServerManager {
		public static mdl_Server current_server_check; //Выбранный сервер
		public static List<mdl_Server> default_server_list; //Стандартные данные серверов

		/// <summary>
		/// Rebuilds the list on every call, so earlier entries are dropped. Both servers use port
		/// 5055.
		/// </summary>
		public static void Init() {
			// GAME_SERVER_HOST, when set, points every server of the list at that host.
			string host = System.Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
			default_server_list = new List<mdl_Server>();
			default_server_list.Add(new mdl_Server(1, host ?? "game-server.example", "5055", "Main Game Server"));
			default_server_list.Add(new mdl_Server(2, host ?? "test-server.example", "5055", "Test Server"));
		}

		/// <summary>
		/// SQLManagers.Init reads server_host from this, so call this before it.
		/// </summary>
		public static void SetCurrentServer(mdl_Server ms) {
			current_server_check = ms;
		}
    }
}

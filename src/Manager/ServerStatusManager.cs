/*
 * Keeps per-room player counts and a looted-units total in static state, refreshed from a server
 * status message. Init must run first so that the dictionary and the statistic object exist.
 * ReturServerRoomData then overwrites these values and notifies listeners through two events.
 */
using UnityEngine;
using System.Collections.Generic;
using Models;

namespace Manager {
    public class ServerStatusManager {

        public static Dictionary<int, int> serverStat = null;
		public static int farm_out = 0;

        public static void Init() {
            serverStat = new Dictionary<int, int>();
            serverStat.Add(1,0);
            serverStat.Add(2,0);
            serverStat.Add(3,0);
            serverStat.Add(4,0);
            serverStat.Add(5,0);
            serverStat.Add(6, 0);

            msrs = new mdl_Server_Room_Statistic();
        }

        public static event System.EventHandler ServerRoomStatusEvent;

        public static mdl_Server_Room_Statistic msrs;

        /// <summary>
        /// data needs at least seven comma-separated integers. The first six go to keys 1 to 6 and
        /// the seventh to farm_out, so "3,0,2,0,0,1,40" gives a player sum of 6 and farm_out 40.
        /// Fewer fields, or a non-numeric field, throws before any event fires.
        /// </summary>
        public static void ReturServerRoomData (string data, byte[] dt) {
			string[] ss_arrey = data.Split(new char[]{ ',' });

            int num_player = 0;

			serverStat[1] = int.Parse(ss_arrey[0]);
			serverStat[2] = int.Parse(ss_arrey[1]);
			serverStat[3] = int.Parse(ss_arrey[2]);
			serverStat[4] = int.Parse(ss_arrey[3]);
			serverStat[5] = int.Parse(ss_arrey[4]);
			serverStat[6] = int.Parse(ss_arrey[5]);

			farm_out = int.Parse(ss_arrey[6]); // Добыто ед лута

            foreach(int val in ServerStatusManager.serverStat.Values) {
                num_player += val;
            }

            mdl_Server_Room_Statistic ms = new mdl_Server_Room_Statistic(dt);
            msrs = ms;

            // The room event fires after msrs is replaced, so its handlers see the new statistic.
            // The sum event then passes the player total, boxed, as the sender.
            if(ServerRoomStatusEvent!=null)ServerRoomStatusEvent(null, null);

            if(ServerSumStatusEvent!=null)ServerSumStatusEvent(num_player, null);
        } 

        public static event System.EventHandler ServerSumStatusEvent;  

    }
}

/*
 * Reads leaderboard and player profile data straight from a MySQL database through the static
 * Connect string. GetRatingData is a coroutine that fills pnl_Rating.rList one page at a time and
 * raises StatisticLoadEvent when done. GetRatingCount gives the page count, and GetMyRaiting finds
 * the local player's row position. The offline-player lookups resolve a user name to an ID, read
 * the Raiting row and the JSON profile in UserData for that ID, and hand the result to a UI panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Models;
using MySql.Data.MySqlClient;
using Utilit;
using DRADELOR.JSON;
using Manager;

public class SQLManagers : MonoBehaviour {

	public static string Connect = string.Format("server={0};port={1};uid={2};password={3};database={4}", "203.0.113.10", "3306", "game_user", "<password>", "game_db");

	/// <summary>
	/// Column names indexed by the tp argument of the rating methods; a tp outside 0 to 3 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static string[] type_list = new string[] { "best", "team", "alls", "farm" };

	//For Check Server
	public static void Init () {		
		// ServerManager.SetCurrentServer must have run first, because the host comes from
		// current_server_check. Allow User Variables is enabled so that the connector accepts the
		// @n variable in GetMyRaiting.
		Connect = string.Format("server={0};port={1};uid={2};password={3};database={4};Allow User Variables={5}", ServerManager.current_server_check.server_host, "3306", "client_user", "<password>", "game_db", "true");
	}

    //Рейтинг
    public static int GetRatingCount() {
        int res = 0;
        string request = "SELECT COUNT( * ) FROM Raiting";
		MySqlConnection myConnection = new MySqlConnection(Connect);
		myConnection.Open();
		MySqlCommand myCommand = new MySqlCommand(request, myConnection);

		int count = int.Parse(myCommand.ExecuteScalar().ToString());
		myConnection.Close();

        // Ten rows per page, rounded up: 25 rows give 3 pages, and 0 rows give 0.
        res = (int)System.Math.Ceiling(count / 10f);

        return res;
    }

    public static event System.EventHandler StatisticLoadEvent;

    public static System.Collections.IEnumerator GetRatingData(int tp, int page) 
	{		
        // The list is replaced after a 0.5 s delay. Rows are then added one by one with a 0.2 s
        // pause each, so a full page takes about 2.5 s and the panel may read a partial list
        // meanwhile. The connection stays open across these pauses.
        yield return new WaitForSeconds(0.5f);

        pnl_Rating.rList = new List<mdl_Raiting>();

        // page is zero-based, so page 2 reads rows 21 to 30 of the sorted table.
        string Request = "select * from Raiting ORDER BY " + type_list[tp] + " DESC LIMIT " + page * 10  + " , 10";

		MySqlConnection myConnection = new MySqlConnection(Connect);
		MySqlCommand myCommand = new MySqlCommand(Request, myConnection);		
		myConnection.Open();
		MySqlDataReader datareader = myCommand.ExecuteReader();

        // index restarts at 1 on every page, so it gives the position within the page, not the
        // overall rank.
        int index = 1;

		while (datareader.Read()) {
            mdl_Raiting mr = new mdl_Raiting(index, datareader["name"].ToString(), (int)datareader["team"], (int)datareader[type_list[tp]]);
			pnl_Rating.rList.Add(mr);

            index++;

            yield return new WaitForSeconds(0.2f);
		}
		datareader.Close();
		myConnection.Close();

        if(StatisticLoadEvent != null) StatisticLoadEvent(null,null);
	}
    
    //Friends	
    public static void GetNoOnlinePlayer(string name) {
        mdl_Player_On_server pos = new mdl_Player_On_server();
        string Request = "select ID, user_name from Users where user_name=@name";

		MySqlConnection myConnection = new MySqlConnection(Connect);
		MySqlCommand myCommand = new MySqlCommand(Request, myConnection);
		myCommand.Parameters.AddWithValue("@name", name);
		myConnection.Open();
		MySqlDataReader datareader = myCommand.ExecuteReader();

        // Only the first matching row is used, and DateRead runs on its own connection before this
        // reader is closed. If no user matches, a not-found message is shown instead.
        while (datareader.Read()) {
            Debug.Log(datareader["ID"] + " - " + datareader["user_name"]);
            DateRead((int)datareader["ID"]);
            datareader.Close();
            myConnection.Close();
            return;
        }
        datareader.Close();
        myConnection.Close();
        InterfaseManager.ShowServerMsg2("global.no_find_player");
	}

    private static void DateRead(int id) {
       mdl_Player_On_server pos = new mdl_Player_On_server();

        string Request = "select Data from UserData where ID='" + id + "'";
        string Request2 = "select * from Raiting where ID='" + id + "'";
        int all = 0;
        int best = 0;
        int team = 0;
        int rank = 0;
	    int farm = 0;

		MySqlConnection myConnection = new MySqlConnection(Connect);
		MySqlCommand myCommand = new MySqlCommand(Request2, myConnection);
		myConnection.Open();
		MySqlDataReader datareader = myCommand.ExecuteReader();

		// The stats stay 0 when the player has no Raiting row; if there are several rows, the last
		// one wins.
		while (datareader.Read())
		{
            all = int.Parse(datareader["alls"].ToString());
            best = int.Parse(datareader["best"].ToString());
            team = int.Parse(datareader["team"].ToString());
            rank = int.Parse(datareader["rank"].ToString());
			farm = int.Parse(datareader["farm"].ToString());
        }
        // The first reader has to be closed before the second command runs, because a MySQL
        // connection allows only one open reader at a time.
        datareader.Close();

        MySqlCommand myCommand2 = new MySqlCommand(Request, myConnection);
        MySqlDataReader datareader2 = myCommand2.ExecuteReader();

        // Only the first UserData row is parsed, and its PlayerStat object builds the player shown
        // in the friends panel. Without a row, nothing is shown.
        while (datareader2.Read())
        {
            string data2 = datareader2["Data"].ToString();
            JSONObject pData = (JSONObject)new JSONParser(data2).getValue();
            mdl_Player pp = new mdl_Player(pData.getObject("PlayerStat"));

            mdl_Player_On_server pos2 = new mdl_Player_On_server(pp, all, best, team, rank, farm);

            InterfaseManager.ShowPlayers();
            pnl_Friends.ShowOffPlayerDate(pos2);

            datareader2.Close();
            myConnection.Close();
            return;
        }
        datareader2.Close();
        myConnection.Close();
    }

	//Сontrol of the server
	public static void GetNoOnlinePlayerData(string name, pnl_Server_Player ret) {
		mdl_Player_On_server pos = new mdl_Player_On_server();
		string Request = "select ID from Users where user_name=@name";
		
		MySqlConnection myConnection = new MySqlConnection(Connect);
		MySqlCommand myCommand = new MySqlCommand(Request, myConnection);
		myCommand.Parameters.AddWithValue("@name", name);
		myConnection.Open();
		MySqlDataReader datareader = myCommand.ExecuteReader();
		
		// If the name is unknown, ret.pos is left unchanged. If the user exists but has no
		// UserData row, DateRead2 returns null and ret.pos becomes null.
		while (datareader.Read()) {
			pos = DateRead2((int)datareader["ID"]);
			datareader.Close();
			myConnection.Close();
			ret.pos = pos;
			Debug.Log("send player data");
			return;
		}
		datareader.Close();
		myConnection.Close();
	}
	
	private static mdl_Player_On_server DateRead2(int id) {
		mdl_Player_On_server pos = new mdl_Player_On_server();
		
		string Request = "select Data from UserData where ID='" + id + "'";
		string Request2 = "select * from Raiting where ID='" + id + "'";
		int all = 0;
		int best = 0;
		int team = 0;
		int rank = 0;
		int farm = 0;
		
		MySqlConnection myConnection = new MySqlConnection(Connect);
		MySqlCommand myCommand = new MySqlCommand(Request2, myConnection);
		myConnection.Open();
		MySqlDataReader datareader = myCommand.ExecuteReader();
		
		while (datareader.Read())
		{
			all = int.Parse(datareader["alls"].ToString());
			best = int.Parse(datareader["best"].ToString());
			team = int.Parse(datareader["team"].ToString());
			rank = int.Parse(datareader["rank"].ToString());
			farm = int.Parse(datareader["farm"].ToString());
		}
		datareader.Close();
		
		MySqlCommand myCommand2 = new MySqlCommand(Request, myConnection);
		MySqlDataReader datareader2 = myCommand2.ExecuteReader();
		
		while (datareader2.Read())
		{
			string data2 = datareader2["Data"].ToString();
			JSONObject pData = (JSONObject)new JSONParser(data2).getValue();
			mdl_Player pp = new mdl_Player(pData.getObject("PlayerStat"));
			
			mdl_Player_On_server pos2 = new mdl_Player_On_server(pp, all, best, team, rank, farm);
			
			datareader2.Close();
			myConnection.Close();

			return pos2;
		}
		datareader2.Close();
		myConnection.Close();
		
		return null;
	}

    //Rating2
    public static mdl_Raiting GetMyRaiting(int tp, int p_id) {
		// The expression Id=<p_id> yields 1 on the player's own row and 0 elsewhere, while @n
		// numbers the rows in the chosen order, so rownum is the player's position. For example,
		// p_id 42 produces a column named "Id=42", which is then used as the reader key.
		string Request = "set @n:=0; select @n:=@n+1 as rownum, Id="+p_id+", "+type_list[tp]+", team from Raiting order by "+type_list[tp]+" DESC;";

		MySqlConnection myConnection = new MySqlConnection(Connect);
		MySqlCommand myCommand2 = new MySqlCommand(Request, myConnection);
		myConnection.Open();
		MySqlDataReader datareader = myCommand2.ExecuteReader();
		
		// Scans the sorted table until it reaches the flagged row, and returns null when the
		// player has no Raiting row.
		while (datareader.Read())
		{
			Debug.Log(datareader["Id="+p_id]);
			int my_id = int.Parse(datareader["Id="+p_id].ToString());
			if (my_id == 1) {
				mdl_Raiting mr = new mdl_Raiting(int.Parse(datareader["rownum"].ToString()), PlayerManager._PlayerData.name, (int)datareader["team"], (int)datareader[type_list[tp]]);
				datareader.Close();
				myConnection.Close();
				return mr;
			}
		}

		datareader.Close();
		myConnection.Close();
		return null;
    }
}

/*
 * Each test first logs in or seeds MariaDB rows through Sql, then drives the game with Game.Do
 * scripts, in which "reply" lines supply the server's answers, and then reads the labels that
 * result. Raiting rows decide the order of the rating screen. Users, UserData and Raiting rows
 * together make up a player who is not online. xUnit builds a new instance for each test and calls
 * Dispose afterwards, so the rows one test inserts are deleted before the next test.
 */
using System;
using System.IO;
using MySql.Data.MySqlClient;
using Xunit;

/// <summary>The rating screen and the offline player look-ups, against the MariaDB that db/start.sh starts.
/// Rows use the test-only ids 990000–990099 and are removed after each test.</summary>
public class RatingTests : IDisposable
{
	/// <summary>
	/// The player's own id is the first of the test range; offline players use Me + 1 and Me + 2,
	/// which Dispose also deletes.
	/// </summary>
	const int Me = 990000;
	const string IM = "UIRoot/InterfaseManager/";

	static void Sql(string sql, params object[] values)
	{
		using (MySqlConnection c = new MySqlConnection(SQLManagers.Connect))
		{
			MySqlCommand cmd = new MySqlCommand(sql, c);
			for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@" + i, values[i]);
			c.Open();
			cmd.ExecuteNonQuery();
		}
	}

	static void Rating(int id, string name, int alls) { Sql("insert into Raiting (ID, name, alls) values (@0, @1, @2)", id, name, alls); }

	/// <summary>Logged in with the test's own id; the player's data is player.json with the given friends.</summary>
	static void ToLobby(string friends = "")
	{
		// friends is inserted as raw JSON array content, for example "\"rt_friend\"", and only if
		// player.json contains exactly an empty "friendsList":[]; otherwise the file is written
		// unchanged.
		string json = File.ReadAllText(Game.Config("player.json").Substring(1)).Replace("\"friendsList\":[]", "\"friendsList\":[" + friends + "]");
		string file = Path.Combine(Path.GetTempPath(), "rating_player.json");
		File.WriteAllText(file, json);
		Game.ToMenu();
		// LOGIN answers with the id Me, and ON_SERVER passes the temporary file written above as
		// parameter 2, so the client gets the edited player data.
		Game.Do("type Menu/Input tester", "type Menu/Input2 secret", "click Menu/b_Login", "reply LOGIN 1=i:" + Me + " 2=i:0 3=i:1", "wait 0.5",
			"reply ON_SERVER 1=i:1 2=z:@" + file + " 3=s:one 4=s:01.01.2025 12:00:00", "wait 0.5");
	}

	/// <summary>An offline player: Users, UserData (player.json renamed, level 11) and Raiting rows.</summary>
	static void Offline(int id, string name)
	{
		Sql("insert into Users (ID, user_name) values (@0, @1)", id, name);
		// Both replacements need the exact texts "name":"tester" and "level":3, in player.json;
		// the test below expects level 11 at the start of the profile's stat_date.
		string json = File.ReadAllText(Game.Config("player.json").Substring(1)).Replace("\"name\":\"tester\"", "\"name\":\"" + name + "\"").Replace("\"level\":3,", "\"level\":11,");
		Sql("insert into UserData (ID, Data) values (@0, @1)", id, json);
		Sql("insert into Raiting (ID, name, team, best, alls, farm, `rank`) values (@0, @1, 250, 90, 10, 4, 1)", id, name);
	}

	public void Dispose()
	{
		// The range 990000–990099 matches Me to Me + 99, so rows outside the test ids are left
		// alone.
		foreach (string t in new[] { "Raiting", "Users", "UserData" }) Sql("delete from " + t + " where ID between 990000 and 990099");
	}

	[Fact]
	public void RatingShowsAPageOfATypeThePageCountAndTheOwnPlace()
	{
		ToLobby();
		// on top of any other rows: 12 players, the own one third
		for (int i = 1; i <= 12; i++) Rating(Me + i, "r" + i, int.MaxValue - 2 * i);
		Rating(Me, "tester", int.MaxValue - 5);
		Game.Do("click " + IM + "Left_Menu/Buttons/B_Rating", "wait 3", "click " + IM + "Rating/B_Alls", "wait 3");
		// 13 test rows at 10 per page need at least two pages, whatever other rows exist.
		int pages = SQLManagers.GetRatingCount();
		Assert.True(pages >= 2);
		Assert.Equal("1/" + pages, Game.Label(IM + "Rating/PageText"));
		Assert.Equal("3", Game.Label(IM + "Rating/MyPlace/position"));
		Assert.Equal("tester", Game.Label(IM + "Rating/MyPlace/name"));
		var rows = Game.Find(IM + "Rating/Panel/Grid").transform;
		Assert.Equal(10, rows.childCount);
		Assert.Equal("r1", rows.GetChild(0).FindChild("name").GetComponent<UILabel>().text);
		Assert.Equal("tester", rows.GetChild(2).FindChild("name").GetComponent<UILabel>().text);
		Assert.Equal((int.MaxValue - 5).ToString(), rows.GetChild(2).FindChild("value").GetComponent<UILabel>().text);
		Game.Do("click " + IM + "Rating/B_Next", "wait 3");
		Assert.Equal("2/" + pages, Game.Label(IM + "Rating/PageText"));
		// Page 1 holds r1, r2, tester and r3 to r9, which is 10 rows, so page 2 starts with r10 at
		// position 11.
		Assert.Equal("11", rows.GetChild(0).FindChild("position").GetComponent<UILabel>().text);
		Assert.Equal("r10", rows.GetChild(0).FindChild("name").GetComponent<UILabel>().text);
	}

	[Fact]
	public void FindingAnOfflinePlayerShowsTheProfileOrNotFound()
	{
		ToLobby();
		Offline(Me + 1, "rt_offline");
		Game.Do("type " + IM + "PlayerList/Input rt_offline", "click " + IM + "PlayerList/B_Find", "wait 0.5");
		Assert.Equal("rt_offline", Game.Label(IM + "Friends/name"));
		Assert.Equal("[ff0000](Offline)[-]", Game.Label(IM + "Friends/online"));
		Assert.StartsWith("11\n4\n", Game.Label(IM + "Friends/stat_date"));
		// rt_nobody has no rows, so the search must end in the localized not-found push message
		// rather than a profile.
		Game.Do("type " + IM + "PlayerList/Input rt_nobody", "click " + IM + "PlayerList/B_Find", "wait 0.2");
		Assert.Equal(Utilit.Localizer.GetText("global.no_find_player"), Game.Label(IM + "PushMsg/Label"));
	}

	[Fact]
	public void AnOfflineFriendIsListedFromTheDatabase()
	{
		// The friend's name is put into the login data, while its database rows are inserted only
		// after login; the list is read when the friends tab is clicked.
		ToLobby("\"rt_friend\"");
		Offline(Me + 2, "rt_friend");
		Game.Do("click " + IM + "PlayerList/B_Friends", "wait 0.2", "click " + IM + "Friends/B_Friends", "wait 0.5");
		Assert.Equal("rt_friend (Offline)", Game.Label(IM + "Friends/Char/Panel/Grid/pnl_Server_Player(Clone)/Label"));
		Assert.Equal("rt_friend", Game.Label(IM + "Friends/name"));
	}
}

/*
 * Exercises the lobby screen through the Game helpers, with replies named by operation or by
 * numeric code. Panels count as shown at x 0 and hidden at -10000. Results are read from labels,
 * PlayerPrefs keys, SettingManager fields, PlayerManager's dictionaries and the operations
 * recorded as sent. Online fakes an ON_SERVER "all" reply announcing a level-4 player, and Chat
 * fakes a chat reply addressed to tester. Most tests start from Game.ToLobby with
 * configs/player.json.
 */
using System.IO;
using Manager;
using UnityEngine;
using Xunit;

/// <summary>The lobby ("game_menu"): player data, sections, info bar, online list and friends, chat, mail,
/// settings, admin message, rename, log out, server messages.</summary>
public class LobbyTests
{
	const string IM = "UIRoot/InterfaseManager/";

	/// <summary>
	/// Returns the x position of a lobby panel, which tells whether it is shown or hidden.
	/// </summary>
	static float X(string path) { return Game.Find(IM + path).transform.localPosition.x; }

	static void Online(string name, string extra = "")
	{
		// extra is inserted right after the level, so it must start with a comma.
		Game.Do("reply ON_SERVER 1=i:1 2=s:{\"PlayerStat\":{\"name\":\"" + name + "\",\"level\":4" + extra + "}} 3=s:all");
	}

	static void Chat(string name, int type, string msg)
	{
		// msg is placed into the JSON unescaped, so a quote or backslash in it would break the
		// message.
		Game.Do("reply 111 1=s:{\"ChatMsg\":{\"name\":\"" + name + "\",\"type\":" + type + ",\"msg\":\"" + msg +
			"\",\"time\":\"12:00:01\",\"special\":0,\"toName\":\"tester\"}}");
	}

	[Fact]
	public void PlayerDataFillsTheLobbyAndTheListClosesTheLoadingScreen()
	{
		Game.ToLobby();
		// Reaching the lobby sends ON_SERVER exactly twice.
		Assert.Equal(new object[] { 7, -1 }, Game.Sent(ClientServerOprCode.ON_SERVER).ConvertAll(o => o.Parameters[1]).ToArray());
		Assert.Equal("tester (3)   Soldiers - 3/4", Game.Label(IM + "Information/name"));
		Assert.Equal("5000", Game.Label(IM + "Information/rm"));
		Online("bob");
		Game.Do("wait 2.5");
		// After an online player arrives and 2.5 seconds pass, the loading screen moves away and
		// GET_AKCIYE is sent exactly once.
		Assert.Equal(-25000f, X("LoadingScreen"));
		Assert.Single(Game.Sent(ClientServerOprCode.GET_AKCIYE));
		Game.Do("reply GET_AKCIYE 1=i:2", "wait 0.1");
		Assert.Equal("Offer: all shop prices are lowered today!", Game.Label(IM + "PushMsg/Label"));
		// Closing the offer message lets the new-level notice take over the same panel.
		Game.Do("click " + IM + "PushMsg/B_Close", "reply IS_NEW_LVL 1=i:1", "reply SET_CHAR_LIFE 1=i:1 2=i:100", "wait 0.1");
		Assert.Equal("Bravo reached a new level!", Game.Label(IM + "PushMsg/Label"));
	}

	[Fact]
	public void TheMapIsTheFirstScreenThenTheLeftMenuOpensTheBarracks()
	{
		Game.ToMenu();
		Game.Do("type Menu/Input tester", "type Menu/Input2 secret", "click Menu/b_Login", "reply LOGIN 1=i:7 2=i:0 3=i:1", "wait 0.1");
		Assert.Equal(0f, X("Map"));
		Assert.Equal(-10000f, X("Barracks"));
		// After login the map shows first, and the barracks replace it shortly after. The earlier
		// wait of 0.1 must stay short of that switch.
		Game.Do("wait 0.3");
		Assert.Equal(-10000f, X("Map"));
		Assert.Equal(0f, X("Barracks"));
	}

	[Theory]
	[InlineData("B_Shop", "Shop")]
	[InlineData("B_Bank", "Bank")]
	[InlineData("B_Battle", "BattleMenu")]
	[InlineData("B_Upgrade", "Upgrade")]
	[InlineData("B_Rating", "Rating")]
	public void TheLeftMenuSwitchesSections(string button, string panel)
	{
		Game.ToLobby();
		Game.Do("click " + IM + "Left_Menu/Buttons/" + button, "wait 0.1");
		// Each left-menu button shows its own panel and parks the other six at -10000. Barracks
		// then restores the default layout.
		foreach (string p in new[] { "Map", "Barracks", "Shop", "Bank", "BattleMenu", "Upgrade", "Rating" })
			Assert.Equal(p == panel ? 0f : -10000f, X(p));
		Game.Do("click " + IM + "Left_Menu/Buttons/B_Barracks", "wait 0.1");
		Assert.Equal(0f, X("Barracks"));
		Assert.Equal(-10000f, X(panel));
	}

	[Fact]
	public void AMapLocationSetsTheLevelRange()
	{
		Game.ToLobby();
		Game.Do("click " + IM + "Map/Locations/B_Location2");
		Assert.Equal(2, Game.Sent(ClientServerOprCode.CHEAGE_DIAPAZON)[0].Parameters[1]);
		// Location 2 gives range 6–10 and room level 2, which matches the farm tests, where
		// soldier level 6 maps to farm level 2.
		Assert.Equal(new[] { 6, 10 }, InterfaseManager.diapazon);
		Assert.Equal(2, PlayerManager._PlayerData.player_lvl_room);
	}

	[Fact]
	public void TheInfoBarFollowsGoldAndTimeAndOpensItsPopups()
	{
		Game.ToLobby();
		Game.Do("reply 5 1=i:7000 2=i:250", "reply 179 1=s:01.01.2025 13:30:00 2=i:5",
			"reply GET_SERVER_ROOM_STATUS 1=s:2,1,0,0,0,0,3 2=z:11:2|||||| 3:4", "click " + IM + "Information/time");
		Assert.Equal("7000", Game.Label(IM + "Information/rm"));
		Assert.Equal("250", Game.Label(IM + "Information/bm"));
		Assert.Equal("13:30 GMT", Game.Label(IM + "Information/time"));
		Assert.Equal("3", Game.Label(IM + "Information/user"));
		Assert.StartsWith("Server time 13:30 GMT", Game.Label(IM + "Information/InfoPopUp/text"));
		// Closing the first popup and clicking the user icon opens the second popup with the
		// per-room line.
		Game.Do("click " + IM + "Information/InfoPopUp/B_Close", "click " + IM + "Information/user_ico");
		Assert.Equal(-10000f, X("Information/InfoPopUp"));
		Assert.Equal("[ffffff]1 x 1 : [-][54db02]2[-]\n", Game.Label(IM + "Information/InfoPopUp2/text1"));
	}

	[Fact]
	public void TheBasicPremiumIconOpensItsPopup()
	{
		string file = Path.Combine(Path.GetTempPath(), "lobby_premium.json");
		// Game.Config returns "@path", so Substring(1) strips the "@". The copy makes the basic
		// premium active with a later end time.
		File.WriteAllText(file, File.ReadAllText(Game.Config("player.json").Substring(1))
			.Replace("\"curent_basic\":-1,\"curent_basic_time\":\"\"", "\"curent_basic\":1,\"curent_basic_time\":\"02.01.2025 12:00:00\""));
		Game.Login();
		Game.Do("reply ON_SERVER 1=i:1 2=z:@" + file + " 3=s:one 4=s:01.01.2025 12:00:00", "click " + IM + "Information/m_icon_1");
		Assert.Equal("premium_basic", Game.Find(IM + "Information/m_icon_1").GetComponent<UISprite>().spriteName);
		Assert.Equal(0f, X("Information/InfoPopUp"));
		Assert.Equal("Premium Basic", Game.Label(IM + "Information/InfoPopUp/Capt"));
	}

	[Fact]
	public void FriendsListAddsIgnoresAndAnswersRequests()
	{
		Game.ToLobby();
		Online("tester");
		Online("bob", ",\"friendsList\":[\"carol\"]");
		// The search text is upper case, yet it finds "bob".
		Game.Do("type " + IM + "PlayerList/Input BOB", "click " + IM + "PlayerList/B_Find");
		Assert.Equal(0f, X("Friends"));
		Assert.Equal("bob", Game.Label(IM + "Friends/name"));
		Assert.Equal("carol, ", Game.Label(IM + "Friends/friend_txt"));
		Game.Do("click " + IM + "Friends/B_To_Friend", "click " + IM + "Friends/B_To_Ignor");
		Assert.Equal("bob", Game.Sent(ClientServerOprCode.PLAYERR_FRIENDS)[0].Parameters[2]);
		// Ignoring is sent as operation 108 with -1 under key 1.
		Assert.Equal(-1, Game.Sent(108)[0].Parameters[1]);
		Game.Do("reply PLAYERR_FRIENDS 1=s:{\"friendsList\":[\"bob\"]} 5=s:ansv", "reply 107 1=s:{\"ignoreList\":[\"bob\"]}",
			"click " + IM + "Friends/B_Friends");
		Assert.Equal("[bee22d](Online)[-]", Game.Label(IM + "Friends/online"));
		Assert.Equal("Remove friend", Game.Label(IM + "Friends/B_To_Friend/Label"));
		Assert.Equal("Stop ignoring", Game.Label(IM + "Friends/B_To_Ignor/Label"));
		Assert.Equal(1, Game.Find(IM + "Friends/Char/Panel/Grid").transform.childCount);
		// A "try" reply from dave opens the request popup, and Buy answers with dave, 1 and "ans".
		Game.Do("reply PLAYERR_FRIENDS 1=s:dave 5=s:try", "click " + IM + "FrendPopUp/B_Buy");
		Assert.Equal("dave wants to be your friend.", Game.Label(IM + "FrendPopUp/Label"));
		var answer = Game.Sent(ClientServerOprCode.PLAYERR_FRIENDS)[1].Parameters;
		Assert.Equal(new object[] { "dave", 1, "ans" }, new[] { answer[2], answer[3], answer[5] });
	}

	[Fact]
	public void ARemovedPlayerLeavesTheOnlineList()
	{
		Game.ToLobby();
		Online("tester");
		Online("bob");
		Game.Do("click " + IM + "Information/name", "wait 0.1");
		Assert.Equal(2, Game.Find(IM + "Friends/Char/Panel/Grid").transform.childCount);
		// A "remove" reply drops bob from both dictionaries and from the grid, leaving only
		// tester.
		Game.Do("reply ON_SERVER 1=i:1 2=s:bob 3=s:remove", "wait 0.1");
		Assert.False(PlayerManager._OnlinePlayers.ContainsKey("bob"));
		Assert.False(PlayerManager._OnlinePlayersFind.ContainsKey("bob"));
		Assert.Equal("tester (4)", Game.Label(IM + "Friends/Char/Panel/Grid/pnl_Server_Player(Clone)/Label"));
		Assert.Equal(1, Game.Find(IM + "Friends/Char/Panel/Grid").transform.childCount);
	}

	[Fact]
	public void ChatShowsSendsAndKeepsIgnoredNamesOut()
	{
		Game.ToLobby();
		// The lobby entry sends CHAT_MSG with 0, so later sends are read from index 1 on.
		Assert.Equal(0, Game.Sent(ClientServerOprCode.CHAT_MSG)[0].Parameters[1]);
		Online("bob");
		Chat("bob", 0, "hi all");
		Chat("eve", 0, "spam");
		// eve's message arrives before the ignore list, yet it must be missing from the shown
		// text.
		Game.Do("reply 107 1=s:{\"ignoreList\":[\"eve\"]}", "type " + IM + "Chat/Input hello", "click " + IM + "Chat/B_Send", "click " + IM + "Chat/B_1");
		Assert.Equal(1, Game.Sent(ClientServerOprCode.CHAT_MSG)[1].Parameters[1]);
		string text = Game.Label(IM + "Chat/ChatTextPanel/ChatText");
		Assert.Contains("bob[-]: hi all", text);
		Assert.Contains("tester[-]: hello", text);
		Assert.DoesNotContain("spam", text);
		Assert.Contains("bob - 4", Game.Label(IM + "PlayerList/OnServer/PlayerText"));
		// After B_2, incoming messages are not shown.
		Game.Do("click " + IM + "Chat/B_2");
		Chat("bob", 0, "while stopped");
		Assert.DoesNotContain("while stopped", Game.Label(IM + "Chat/ChatTextPanel/ChatText"));
		// Picking bob in the friends grid and choosing private addresses the next message to bob,
		// shown as "tester =>>>bob".
		Game.Do("click " + IM + "Information/name", "click " + IM + "Friends/Char/Panel/Grid/pnl_Server_Player(Clone)",
			"click " + IM + "Friends/B_To_Private", "wait 0.1", "type " + IM + "Chat/Input psst", "click " + IM + "Chat/B_Send");
		Assert.Contains("\"toName\":\"bob\"", (string)Game.Sent(ClientServerOprCode.CHAT_MSG)[2].Parameters[2]);
		Assert.Contains("tester =>>>bob[-]: psst", Game.Label(IM + "Chat/ChatTextPanel/ChatText"));
	}

	[Fact]
	public void EnterInTheChatInputSendsTheMessage()
	{
		Game.ToLobby();
		Game.Do("type " + IM + "Chat/Input hello all", "key Return");
		Assert.Contains("\"msg\":\"hello all\"", (string)Game.Sent(ClientServerOprCode.CHAT_MSG)[1].Parameters[2]);
		// The Return key sends the message and then empties the input.
		Assert.Equal("", Game.Find(IM + "Chat/Input").GetComponent<UIInput>().text);
	}

	[Fact]
	public void MailShowsAllAndNewMailAndMarksRead()
	{
		Game.ToLobby();
		// Reply 2 carries the full mail list and reply 1 a single new mail, so the grid ends with
		// two rows.
		Game.Do("reply MAIL_WORK 1=i:2 2=z:{\"mails_list\":[{\"mail_from_name\":\"Admin\",\"mail_date\":\"d1\",\"mail_desk\":\"Welcome\",\"mail_text\":\"Hi\"}]}",
			"reply MAIL_WORK 1=i:1 2=z:{\"MailMsg\":{\"mail_from_name\":\"bob\",\"mail_date\":\"d2\",\"mail_desk\":\"Yo\",\"mail_text\":\"play?\"}}",
			"wait 0.1", "click " + IM + "Information/mail", "click " + IM + "MailSystem/MailPanel/PanelGrid/B_mail(Clone)");
		Assert.Equal(0f, X("MailSystem"));
		Assert.Equal(2, Game.Find(IM + "MailSystem/MailPanel/PanelGrid").transform.childCount);
		Assert.Equal("Welcome (Admin)", Game.Label(IM + "MailSystem/mailName"));
		// Opening the first row marks only mail d1 as read, in PlayerPrefs.
		Assert.True(PlayerPrefs.HasKey("mail_date_d1"));
		Assert.False(PlayerPrefs.HasKey("mail_date_d2"));
	}

	[Fact]
	public void SettingsApplyAndRevert()
	{
		Game.ToLobby();
		// Turning music off and applying sets the music volume to 0 and closes settings without a
		// message.
		Game.Do("click " + IM + "Left_Menu/Buttons/B_Settings", "click " + IM + "Settings/musik_Checkbox", "wait 0.1", "click " + IM + "Settings/B_Apply");
		Assert.Equal(0f, SettingManager.Curent_Music_Voll);
		Assert.Equal(-10000f, X("Settings"));
		Assert.Equal(-10000f, X("PushMsg"));
		// Choosing "Good" graphics sets quality 3 and shows the settings alert.
		Game.Do("click " + IM + "Left_Menu/Buttons/B_Settings", "click " + IM + "Settings/Popup_Graphics", "click " + IM + "Settings/Drop-down List/Good",
			"click " + IM + "Settings/B_Apply");
		Assert.Equal(3, SettingManager.Curent_Quality);
		Assert.Equal(Utilit.Localizer.GetText("global.setting_alert"), Game.Label(IM + "PushMsg/Label"));
		// Revert undoes the unapplied chat toggle, so the value stays 1 and the box is checked
		// again.
		Game.Do("click " + IM + "Left_Menu/Buttons/B_Settings", "click " + IM + "Settings/chat_Checkbox", "click " + IM + "Settings/B_Revert");
		Assert.Equal(1, SettingManager.Curent_Batle_Chat);
		Assert.True(Game.Find(IM + "Settings/chat_Checkbox").GetComponent<UICheckbox>().isChecked);
	}

	[Fact]
	public void AdminMessageRenameServerMessagesAndLogOut()
	{
		Game.ToLobby();
		Game.Do("click " + IM + "Othe/B_Send_Admin", "type " + IM + "AdminMessagesPopap/Input The shop is broken", "click " + IM + "AdminMessagesPopap/B_Buy");
		Assert.Equal("The shop is broken", Game.Sent(ClientServerOprCode.ADMIN_MSG)[0].Parameters[1]);
		Assert.Equal("Message sent", Game.Label(IM + "PushMsg/Label"));
		// Reply 5 first raises the credits to 20000.
		Game.Do("reply 5 1=i:20000 2=i:100", "click " + IM + "Barracks/Charachter/B_CharMore", "click " + IM + "Barracks/About/B_Set_Name",
			"type " + IM + "Barracks/ChangName/Input Rex", "click " + IM + "Barracks/ChangName/B_Ok");
		var rename = Game.Sent(ClientServerOprCode.NEW_CHAR_NAME)[0].Parameters;
		Assert.Equal(new object[] { 0, "Rex" }, new[] { rename[2], rename[3] });
		// The rename reply sets the first character's name and lowers the credits to 10000.
		Game.Do("reply NEW_CHAR_NAME 1=i:0 2=s:Rex 3=i:10000");
		Assert.Equal("Rex", PlayerManager._PlayerData.characters[0].ch_name);
		Assert.Equal("10000", Game.Label(IM + "Information/rm"));
		// With type 1 the text is shown as given, while with type 2 it is treated as a
		// localization key.
		Game.Do("reply 110 1=s:Restart soon 2=i:1");
		Assert.Equal("Restart soon", Game.Label(IM + "PushMsg/Label"));
		Game.Do("reply 110 1=s:global.admin_msg_send 2=i:2");
		Assert.Equal("Message sent", Game.Label(IM + "PushMsg/Label"));
		// Logging out sends operation 222 with "quit" and loads the "menu" scene.
		Game.Do("click " + IM + "B_UPDown", "click " + IM + "OffMenu/B_Acaunt_Set");
		Assert.Equal("quit", Game.Sent(222)[0].Parameters[1]);
		Assert.Equal("menu", Application.loadedLevelName);
	}
}

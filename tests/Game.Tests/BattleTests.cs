/*
 * Drives the game through battles from the lobby to the end as scripted steps given to Game.Do.
 * The steps click, tap, drag and type on scene paths, wait some seconds, or feed reply and event
 * lines made of a code and numbered parameters with a type letter. After the steps, each test
 * checks the scene, the static game state and what Game.Sent recorded as sent. Every test starts
 * from Game.ToLobby, most of them through ToBattle, whose room holds four fighters that are read
 * by index 0 to 3 from MapManager_v2.objList. Cells are numbered row by row, so on a 30-wide map
 * cell 33 is (1,3), at world x 1, z 3.
 */
using System.Collections.Generic;
using System.Linq;
using Manager;
using TORDATEC;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// Path prefixes for the battle menu (BM) and the in-battle interface (MI), from which most
	/// scene paths here are built.
	/// </summary>
	const string BM = "UIRoot/InterfaseManager/BattleMenu/";
	const string MI = "UIRoot/MainInterfase/";
	/// <summary>
	/// These stats are shared by all four fighters; tests that change capacity or life edit the
	/// room text with string Replace, so the keys must keep this exact order.
	/// </summary>
	const string Chr = "\"ch_level\":3,\"ch_exp\":1,\"ch_sk_life\":100,\"ch_sk_defense\":5,\"ch_sk_moves\":20,\"ch_sk_visibility\":8,\"ch_sk_medication\":10,\"ch_sk_capacity\":100";
	// Own Alpha on cell 33 (1,3) and Bravo on 34, an ally on 35, an enemy on 127 (4,7): five cells from Alpha.
	static readonly string Room = "{\"game_chars\":[" +
		"{\"ch_ID\":0,\"ch_name\":\"Alpha\",\"curentLife\":110," + Chr + ",\"playerTeam\":1,\"cell_position\":33,\"_PlayerName\":\"tester\",\"ch_skill_buy\":{\"skill_moves_lvl\":1,\"skill_life_lvl\":1}}," +
		"{\"ch_ID\":1,\"ch_name\":\"Bravo\",\"curentLife\":100," + Chr + ",\"playerTeam\":1,\"cell_position\":34,\"_PlayerName\":\"tester\"}," +
		"{\"ch_ID\":0,\"ch_name\":\"Mate\",\"curentLife\":100," + Chr + ",\"playerTeam\":1,\"cell_position\":35,\"_PlayerName\":\"friend\"}," +
		"{\"ch_ID\":0,\"ch_name\":\"Foe\",\"curentLife\":100," + Chr + ",\"playerTeam\":2,\"cell_position\":127,\"_PlayerName\":\"enemy\"}]}";

	/// <summary>
	/// Indices follow room order: 0 Alpha, 1 Bravo, 2 Mate, 3 Foe, as the cells checked in
	/// TheRoomAnswerPlacesTheFightersOnTheGrid show.
	/// </summary>
	static GameObject Fighter(int id) { return MapManager_v2.objList[id]; }
	static playerMove Move(int id) { return Fighter(id).GetComponent<playerMove>(); }
	/// <summary>
	/// Filters the sent log by an event code, cast to the byte that Game.Sent takes.
	/// </summary>
	static List<ExitGames.Client.Photon.SentOperation> Sent(ClientEvenOprCode code) { return Game.Sent((byte)code); }
	/// <summary>
	/// Builds an incoming ACTIVITY event whose parameter 1 is the integer 15 and parameter 2 the
	/// activity JSON, the same shape the client sends and the tests parse with mdl_activity.
	/// </summary>
	static string Activity(string json) { return "event ACTIVITY 1=i:15 2=s:" + json; }

	/// <summary>In the lobby with Alpha chosen, the battle found and the room loaded, weapons in hand.</summary>
	static void ToBattle(string room = null, string map = "Map_30_30")
	{
		Game.ToLobby();
		// Each wait lets one answer be handled before the next arrives; the 4-second wait after
		// the room answer comes before the weapon events, which loop over objList and so need the
		// fighters that the room made.
		Game.Do("click UIRoot/InterfaseManager/Left_Menu/Buttons/B_Battle", "wait 0.2",
			"reply FIND_OPONENT 1=s:" + map + " 2=s:0f8fad5b-d9cb-469f-a165-70867728950e", "wait 0.5",
			"reply ZAGRUZKA_COMPLITE_IN_ROOM 1=s:" + (room ?? Room), "wait 4");
		// Bravo (index 1) gets the Pistol and every other fighter the AKM;
		// ShotRangeIsMeasuredCellToCell relies on Alpha holding the AKM.
		for (int i = 0; i < MapManager_v2.objList.Count; i++)
			Game.Do("event CHAR_WEAPON_CHANGE 1=s:" + (i == 1 ? "Pistol" : "AKM") + " 2=i:" + i + " 3=s:0,0,0,0,0,0 4=b:false");
		// The 900 in START_BATTLE becomes MainInterfase.roomTime, which the placement test checks.
		Game.Do("reply START_BATTLE 1=i:900");
	}

	[Fact]
	public void BattleMenuChecksTheSoldiersThenAsksForABattle()
	{
		Game.ToLobby();
		Game.Do("click UIRoot/InterfaseManager/Left_Menu/Buttons/B_Battle", "wait 0.2",
			"reply GET_SERVER_ROOM_STATUS 1=s:3,1,0,0,0,0,5 2=z:11:2,22:1|1212:4|||||3131:1", "wait 0.1");
		// The first value of the status reply, 3, is the in-battle count, and the pair 11:2 fills
		// the c_11 counter.
		Assert.Equal("In battle: 3", Game.Label(BM + "mainScreen/d_1_stat"));
		Assert.Equal("2", Game.Label(BM + "StatCounters/c_11"));
		// With no soldier chosen, B_D_3 only shows the push message, and B_B_1x1 sends no
		// FIND_OPONENT.
		Game.Do("click " + BM + "mainScreen/MainButtons/B_D_3");
		Assert.Equal(Utilit.Localizer.GetText("global.no_char_on_dizn"), Game.Label("UIRoot/InterfaseManager/PushMsg/Label"));
		Game.Do("click " + BM + "LeftMenu/B_B_1x1");
		Assert.Empty(Game.Sent(ClientServerOprCode.FIND_OPONENT));
		// Choosing Alpha is answered by operation 22 listing selectedChars [0]; only then does
		// B_B_1x1 send the chosen soldiers (1 and 0) and FIND_OPONENT with 11, the number that
		// keys the c_11 counter.
		Game.Do("click " + BM + "CharPanel/CharGrid/CharInBatle(Clone)/Select", "reply 22 1=s:{\"selectedChars\":[0]}", "wait 0.1",
			"click " + BM + "LeftMenu/B_B_1x1");
		Assert.Equal(new object[] { 1, 0 }, Game.Sent(ClientServerOprCode.GET_CHECKED_CHARS)[0].Parameters.Values.ToArray());
		Assert.Equal(11, Game.Sent(ClientServerOprCode.FIND_OPONENT).Single().Parameters[1]);
		Assert.True(pnl_FindBattle_PopUp.isBattleFind);
	}

	[Fact]
	public void TheRoomAnswerPlacesTheFightersOnTheGrid()
	{
		ToBattle();
		Assert.Equal("Map_30_30", Application.loadedLevelName);
		// Loading the room is reported twice, with 1 and then 2 as parameter 1.
		Assert.Equal(new object[] { 1, 2 }, Game.Sent(ClientServerOprCode.ZAGRUZKA_COMPLITE_IN_ROOM).Select(o => o.Parameters[1]).ToArray());
		Assert.Equal(new[] { 33, 34, 35, 127 }, MapManager_v2.objList.Values.Select(g => g.GetComponent<playerMove>().cellID).ToArray());
		// Tags follow team and owner: tester's two fighters are Player, the same-team friend is
		// Friends, and team 2 is Enemy.
		Assert.Equal(new[] { "Player", "Player", "Friends", "Enemy" }, MapManager_v2.objList.Values.Select(g => g.tag).ToArray());
		Assert.False(TORDATEC_Main.map_generator.l_map[127].isEmpty);
		// The first character button shows the name with the level from ch_level.
		Assert.Equal("Alpha (3)", Game.Label(MI + "CharPanel/b_t1/Label"));
		Assert.Equal(4, IndicatorController.indicatorList.Count);
		Assert.Equal(900f, MainInterfase.roomTime, 0);
	}

	[Fact]
	public void TurnsComeAndGoWithTheServersAnswers()
	{
		ToBattle();
		// Reply 51 with 1=i:0 2=i:21 gives fighter 0 the turn with 21 move points; the later reply
		// 51 with 1=i:3 gives the turn to the enemy, so canWalk stays false.
		Game.Do("reply 51 1=i:0 2=i:21", "wait 0.1");
		Assert.True(BattleManager.mm2.canWalk);
		Assert.Equal(Utilit.Localizer.GetText("global.turn_you"), MainInterfase.l_turn_now.text);
		// Switching to Bravo only asks the server (CHAR_CHANGE with 1); control moves to fighter 1
		// once the CHAR_CHANGE answer arrives.
		Game.Do("click " + MI + "CharPanel/b_t2");
		Assert.Equal(1, Game.Sent(ClientServerOprCode.CHAR_CHANGE).Single().Parameters[1]);
		Game.Do("reply CHAR_CHANGE 1=i:1 2=i:20", "wait 0.1");
		Assert.Same(Fighter(1), ControlManager.player);
		Game.Do("click " + MI + "b_end_move");
		Assert.Single(Game.Sent(31));
		// After operation 31 ends the move, the SET_CHAR answer takes walking away.
		Game.Do("reply SET_CHAR 1=i:2 2=i:0", "wait 0.1");
		Assert.False(BattleManager.mm2.canWalk);
		// ALL_END_TURN resets Alpha's points to 21 even while fighter 3 holds the turn.
		Game.Do("reply ALL_END_TURN 1=i:0 2=i:21", "reply 51 1=i:3 2=i:20", "wait 0.1");
		Assert.Equal(21, Move(0).newMoves);
		Assert.False(BattleManager.mm2.canWalk);
	}

	[Fact]
	public void MoveIsPreviewedSentAndWalkedByTheEvent()
	{
		ToBattle();
		// The first tap on cell 30 only previews: nothing is sent and four path markers show, one
		// for each of cells 33, 32, 31 and 30.
		Game.Do("reply 51 1=i:0 2=i:21", "wait 0.1", "tap world/MapCell(30)*");
		Assert.Empty(Sent(ClientEvenOprCode.ACTIVITY));
		Assert.Equal(4, MapManager_v2.patchsideModel.Count);
		Game.Do("tap world/MapCell(30)*");
		mdl_activity sent = new mdl_activity((DRADELOR.JSON.JSONObject)new DRADELOR.JSON.JSONParser((string)Sent(ClientEvenOprCode.ACTIVITY).Single().Parameters[1]).getValue());
		// The path is sent from start to target, from 33 down to 30 along row 1.
		Assert.Equal(new List<int> { 33, 32, 31, 30 }, sent.patch);
		// the turn given again before the walk: one more tap on the same cell only previews
		Game.Do("reply CHAR_CHANGE 1=i:0 2=i:21", "wait 0.1", "tap world/MapCell(30)*");
		Assert.Single(Sent(ClientEvenOprCode.ACTIVITY));
		Game.Do(Activity("{\"activ\":\"move\",\"cell\":30,\"client\":0,\"sound\":\"\",\"target\":\"p\",\"patch\":[33,32,31,30]}"), "wait 3");
		// Walking three cells from 33 to 30 costs three of the 21 points, leaving 18, and frees
		// cell 33.
		Assert.Equal(30, Move(0).cellID);
		Assert.True(TORDATEC_Main.map_generator.l_map[33].isEmpty);
		Assert.Equal(18, Move(0).newMoves);
		Assert.Single(Game.Sent(32));
	}

	[Fact]
	public void ShotIsSentOnTheSecondTapAndTheEventWoundsThenKills()
	{
		ToBattle();
		// The first tap on the enemy model only selects fighter 3 as the target; the second tap
		// sends the shot.
		Game.Do("reply 51 1=i:0 2=i:21", "wait 0.1", "tap Player3(Clone)#4/Player");
		Assert.Equal(3, ControlManager.check_char_to_shoot);
		Game.Do("tap Player3(Clone)#4/Player");
		Assert.Contains("\"activ\":\"shoot\",\"cell\":0,\"client\":3", (string)Sent(ClientEvenOprCode.ACTIVITY).Single().Parameters[1]);
		// The activity's patch carries the damage: 30 takes Foe from 100 to 70, and 80 more kills
		// it and frees its cell 127.
		Game.Do(Activity("{\"activ\":\"shoot\",\"cell\":0,\"client\":3,\"sound\":\"Assault_Rifle\",\"target\":\"p\",\"patch\":[30]}"), "wait 3");
		Assert.Equal(70, Move(3).chr.curentLife);
		Assert.False(Move(3).isDie);
		Game.Do(Activity("{\"activ\":\"shoot\",\"cell\":0,\"client\":3,\"sound\":\"Assault_Rifle\",\"target\":\"p\",\"patch\":[80]}"), "wait 3");
		Assert.True(Move(3).isDie);
		Assert.True(TORDATEC_Main.map_generator.l_map[127].isEmpty);
		// The log is read after b_battle switches the chat to the battle channel.
		Game.Do("click " + MI + "BattleChat/b_battle");
		Assert.Contains("Alpha hits Foe for 80", Game.Label(MI + "BattleChat/l_chat/Label"));
	}

	[Fact]
	public void AShotNeedsTheMovePointsOfTheWeapon()
	{
		ToBattle();
		// With only 3 move points, neither tap sends a shot.
		Game.Do("reply 51 1=i:0 2=i:3", "wait 0.1", "tap Player3(Clone)#4/Player", "tap Player3(Clone)#4/Player");
		Assert.Empty(Sent(ClientEvenOprCode.ACTIVITY));
	}

	[Fact]
	public void MarkWeaponChangeAndStopMoveReachTheMap()
	{
		ToBattle();
		Game.Do("reply 51 1=i:0 2=i:21", "wait 0.1", "click " + MI + "b_cheng_weapon");
		// Changing weapon sends CHAR_WEAPON_CHANGE for fighter 0 and costs 2 points, taking 21 to
		// 19.
		Assert.Equal(0, Game.Sent(ClientServerOprCode.CHAR_WEAPON_CHANGE).Single().Parameters[1]);
		Assert.Equal(19, Move(0).newMoves);
		// b_mark arms marking, so the next cell tap sends SET_MARK with cell 40 instead of a move.
		Game.Do("click " + MI + "b_mark", "tap world/MapCell(40)*");
		Assert.Equal(40, Sent(ClientEvenOprCode.SET_MARK).Single().Parameters[1]);
		// The SET_MARK event places tester's mark on cell 40, which is (1,10), so at world
		// (1,0,10); STOP_MOVE_EVENT puts fighter 1 on cell 36 with 5 points.
		Game.Do("event SET_MARK 1=i:40 2=s:tester", "event STOP_MOVE_EVENT 1=i:1 2=i:5 3=i:36", "wait 0.1");
		Assert.Equal(new Vector3(1, 0, 10), MapManager_v2.mark_dick["tester"].transform.position);
		Assert.Equal(36, Move(1).cellID);
		Assert.Equal(5, Move(1).newMoves);
	}

	[Fact]
	public void ADropIsOpenedNearByCommittedAndEmptied()
	{
		ToBattle();
		// A DROP event puts a Drop object on the map; tapping it opens the inventory panel, which
		// is shown by moving it to local zero.
		Game.Do("reply 51 1=i:0 2=i:21", "event DROP 1=i:20 2=i:2 3=s:{\"allPlayerItems\":[{\"id\":202,\"amount\":10,\"location\":\"-1,none\"}]} 4=i:1",
			"wait 0.5", "tap Drop(Clone)");
		Assert.Equal(Vector3.zero, Game.Find(MI + "Inventar").transform.localPosition);
		// Closing the panel commits the take with GET_ITEM_FROM_ENEMI, whose parameters 1, 4 and 5
		// are 0, 1 and 1.
		Game.Do("click " + MI + "Inventar/b_Close");
		var commit = Game.Sent(ClientServerOprCode.GET_ITEM_FROM_ENEMI).Single().Parameters;
		Assert.Equal(new object[] { 0, 1, 1 }, new[] { commit[1], commit[4], commit[5] });
		// The answer replaces the player's items (item 202 becomes 40), and DROP_OUT with an empty
		// item list removes the drop.
		Game.Do("reply GET_ITEM_FROM_ENEMI 1=s:{\"allPlayerItems\":[{\"id\":202,\"amount\":40,\"location\":\"0,inventory\"},{\"id\":102,\"amount\":1,\"location\":\"0,left\"}]} 2=i:15",
			"event DROP_OUT 1=i:15 2=i:2 3=s:{\"allPlayerItems\":[]} 4=i:1", "wait 0.1");
		Assert.Equal(40, PlayerManager._PlayerData.allPlayerItems.Single(i => i.id == 202).amount);
		Assert.Empty(MapManager_v2.dropList);
	}

	[Fact]
	public void BattleChatSendsAndShowsByChannel()
	{
		ToBattle();
		// b_team picks channel 1, which is sent with the typed text.
		Game.Do("click " + MI + "BattleChat/b_team", "type " + MI + "BattleChat/Input hello team", "click " + MI + "BattleChat/b_Send");
		Assert.Equal(new object[] { 1, "hello team" }, Game.Sent(ClientServerOprCode.BATTLE_CHAT_MSG).Single().Parameters.Values.ToArray());
		// Of the two incoming messages, only the one on channel 1 is written to the team view.
		Game.Do("event CHAT_MSG 1=i:1 2=s:tester 3=s:hello team", "event CHAT_MSG 1=i:0 2=s:enemy 3=s:hi all", "wait 0.1");
		Assert.Equal("[ffff0e]tester: hello team[-]\n", Game.Label(MI + "BattleChat/l_chat/Label"));
	}

	[Fact]
	public void TheEndShowsTheAwardsAndLeavesForTheLobby()
	{
		ToBattle();
		// The awards answer comes before END_BAHLE with end; the 1.5 s wait lets the Awards panel
		// reach local zero and list Alpha's icon.
		Game.Do("reply AWARD_FROM_BATTLE 1=s:0,120,0,300,0,0,0,0,150,40,230,1,2,1,0,0", "event END_BAHLE 1=s:end", "wait 1.5");
		Assert.Equal(Vector3.zero, Game.Find(MI + "Awards").transform.localPosition);
		Assert.Equal(Utilit.Localizer.GetText("global.game_win"), Game.Label(MI + "Awards/game_result"));
		Assert.Equal("Alpha", Game.Label(MI + "Awards/awpanel/awIcon(Clone)/Name"));
		// After a finished battle, leaving sends END_BATTLE, and game_menu loads only on the
		// END_BATTLE event.
		Game.Do("click " + MI + "Awards/b_EndBattle");
		Assert.Single(Game.Sent(ClientServerOprCode.END_BATTLE));
		Game.Do("event END_BATTLE 1=i:1", "wait 0.1");
		Assert.Equal("game_menu", Application.loadedLevelName);
	}

	[Fact]
	public void FleeingSendsExitAndLeavesWithoutAsking()
	{
		ToBattle();
		// Exit from the settings menu sends EXIT_BATTLE; after END_BAHLE with run, b_EndBattle
		// loads game_menu without sending END_BATTLE.
		Game.Do("click " + MI + "b_settings", "click " + MI + "OffMenu/B_Exit");
		Assert.Single(Game.Sent(ClientServerOprCode.EXIT_BATTLE));
		Game.Do("event END_BAHLE 1=s:run", "wait 1.5", "click " + MI + "Awards/b_EndBattle", "wait 0.1");
		Assert.Empty(Game.Sent(ClientServerOprCode.END_BATTLE));
		Assert.Equal("game_menu", Application.loadedLevelName);
	}

	[Fact]
	public void PathSearchGoesRoundABlockedCell()
	{
		ToBattle();
		TORDATEC_Map_Generate map = TORDATEC_Main.map_generator;
		// Cells 93 and 97 are (3,3) and (3,7); the straight path is listed from the target back to
		// the start.
		Assert.Equal(new List<int> { 97, 96, 95, 94, 93 }, map.GetPath(93, 97));
		map.l_map[95].isEmpty = false; // (3,5), on the straight way from (3,3) to (3,7)
		// Only the ends and the absence of 95 are checked, so the detour may pass on either side.
		List<int> round = map.GetPath(93, 97);
		Assert.Equal(97, round[0]);
		Assert.Equal(93, round[round.Count - 1]);
		Assert.DoesNotContain(95, round);
	}

	[Theory]
	[InlineData(127, true, 5)]   // (4,7): five cells, in the AKM's range 1..10
	[InlineData(333, true, 10)]  // (11,3): the far end of the range
	[InlineData(363, false, 0)]  // (12,3): one cell beyond it
	public void ShotRangeIsMeasuredCellToCell(int enemyCell, bool can, int dist)
	{
		ToBattle();
		Game.Do("reply 51 1=i:0 2=i:21", "wait 0.1");
		// Only the enemy's cellID is changed, and Alpha stays on 33 (1,3); 127 (4,7) is 3 and 4
		// away, which gives 5, while 363 is 11 away and reports 0.
		Move(3).cellID = enemyCell;
		int d = 0;
		Assert.Equal(can, ControlManager.CanShoot(Fighter(3), ref d));
		Assert.Equal(dist, d);
	}

	[Theory]
	[InlineData(0, 0, 100, "1000", 0)]   // the day's first trainings cost credits
	[InlineData(5, 1, 100, "3", 1)]      // past the fourth, gold
	[InlineData(5, 1, 2, null, 0)]       // and without 3 gold there is none
	[InlineData(5, -1, 2, "1000", 0)]    // a new day starts the count again
	public void TrainingFeeFollowsTheDaysCount(int count, int dateInDays, int gold, string cost, int payInGold)
	{
		Game.ToLobby();
		// Today's training count and its date are kept in PlayerPrefs, where the fee logic reads
		// them.
		PlayerPrefs.SetInt("Curent_Credit_Trening", count);
		// dateInDays shifts the stored date: -1 makes it yesterday, so the count starts again,
		// while +1 keeps the count.
		PlayerPrefs.SetString("Curent_Date", System.DateTime.Now.AddDays(dateInDays).ToString());
		PlayerManager._PlayerData.gold = gold;
		Game.Do("click UIRoot/InterfaseManager/Left_Menu/Buttons/B_Battle", "wait 0.1", "click " + BM + "mainScreen/MainButtons/Trening",
			"click " + BM + "CharPanel/CharGrid/CharInBatle(Clone)/Select", "reply 22 1=s:{\"selectedChars\":[0]}", "wait 0.1",
			"click " + BM + "TrenningMenu/B_B_99x99");
		// With too little gold, the push message shows and the training popup stays off screen
		// (its x is not 0).
		if (cost == null)
		{
			Assert.Equal(Utilit.Localizer.GetText("global.no_money_fo_this"), Game.Label("UIRoot/InterfaseManager/PushMsg/Label"));
			Assert.NotEqual(0f, Game.Find(BM + "TrenningPopUp").transform.localPosition.x);
			return;
		}
		Assert.Contains(cost, Game.Label(BM + "TrenningPopUp/Label"));
		Game.Do("click " + BM + "TrenningPopUp/B_Ok");
		var find = Game.Sent(ClientServerOprCode.FIND_OPONENT).Single();
		// FIND_OPONENT carries 9999, then 1 when paid in gold or 0 when paid in credits.
		Assert.Equal(new object[] { 9999, payInGold }, find.Parameters.Values.ToArray());
		// The counter rises by one or restarts at 1: 5 becomes 6, and 5 with yesterday's date
		// becomes 1.
		Assert.Equal(dateInDays < 0 ? 1 : count + 1, pnl_button_trnning.Curent_Credit_Trening);
	}

	[Fact]
	public void TrainingEndsWhenTheLastTargetIsDown()
	{
		// Alpha stands alone on cell 247 of TrenningZone, which holds three targets on cells 310,
		// 368 and 252.
		ToBattle("{\"game_chars\":[{\"ch_ID\":0,\"ch_name\":\"Alpha\",\"curentLife\":110," + Chr + ",\"playerTeam\":1,\"cell_position\":247,\"_PlayerName\":\"tester\"}]}", "TrenningZone");
		Assert.Equal(new[] { 310, 368, 252 }, BattleManager.mm2.target_list.Select(t => t.GetComponent<Training_Target>().cellID).ToArray());
		Game.Do("reply 51 1=i:0 2=i:21", "wait 0.1", "tap world/Target1");
		Assert.Contains("\"activ\":\"shoot\",\"cell\":0,\"client\":0,\"sound\":\"Assault_Rifle\",\"target\":\"t\"", (string)Sent(ClientEvenOprCode.ACTIVITY).Single().Parameters[1]);
		// 400 damage brings Target1 to 0 life, yet the training does not end while other targets
		// stand.
		Game.Do(Activity("{\"activ\":\"shoot\",\"cell\":0,\"client\":0,\"sound\":\"\",\"target\":\"t\",\"patch\":[400]}"), "wait 3");
		Assert.Equal(0, Game.Find("world/Target1").GetComponent<Training_Target>().t_life);
		Assert.Empty(Game.Sent(ClientServerOprCode.END_TRENING));
		Game.Do(Activity("{\"activ\":\"explo\",\"cell\":0,\"client\":310,\"sound\":\"\",\"target\":\"t\",\"patch\":[400,1,390,2]}"), "wait 3");
		Assert.Empty(Game.Sent(ClientServerOprCode.END_TRENING));
		// Only after the second explosion is END_TRENING sent, and only once.
		Game.Do(Activity("{\"activ\":\"explo\",\"cell\":0,\"client\":310,\"sound\":\"\",\"target\":\"t\",\"patch\":[10,2]}"), "wait 3");
		Assert.Single(Game.Sent(ClientServerOprCode.END_TRENING));
		// Exiting a training sends END_TRENING again instead of EXIT_BATTLE.
		Game.Do("click " + MI + "b_settings", "click " + MI + "OffMenu/B_Exit");
		Assert.Equal(2, Game.Sent(ClientServerOprCode.END_TRENING).Count);
		Assert.Empty(Game.Sent(ClientServerOprCode.EXIT_BATTLE));
	}

	[Fact]
	public void TheSniperSpotsTheEnemiesNearACell()
	{
		ToBattle();
		// The left-hand item becomes id 121 and the weapon M24 so that b_special_move arms the
		// special action.
		PlayerManager._PlayerData.allPlayerItems.Single(i => i.location == "0,left").id = 121;
		Game.Do("event CHAR_WEAPON_CHANGE 1=s:M24 2=i:0 3=s:0,0,0,0,0,0 4=b:false", "reply 51 1=i:0 2=i:21", "wait 0.1", "click " + MI + "b_special_move");
		Assert.True(ControlManager.isSpecial);
		// Tapping cell 126 sends a show activity with the cell as client and patch [3], the enemy
		// fighter on 127 next to it, and disarms the special action.
		Game.Do("tap world/MapCell(126)*");
		mdl_activity sent = new mdl_activity((DRADELOR.JSON.JSONObject)new DRADELOR.JSON.JSONParser((string)Sent(ClientEvenOprCode.ACTIVITY).Single().Parameters[1]).getValue());
		Assert.Equal(new object[] { "show", 0, 126 }, new object[] { sent.activ, sent.cell, sent.client });
		Assert.Equal(new List<int> { 3 }, sent.patch);
		Assert.False(ControlManager.isSpecial);
		// The answering event reveals fighter 3 (isShowNow) and sends operation 32 once.
		Game.Do(Activity("{\"activ\":\"show\",\"cell\":0,\"client\":126,\"sound\":\"Sniper_Rifle\",\"target\":\"p\",\"patch\":[3]}"), "wait 0.5");
		Assert.True(Fighter(3).GetComponent<PlayerView>().isShowNow);
		Assert.Single(Game.Sent(32));
	}

	[Theory]
	[InlineData(70, 100)]
	[InlineData(95, 110)]
	[InlineData(110, 110)]
	public void AMedkitDroppedOnTheInventorySendsMedicalAndTheEventHeals(int life, int healed)
	{
		// The event heals by 30 up to the 110 maximum: 70 becomes 100, 95 becomes 125 capped at
		// 110, and 110 stays.
		ToBattle(Room.Replace("\"curentLife\":110", "\"curentLife\":" + life));
		// b_give opens the inventory; dropping the medkit on the grid sends MEDICAL with id 401,
		// but only while life is below 110.
		Game.Do("reply 51 1=i:0 2=i:21", "wait 0.1", "click " + MI + "b_give", "wait 0.1",
			"drag " + MI + "Inventar/InventarPnl/inventarGrid/ItemOnBattle(Clone)#2 " + MI + "Inventar/InventarPnl/inventarGrid", "click " + MI + "Inventar/b_Close");
		Assert.Equal(life < 110 ? new object[] { 401 } : new object[0], Game.Sent(ClientServerOprCode.MEDICAL).Select(o => o.Parameters[1]).ToArray());
		Game.Do("event MEDICAL 1=i:18 2=i:30 3=i:0 4=i:401", "wait 0.1");
		Assert.Equal(healed + " / 110", Game.Label(MI + "CharPanel/b_t1/lifeText"));
		// The first value of the MEDICAL event, 18, becomes Alpha's move points.
		Assert.Equal(18, Move(0).newMoves);
	}

	[Fact]
	public void TipsHelpAndTheMinimapFollowTheBattle()
	{
		ToBattle();
		Game.Do("wait 0.1");
		// At the start, the help texture shows with alpha 1 and the tips at local x 0; the first
		// map tap hides both, and b_help shows the help again.
		UITexture help = Game.Find(MI + "HelpTutorial").GetComponent<UITexture>();
		Assert.Equal(1f, help.color.a);
		Assert.Equal(0f, Game.Find(MI + "Tips").transform.localPosition.x);
		Game.Do("reply 51 1=i:0 2=i:21", "wait 0.1", "tap world/MapCell(30)*", "wait 0.1");
		Assert.Equal(0f, help.color.a);
		Assert.NotEqual(0f, Game.Find(MI + "Tips").transform.localPosition.x);
		Game.Do("click " + MI + "b_help", "wait 0.1");
		Assert.Equal(1f, help.color.a);
		// Minimap markers sit five units per cell: Alpha at (1,3) goes to (5,15) and Foe at (4,7)
		// to (20,35), green for own and red for enemy.
		Assert.Equal(new[] { new Vector2(5, 15), new Vector2(20, 35) }, new[] { 1, 4 }.Select(i =>
			(Vector2)Game.Find(MI + "MiniMap/MiniMapPlayer(Clone)#" + i).transform.localPosition).ToArray());
		Assert.Equal(new[] { Color.green, Color.red }, new[] { 1, 4 }.Select(i => Game.Find(MI + "MiniMap/MiniMapPlayer(Clone)#" + i).GetComponent<UISprite>().color).ToArray());
	}

	/// <summary>Entering, a fighter's move points are its moves and moves skill less the overload of its load (45 here).</summary>
	[Theory]
	[InlineData(100, 21)]
	[InlineData(80, 18)]
	[InlineData(60, 15)]
	[InlineData(49, 12)]
	public void MovePointsOnEnteringLoseTheOverload(int capacity, int moves)
	{
		// The Replace changes only Alpha's entry, since the matched text includes its team and
		// cell 33.
		ToBattle(Room.Replace("\"ch_sk_capacity\":100,\"playerTeam\":1,\"cell_position\":33", "\"ch_sk_capacity\":" + capacity + ",\"playerTeam\":1,\"cell_position\":33"));
		Assert.Equal(moves, Move(0).newMoves);
		// The label shows the current points over the unreduced 21.
		Assert.Equal(moves + "/21", Game.Label(MI + "CharPanel/b_t1/points"));
	}

	[Fact]
	public void TheMapsNameGivesTheGridItsSize()
	{
		// Map_26_26 gives 26 x 26 = 676 cells; the last one, 675, is (25,25), and Alpha's cell 33
		// is 1*26+7, which puts Alpha at (1,0,7).
		ToBattle(map: "Map_26_26");
		Assert.Equal(676, TORDATEC_Main.map_generator.l_map.Count);
		Assert.Equal(new Vector3(25, 0, 25), TORDATEC_Main.map_generator.l_map[675].GO.transform.position);
		Assert.Equal(new Vector3(1, 0, 7), Fighter(0).transform.position);
	}

	[Fact]
	public void AmmunitionTakenFromADropGoesIntoTheBackpackByTheCount()
	{
		ToBattle();
		// Dragging the drop's 25 rounds of item 202 opens ItemCount, and three presses of
		// B_Pluse_h1 reach 25/25, all that the drop holds.
		Game.Do("reply 51 1=i:0 2=i:21", "event DROP 1=i:20 2=i:2 3=s:{\"allPlayerItems\":[{\"id\":202,\"amount\":25,\"location\":\"2,inventory\"}]} 4=i:7",
			"wait 0.5", "tap Drop(Clone)", "drag " + MI + "Drop/outGrid/ItemOnBattle(Clone) " + MI + "Inventar/InventarPnl/inventarGrid",
			"click " + MI + "ItemCount/B_Pluse_h1", "click " + MI + "ItemCount/B_Pluse_h1", "click " + MI + "ItemCount/B_Pluse_h1");
		Assert.Equal("25/25", Game.Label(MI + "ItemCount/Count"));
		Game.Do("click " + MI + "ItemCount/B_Add1", "click " + MI + "ItemCount/B_Minus_h1", "click " + MI + "ItemCount/B_Add", "click " + MI + "Inventar/b_Close");
		// The commit lists what stays in the drop (parameter 2, one round) and what the backpack
		// then holds (parameter 3, 54 rounds).
		var moved = Game.Sent(ClientServerOprCode.GET_ITEM_FROM_ENEMI).Single().Parameters;
		Assert.Contains("{\"id\":202,\"amount\":1,\"location\":\"2,inventory\"}", (string)moved[2]);
		Assert.Contains("{\"id\":202,\"amount\":54,\"location\":\"0,inventory\"}", (string)moved[3]);
	}

	[Fact]
	public void AWeaponTakenFromADropJoinsTheBackpack()
	{
		ToBattle();
		// A single weapon, id 101, opens no count: it moves from the drop's location 2,inventory
		// to 0,inventory.
		Game.Do("reply 51 1=i:0 2=i:21", "event DROP 1=i:20 2=i:2 3=s:{\"allPlayerItems\":[{\"id\":101,\"amount\":1,\"location\":\"2,inventory\"}]} 4=i:7",
			"wait 0.5", "tap Drop(Clone)", "drag " + MI + "Drop/outGrid/ItemOnBattle(Clone) " + MI + "Inventar/InventarPnl/inventarGrid", "click " + MI + "Inventar/b_Close");
		Assert.Contains("{\"id\":101,\"amount\":1,\"location\":\"0,inventory\"}", (string)Game.Sent(ClientServerOprCode.GET_ITEM_FROM_ENEMI).Single().Parameters[3]);
	}
}

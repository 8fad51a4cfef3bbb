/*
 * Drives the farm end to end through typed commands and faked server replies. It covers buying the
 * farm, the FarmMap screen filled from a farm data answer, building purchases, the level-up and
 * cash-out popups with their requirement texts, and the mapping from soldier level to farm level.
 * It also covers farm battle requests and the battle menu's farm tab. ToLobby writes a temporary
 * copy of player.json with chosen soldier levels and farm ownership and answers ON_SERVER with it.
 * ToFarm adds the farm data answer and clicks the farm button. Results are read from labels,
 * collider states, panel positions and the operations recorded as sent.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Manager;
using UnityEngine;
using Xunit;

/// <summary>The farm: buying it, the farm screen ("FarmMap"), buildings, level up, cash-out, the farm battle
/// request and the battle menu's farm tab.</summary>
public class FarmTests
{
	/// <summary>
	/// Path prefix of the lobby's panels.
	/// </summary>
	const string IM = "UIRoot/InterfaseManager/";
	/// <summary>
	/// Path prefix of the farm screen's widgets.
	/// </summary>
	const string F = "UIRoot/FarmInterfase/";

	/// <summary>The farm data answer (PlayerFarm of mdl_Farm): a level 1 farm with 1200 credits and 3 gold to
	/// collect, only the main building built; changes as "key:value,…".</summary>
	static string FarmData(string changes)
	{
		string data = "farm_lvl:1,farm_gate_type:0,farm_gate_action:0,farm_produce_g:1200,farm_produce_r:3,farm_b_main:1," +
			"farm_b_Out_1:0,farm_b_Out_2:0,farm_b_Out_Gate_1:0,farm_b_Out_Gate_2:0,farm_b_Angar:0,farm_b_Gate:0,farm_b_Tower:0," +
			"farm_b_Wall:0,isDoorOpen:0,nextInsideTime:0";
		// Each "key:value" change replaces that key's default through a regex on "key:digits". For
		// example, "farm_b_Tower:2" turns "farm_b_Tower:0" into "farm_b_Tower:2". A key that is
		// absent from the defaults matches nothing and is ignored.
		foreach (string c in changes.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
			data = Regex.Replace(data, c.Split(':')[0] + ":\\d+", c);
		// Wraps every "name:" in quotes, giving {"PlayerFarm":{"farm_lvl":1,…}} with the values
		// left as bare numbers.
		return "{\"PlayerFarm\":{" + Regex.Replace(data, "(\\w+):", "\"$1\":") + "}}";
	}

	/// <summary>The lobby with configs/player.json's player, its soldiers at the given levels.</summary>
	static void ToLobby(string levels = "3,2,1", int farm = 0)
	{
		string[] lvl = levels.Split(',');
		int n = 0;
		// The n-th "ch_level" in player.json takes the n-th entry of levels. The list therefore
		// needs at least as many entries as the file has ch_level fields, or lvl[n++] throws.
		string json = Regex.Replace(File.ReadAllText(Path.Combine(Game.Configs, "player.json")), "\"ch_level\":\\d+", m => "\"ch_level\":" + lvl[n++]);
		string file = Path.GetTempFileName();
		// The replace only hits the exact text "isFarmBuy":0. Passing 1 makes the player own the
		// farm.
		File.WriteAllText(file, json.Replace("\"isFarmBuy\":0", "\"isFarmBuy\":" + farm));
		Game.Login();
		// Answers ON_SERVER with the temporary file through the "z:@path" form, as Game.ToLobby
		// does with the shared file. The file is deleted only after the reply and its wait have
		// run.
		Game.Do("reply ON_SERVER 1=i:1 2=z:@" + file + " 3=s:one 4=s:01.01.2025 12:00:00", "wait 0.5");
		File.Delete(file);
	}

	/// <summary>On the farm screen, with the farm data answered.</summary>
	static void ToFarm(string levels = "3,2,1", string farm = "")
	{
		ToLobby(levels, 1);
		// The farm data answer is given before the click, because owning the farm alone does not
		// open FarmMap.
		Game.Do("reply FARM_OPERATIONS 1=s:farm_data_load 2=s:" + FarmData(farm), "click " + IM + "Left_Menu/Buttons/B_Farm", "wait 0.5");
	}

	/// <summary>
	/// Returns the parameter under key (1 by default) of the most recent operation sent with code
	/// op. LINQ's Last throws if no such operation was sent.
	/// </summary>
	static object LastSent(ClientServerOprCode op, byte key = 1) { return Game.Sent(op).Last().Parameters[key]; }
	/// <summary>
	/// A button's Collider being enabled is how these tests tell that it can be clicked.
	/// </summary>
	static bool Enabled(string path) { return Game.Find(path).GetComponent<Collider>().enabled; }

	[Fact]
	public void BuyingTheFarmFromTheLeftMenuAsksForItsData()
	{
		ToLobby();
		Game.Do("click " + IM + "Left_Menu/Buttons/B_Farm");
		// Without isFarmBuy, the farm button opens the buy popup instead of the farm.
		Assert.Equal("Buy a farm for 30 gold?", Game.Label(IM + "Left_Menu/FarmBuyPopap/Label"));
		Game.Do("click " + IM + "Left_Menu/FarmBuyPopap/B_Buy");
		Assert.Equal("buy_farm", LastSent(ClientServerOprCode.FARM_OPERATIONS));
		Game.Do("reply FARM_OPERATIONS 1=s:buy_farm 2=i:70", "wait 0.1");
		// After the buy_farm reply, the client asks for farm_data_load on its own, and the reply's
		// 70 appears as the gold count.
		Assert.Equal("farm_data_load", LastSent(ClientServerOprCode.FARM_OPERATIONS));
		Assert.Equal("70", Game.Label(IM + "Information/bm"));
		// Only once the data answer has arrived does the farm button load FarmMap.
		Game.Do("reply FARM_OPERATIONS 1=s:farm_data_load 2=s:" + FarmData(""), "click " + IM + "Left_Menu/Buttons/B_Farm", "wait 0.1");
		Assert.Equal("FarmMap", Application.loadedLevelName);
	}

	[Fact]
	public void TheFarmScreenShowsTheFarmDataAndBackLeadsToTheLobby()
	{
		ToFarm("3,2,1", "farm_b_Tower:2,farm_b_Gate:3,isDoorOpen:1");
		Assert.Equal("1", Game.Label(F + "farm_lvl"));
		Assert.Equal("[54c410]1200[-]/[ff3b3b]2000[-] \n[336e12](+100 per hour)[-]", Game.Label(F + "awr_g"));
		Assert.Equal("Farm attack: 54, defense: 147", Game.Label(F + "about_farm"));
		Assert.Equal("5000", Game.Label(F + "rm_c"));
		Assert.Equal("Outpost 1\n1000", Game.Label(F + "b_Out_Building/Label"));
		Assert.Equal("a_gate_gold", Game.Find(F + "b_Gate/ico").GetComponent<UISprite>().spriteName);
		mdl_Farm_Gate gate = Game.Find("Farm/Gate_1").GetComponent<mdl_Farm_Gate>();
		// isDoorOpen:1 shows the open gate mesh and hides the closed one. Gate_1 then uses the
		// premium texture, while Gate_2 keeps the normal one.
		Assert.True(gate.open_gate.renderer.enabled);
		Assert.False(gate.close_gate.renderer.enabled);
		Assert.Same(gate.gate_premium, gate.open_gate.renderer.material.mainTexture);
		Assert.Same(gate.gate_normal, Game.Find("Farm/Gate_2/open").renderer.material.mainTexture);
		// The room status reply fills the farm screen's own info bar under UIRoot/InformationFarm,
		// not the lobby's bar.
		Game.Do("reply GET_SERVER_ROOM_STATUS 1=s:1,2,0,0,0,0,4 2=z:||||||", "wait 0.1");
		Assert.Equal("3", Game.Label("UIRoot/InformationFarm/user"));
		Assert.Equal("4", Game.Label("UIRoot/InformationFarm/farmuser"));
		Assert.Equal("tester (3)   Soldiers - 3/4", Game.Label("UIRoot/InformationFarm/name"));
		Game.Do("click " + F + "b_Back", "wait 0.1");
		Assert.Equal("game_menu", Application.loadedLevelName);
	}

	[Fact]
	public void BuyingABuildingSendsItsCodeAndTheAnswerShowsTheNextOne()
	{
		ToFarm();
		Game.Do("click " + F + "b_Out_Building");
		Assert.StartsWith("Build Outpost for 1000", Game.Label(F + "BuyPopUp/Label"));
		Game.Do("click " + F + "BuyPopUp/B_Buy");
		// Buying the first outpost sends building code 1 under key 2.
		Assert.Equal(1, LastSent(ClientServerOprCode.FARM_OPERATIONS, 2));
		Game.Do("reply FARM_OPERATIONS 1=s:farm_buy_build 2=i:4000 3=i:1 4=i:70", "wait 0.1");
		// The reply's 4000 becomes the credit count.
		Assert.Equal("4000", Game.Label(F + "rm_c"));
		// The reply makes Outpost 2, priced 1500, the clickable button and disables the first
		// outpost's button.
		Assert.Equal("Outpost 2\n1500", Game.Label(F + "b_Out_Building_2/Label"));
		Assert.True(Enabled(F + "b_Out_Building_2"));
		Assert.False(Enabled(F + "b_Out_Building"));
	}

	[Theory]
	[InlineData("3,2,1", "", "b_Gate", "[ff0000]Needs farm level 2 (now: 1).\nNeeds a soldier of level 9 (best: 3).\n[-]")]
	[InlineData("3,2,1", "farm_b_Tower:3", "b_Tower", "[ff0000]Needs a soldier of level 4 (best: 3).\n[-]")]
	[InlineData("3,2,1", "farm_b_Wall:12", "b_Wall", "[ff0000]Needs a soldier of level 4 (best: 3).\n[-]")]
	[InlineData("3,2,1", "farm_b_Angar:1", "b_Angar", "[ff0000]Needs farm level 2 (now: 1).\nNeeds a soldier of level 8 (best: 3).\n[-]")]
	[InlineData("3,2,1", "", "b_Angar", "storage +3000 credits and +30 gold.")]
	[InlineData("16,2,1", "farm_lvl:4,farm_b_Gate:2", "b_Gate", "Build Gate for 25")]
	public void ABuildingNeedsItsFarmAndSoldierLevels(string levels, string farm, string button, string end)
	{
		ToFarm(levels, farm);
		Game.Do("click " + F + button);
		Assert.Contains(end, Game.Label(F + "BuyPopUp/Label"));
		Assert.Equal(!end.StartsWith("[ff0000]"), Enabled(F + "BuyPopUp/B_Buy"));
	}

	[Fact]
	public void RaisingTheFarmLevelSendsTheRequestAndTheAnswerSetsTheLevel()
	{
		// Levels 7,8,9 and one built outpost meet the level-up requirements for farm level 1.
		ToFarm("7,8,9", "farm_b_Out_1:1");
		Game.Do("click " + F + "b_LevelUp");
		Assert.Equal("Raise the farm level?\nIt costs 5000 credits.", Game.Label(F + "BuyPopUp/Label"));
		Game.Do("click " + F + "BuyPopUp/B_Buy");
		Assert.Equal("farm_level_up", LastSent(ClientServerOprCode.FARM_OPERATIONS));
		// In the reply, 0 becomes the credit count and 2 becomes the farm level, which raises the
		// hourly rate shown from 100 to 150.
		Game.Do("reply FARM_OPERATIONS 1=s:farm_level_up 2=i:0 3=i:2 4=i:70", "wait 0.1");
		Assert.Equal("2", Game.Label(F + "farm_lvl"));
		Assert.Equal("0", Game.Label(F + "rm_c"));
		Assert.EndsWith("(+150 per hour)[-]", Game.Label(F + "awr_g"));
	}

	[Theory]
	[InlineData("3,2,1", "farm_b_Out_1:1", "Price: 5000 credits\n\n[ff0000]You need 3 soldiers in level range 2.[-]\n")]
	[InlineData("7,8,9", "", "Price: 5000 credits\n\n[ff0000]Build an outpost first.[-]")]
	[InlineData("16,17,18", "farm_lvl:3,farm_b_Out_1:1,farm_b_Out_2:1,farm_b_Out_Gate_1:1,farm_b_Angar:1", "[ff0000]Not enough money to raise the farm level.[-]")]
	[InlineData("26,27,28", "farm_lvl:4,farm_b_Out_1:1,farm_b_Out_2:1,farm_b_Out_Gate_1:1,farm_b_Out_Gate_2:1,farm_b_Angar:1,farm_b_Gate:1", "It costs 50 gold.")]
	public void TheLevelUpNeedsSoldiersBuildingsAndMoney(string levels, string farm, string end)
	{
		ToFarm(levels, farm);
		Game.Do("click " + F + "b_LevelUp");
		Assert.Equal("Raise the farm level?\n" + end, Game.Label(F + "BuyPopUp/Label"));
		Assert.Equal(!end.Contains("[ff0000]"), Enabled(F + "BuyPopUp/B_Buy"));
	}

	[Fact]
	public void CashingOutOpensTheFarmUntilTheServersOpenTimeEnds()
	{
		ToFarm();
		// After confirming, the timer panel moves into view and shows 10:00 before the server has
		// sent any time.
		Game.Do("click " + F + "b_Get_Ress", "click " + F + "BuyPopUp/B_Buy", "wait 1.1");
		Assert.Equal("farm_start_cash_out", LastSent(ClientServerOprCode.FARM_OPERATIONS));
		Assert.Equal(new Vector3(0, 316f, 0), Game.Find(F + "p_timer").transform.localPosition);
		Assert.Equal("10:00", Game.Label(F + "p_timer/gate_time"));
		// The award update zeroes the produce, and an open time of 65 seconds shows as 1:05.
		Game.Do("reply FARM_OPERATIONS 1=s:farm_award_update 2=i:0 3=i:0", "reply FARM_OPERATIONS 1=s:farm_open_time 2=i:65", "wait 1.1");
		Assert.StartsWith("[54c410]0[-]/", Game.Label(F + "awr_g"));
		Assert.Equal("1:05", Game.Label(F + "p_timer/gate_time"));
		Game.Do("click " + F + "b_Back", "wait 0.1");
		// The lobby's farm button carries the same remaining time after leaving the farm.
		Assert.Equal("1:05", Game.Label(IM + "Left_Menu/Buttons/B_Farm/time"));
	}

	[Theory]
	[InlineData("3,2,1", "", "Collect 1200 credits and 3 gold? The farm will be open to raids.")]
	[InlineData("3,2,1", "farm_produce_g:999", "At least 1000 credits are needed to cash out. Next: 0:00")]
	[InlineData("7,8,9", "", "You need 3 soldiers in level range 1 to cash out. Next: 0:00")]
	[InlineData("3,2,1", "nextInsideTime:65", "The farm is open to raids. Next cash-out in 1:05")]
	public void CashOutNeedsProduceSoldiersOfTheFarmLevelAndAClosedFarm(string levels, string farm, string text)
	{
		ToFarm(levels, farm);
		Game.Do("click " + F + "b_Get_Ress");
		Assert.Equal(text, Game.Label(F + "BuyPopUp/Label"));
	}

	[Theory]
	[InlineData(1, 1)]
	[InlineData(5, 1)]
	[InlineData(6, 2)]
	[InlineData(15, 3)]
	[InlineData(16, 4)]
	[InlineData(25, 4)]
	[InlineData(26, 5)]
	[InlineData(41, 6)]
	[InlineData(50, 6)]
	public void ASoldiersFarmLevelIsTheOneWhoseRangeHoldsIt(int chrLvl, int farmLvl)
	{
		Assert.Equal(farmLvl, FarmManager.GetChrDiapazon(chrLvl));
		// SedDiapazonFromFarmLvl writes that farm level's bounds into InterfaseManager.diapazon.
		// The soldier level must fall inside them, so this check and GetChrDiapazon must agree.
		PlayerManager.SedDiapazonFromFarmLvl(farmLvl);
		Assert.InRange(chrLvl, InterfaseManager.diapazon[0], InterfaseManager.diapazon[1]);
	}

	[Fact]
	public void AFarmBattleRequestLeavesTheFarmAndAcceptsWithThreeSoldiers()
	{
		ToFarm("7,8,9", "farm_lvl:2");
		// A FARM_MOVE request of 1 pulls the player from the farm back to the lobby and opens the
		// battle popup listing the three soldiers.
		Game.Do("reply FARM_MOVE 1=i:1", "wait 2.5");
		Assert.Equal("game_menu", Application.loadedLevelName);
		Transform grid = Game.Find(IM + "FarmBattlePopup/PlayerGrid").transform;
		Assert.Equal(new[] { "[48ae2e]Alpha (7)[-]", "[48ae2e]Bravo (8)[-]", "[48ae2e]Charlie (9)[-]" },
			grid.Cast<Transform>().Select(t => t.FindChild("Label").GetComponent<UILabel>().text));
		foreach (Transform t in grid) UICamera.Click(t.gameObject);
		// Clicking each soldier sends GET_CHECKED_CHARS with that soldier's index under key 2.
		Assert.Equal(new object[] { 0, 1, 2 }, Game.Sent(ClientServerOprCode.GET_CHECKED_CHARS).Select(o => o.Parameters[2]));
		Game.Do("reply 22 1=s:{\"selectedChars\":[0,1,2]}", "wait 1");
		Assert.Equal("Farm battle: 3 soldiers selected\n59", Game.Label(IM + "FarmBattlePopup/Label"));
		Game.Do("click " + IM + "FarmBattlePopup/B_Buy", "reply FARM_MOVE 1=i:4 2=i:75");
		// Accepting sends 33, and the reply's 75 seconds shows on the battle button as 01:15.
		Assert.Equal(33, LastSent(ClientServerOprCode.FARM_MOVE));
		Assert.Equal("[bef8ae]01:15[-]", Game.Label(IM + "Left_Menu/Buttons/B_Battle/Label"));
		Game.Do("click " + IM + "Left_Menu/Buttons/B_Battle");
		// Clicking the battle button during the countdown sends 55.
		Assert.Equal(55, LastSent(ClientServerOprCode.FARM_MOVE));
		Game.Do("reply FARM_MOVE 1=i:34 2=i:1 3=i:1 4=i:500 5=i:2", "wait 0.1");
		// The reply code 34 carries the loss of 500 credits and 2 gold and shows it in the message
		// panel.
		Assert.Equal("Your farm was raided: lost 500 credits and 2 gold.", Game.Label(IM + "PushMsg/Label"));
	}

	[Theory]
	[InlineData("B_Buy", 33, "")]
	[InlineData("B_Close", 22, "")]
	[InlineData(null, 22, "Time is up: the farm battle did not start.")]
	public void TheFarmBattlePopupAnswersOnceAcceptDeclineOrTimeOut(string button, int answer, string msg)
	{
		ToLobby("3,2,1", 1);
		Game.Do("reply FARM_OPERATIONS 1=s:farm_data_load 2=s:" + FarmData(""), "reply FARM_MOVE 1=i:1", "wait 2.5", "reply 22 1=s:{\"selectedChars\":[0,1,2]}");
		if (button != null) Game.Do("click " + IM + "FarmBattlePopup/" + button);
		Game.Do("wait 61");
		Assert.Equal(new object[] { answer }, Game.Sent(ClientServerOprCode.FARM_MOVE).Select(o => o.Parameters[1]));
		Assert.Equal(-20000f, Game.Find(IM + "FarmBattlePopup").transform.localPosition.x);
		Assert.Equal(msg, Game.Label(IM + "PushMsg/Label"));
	}

	[Theory]
	[InlineData(0, null)]
	[InlineData(65, "Your farm is open to raids; you cannot attack now.")]
	public void TheBattleMenusFarmTabSearchesUnlessTheOwnFarmIsOpen(int openTime, string msg)
	{
		ToLobby("3,2,1", openTime > 0 ? 1 : 0);
		if (openTime > 0) Game.Do("reply FARM_OPERATIONS 1=s:farm_data_load 2=s:" + FarmData("nextInsideTime:" + openTime));
		Game.Do("click " + IM + "Left_Menu/Buttons/B_Battle", "reply 22 1=s:{\"selectedChars\":[0,1,2]}", "wait 0.1",
			"click " + IM + "BattleMenu/FarmMenu/B_F_3x3");
		Assert.Equal(msg == null ? 1 : 0, Game.Sent(ClientServerOprCode.FIND_OPONENT).Count(o => (int)o.Parameters[1] == 3131));
		Assert.Equal(msg ?? "", Game.Label(IM + "PushMsg/Label"));
	}
}

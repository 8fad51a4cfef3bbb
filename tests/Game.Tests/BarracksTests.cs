/*
 * Drives the barracks screens of the lobby through Game's typed commands and checks both the
 * labels shown and the operations queued for the server. Each test starts with Lobby, which logs
 * in and answers ON_SERVER with a copy of configs/player.json, optionally rewritten by Edit, so a
 * test's starting state differs from the stock data only by the text it replaces. Server answers
 * are injected with "reply" commands after the client sends. The assertions then read
 * PlayerManager._PlayerData and Game.Sent to see what the client stored and sent.
 */
using System;
using System.IO;
using System.Linq;
using Manager;
using UnityEngine;
using Xunit;

/// <summary>The barracks: soldiers and their equipment, hiring and dismissing, stat skills, weapon skills and
/// classes, the upgrade workshop and the character card.</summary>
public class BarracksTests
{
	/// <summary>
	/// Scene paths are built by plain concatenation, so each prefix ends with a slash; B, M and U
	/// hang off IM, while C and Store hang off B.
	/// </summary>
	const string IM = "UIRoot/InterfaseManager/";
	const string B = IM + "Barracks/";
	const string C = B + "Charachter/";
	const string Store = B + "AllItem/AllItemPanel/AllItemGrid";
	const string M = IM + "MinusWSkill/";
	const string U = IM + "Upgrade/";

	/// <summary>The lobby with configs/player.json changed by edit (Alpha is the first soldier in it).</summary>
	static void Lobby(Func<string, string> edit = null)
	{
		// The stock file is read fresh on every call, so edits from one test never carry into the
		// next.
		string json = File.ReadAllText(Path.Combine(Game.Configs, "player.json"));
		// One fixed temp file serves every test, which works because Game.cs turns off parallel
		// test runs for the assembly.
		string file = Path.Combine(Path.GetTempPath(), "barracks_player.json");
		File.WriteAllText(file, edit == null ? json : edit(json));
		// Login has to finish first, because the ON_SERVER reply is the answer to that login; the
		// "@" marks a file path, the same way Game.Config passes configs.
		Game.Login();
		Game.Do("reply ON_SERVER 1=i:1 2=z:@" + file + " 3=s:one 4=s:01.01.2025 12:00:00", "wait 0.5");
	}

	/// <summary>Each "from=>to" replaces the first "from" in the player's data.</summary>
	static Func<string, string> Edit(string edits)
	{
		// Pieces separated by ';' are applied left to right, each one to the result of the one
		// before, and empty pieces are dropped; for example
		// "\"skill_moves_lvl\":1=>\"skill_moves_lvl\":4;\"ch_level\":3=>\"ch_level\":8" makes two
		// replacements.
		return json => edits.Split(';').Where(e => e != "").Aggregate(json, (j, e) =>
		{
			string[] p = e.Split(new[] { "=>" }, StringSplitOptions.None);
			int i = j.IndexOf(p[0]);
			// A "from" text that is not in the data fails the test with that text as the message,
			// instead of silently leaving the data unchanged.
			Assert.True(i >= 0, p[0]);
			// Only the first match is replaced, so an edit of a common text such as a location
			// touches just the first item that has it.
			return j.Substring(0, i) + p[1] + j.Substring(i + p[0].Length);
		});
	}

	/// <summary>
	/// Returns one parameter of the most recent queued operation with that code; it throws if none
	/// was sent.
	/// </summary>
	static object Last(ClientServerOprCode op, byte key) { return Game.Sent(op).Last().Parameters[key]; }
	/// <summary>
	/// A location has the form "soldier index,place", e.g. "1,legs", and "-1,none" means the item
	/// is still in storage.
	/// </summary>
	static string Location(int id) { return PlayerManager._PlayerData.allPlayerItems.First(i => i.id == id).location; }
	static string Msg() { return Game.Label(IM + "PushMsg/Label"); }
	static string Text(string key) { return Utilit.Localizer.GetText(key); }

	[Fact]
	public void ChoosingASoldierShowsHimAndDraggingAnItemOntoHimSavesWhereItIs()
	{
		Lobby();
		Assert.Equal("Alpha(3)  Refugee", Game.Label(C + "CharName"));
		Game.Do("click " + C + "CharPanel/CharGrid/B_Char(Clone)#2", "wait 0.1");
		Assert.Equal("Bravo(2)  Refugee", Game.Label(C + "CharName"));
		Assert.Equal("200/325 XP", Game.Label(C + "charLvl"));
		Assert.Equal("Refugee 5/100 Adapted", Game.Label(C + "charRank"));
		Assert.Equal("100/100\n5\n20\n9\n+10%\n\n6\n4-7 \n82%\n", Game.Label(C + "LabelSkils"));
		// The first stored item is the leg guards (id 303); dropping them on the legs slot while
		// Bravo is chosen puts them at index 1.
		Game.Do("drag " + Store + "/Item(Clone)#1 " + C + "b_legs", "wait 0.2");
		Assert.Equal("Leg guards", Game.Label(C + "item_name"));
		Assert.Equal("1,legs", Location(303));
		Assert.Equal(0, Last(ClientServerOprCode.BUY_SELL_ITEM, 1));
		Assert.Contains("{\"id\":303,\"amount\":1,\"location\":\"1,legs\"}", (string)Last(ClientServerOprCode.BUY_SELL_ITEM, 3));
		// The second stat line, shown as 5 before, reads 10 once the leg guards are worn.
		Assert.Equal("10", Game.Label(C + "LabelSkils").Split('\n')[1]);
	}

	[Theory]
	[InlineData(1, "b_legs", "0,legs")]
	[InlineData(1, "b_head", "-1,none")]
	[InlineData(2, "r_hend_grid", "0,right")]
	[InlineData(2, "l_hend_grid", "-1,none")]
	public void ASlotTakesOnlyItsKindOfItemAndAHandOnlyWhenFree(int stored, string slot, string location)
	{
		Lobby();
		// Maps the store position from the case data to its item id: position 1 is 303 and
		// position 2 is 151.
		int id = new[] { 303, 151 }[stored - 1];
		Game.Do("drag " + Store + "/Item(Clone)#" + stored + " " + C + slot, "wait 0.2");
		Assert.Equal(location, Location(id));
	}

	[Fact]
	public void AnItemDoubleClickedInStorageIsPutOnTheSoldier()
	{
		Lobby();
		// Two drags of an item onto itself act as the double click; the leg guards then go onto
		// Alpha, index 0.
		Game.Do("drag " + Store + "/Item(Clone)#1 " + Store + "/Item(Clone)#1", "drag " + Store + "/Item(Clone)#1 " + Store + "/Item(Clone)#1", "wait 0.2");
		Assert.Equal("0,legs", Location(303));
	}

	[Fact]
	public void ASoldierIsHiredForCreditsAndDismissedFromHisCard()
	{
		// Credits are raised to 20000 so the 10000-credit offer is affordable. B_Ok_Real sends "r"
		// with the 7 gold price, and B_Ok_Game sends "g" with the 10000 credits.
		Lobby(Edit("\"credits\":5000=>\"credits\":20000"));
		Game.Do("click " + C + "B_Add_Char", "click " + B + "AddChar/B_Ok_Real");
		Assert.Equal(new object[] { "add", "r", 7 }, Game.Sent(ClientServerOprCode.FARM_CHAR_OPERATIONS).Last().Parameters.Values);
		Game.Do("click " + C + "B_Add_Char");
		Assert.Equal("Hire a soldier for 7 gold or 10000 credits?", Game.Label(B + "AddChar/CharName"));
		Game.Do("click " + B + "AddChar/B_Ok_Game");
		Assert.Equal(new object[] { "add", "g", 10000 }, Game.Sent(ClientServerOprCode.FARM_CHAR_OPERATIONS).Last().Parameters.Values);
		// The third card is opened and dismissed from the About panel only after the confirmation
		// pop-up, which sends "kik" with 2.
		Game.Do("click " + C + "CharPanel/CharGrid/B_Char(Clone)#3", "click " + C + "B_CharMore", "click " + B + "About/B_Destroy");
		Assert.Equal(Text("global.popup_kik_char"), Game.Label(B + "AddChar/CharName"));
		Game.Do("click " + B + "AddChar/B_Ok_Game");
		Assert.Equal(new object[] { "kik", 2 }, Game.Sent(ClientServerOprCode.FARM_CHAR_OPERATIONS).Last().Parameters.Values);
	}

	/// <summary>
	/// The first case leaves too little of either currency (5 gold, 5000 credits). The second
	/// appends a level-1 Delta to the soldier list, so the squad has no slot for the best soldier's
	/// level.
	/// </summary>
	[Theory]
	[InlineData("\"gold\":100=>\"gold\":5", "global.no_money_fo_this")]
	[InlineData("}}],=>}}, {\"ch_ID\":3,\"ch_name\":\"Delta\",\"ch_level\":1,\"ch_exp\":0,\"curentLife\":100,\"ch_sk_life\":100,\"ch_sk_defense\":5,"
		+ "\"ch_sk_moves\":20,\"ch_sk_visibility\":8,\"ch_sk_medication\":10,\"ch_sk_capacity\":100}],", "global.char_buy_lvl")]
	public void HiringNeedsMoneyAndASquadSlotForTheBestSoldiersLevel(string edit, string msg)
	{
		Lobby(Edit(edit));
		Game.Do("click " + C + "B_Add_Char", "wait 0.1");
		Assert.Equal(Text(msg), Msg());
		// On a refusal the hire pop-up is not moved to its shown depth of -350.
		Assert.NotEqual(-350, Game.Find(B + "AddChar").transform.localPosition.z);
	}

	[Fact]
	public void AStatSkillIsBoughtThroughItsPopUp()
	{
		Lobby();
		Game.Do("click " + C + "B_AddSkills", "click " + IM + "AddSkill/B_Plus_h3");
		Assert.Equal("Raise HEALTH (HIT POINTS) by 10 for 1000 credits?", Game.Label(IM + "AddSkillPopUp/CharName"));
		Game.Do("click " + IM + "AddSkillPopUp/B_Buy");
		// The request carries 1, 3, "life" and 0 for the health skill.
		Assert.Equal(new object[] { 1, 3, "life", 0 }, Game.Sent(ClientServerOprCode.CHAR_SKILLS_UPDATE).Last().Parameters.Values);
		// After the answer (code 5, with 4000 credits and 100 gold) the same skill's pop-up is
		// opened again, and its x position is checked.
		Game.Do("click " + IM + "AddSkill/B_Close", "reply 5 1=i:4000 2=i:100", "wait 0.1", "click " + C + "B_AddSkills", "click " + IM + "AddSkill/B_Plus_h3");
		Assert.Equal(0f, Game.Find(IM + "AddSkillPopUp").transform.localPosition.x);
	}

	/// <summary>Alpha (level 3, 5000 credits, 100 gold) has moves at level 1; its next level costs 1000 credits and needs level 2.</summary>
	[Theory]
	[InlineData("", "[bee22d]1000[-]", "")]
	[InlineData("\"skill_moves_lvl\":1=>\"skill_moves_lvl\":2", "", "global.skils_no_lvl|4")]
	[InlineData("\"credits\":5000=>\"credits\":900", "[bee22d]1000[-]", "global.skils_no_money")]
	[InlineData("\"skill_moves_lvl\":1=>\"skill_moves_lvl\":4;\"ch_level\":3=>\"ch_level\":8", "[bee22d]10[-]", "")]
	[InlineData("\"skill_moves_lvl\":1=>\"skill_moves_lvl\":5", "", "")]
	public void ASkillLevelIsOfferedAtItsCostOnlyFromItsLevelAndWithTheMoney(string edit, string cost, string error)
	{
		// Cases follow the summary. At level 2 the skill shows no price and the required level 4.
		// With 900 credits the 1000 price shows with a money error. At skill level 4 with
		// character level 8 the price is 10. At level 5 nothing is offered.
		Lobby(Edit(edit));
		Game.Do("click " + C + "B_AddSkills", "click " + IM + "AddSkill/B_Plus_h1");
		Assert.Equal(cost, Game.Label(IM + "AddSkill/B_Plus_h1/Label"));
		string[] e = error.Split('|');
		// An error of the form "key|suffix" expects the localized key plus a space and the suffix,
		// e.g. "global.skils_no_lvl|4" gives the text followed by " 4".
		Assert.Equal(error == "" ? "" : Text(e[0]) + (e.Length > 1 ? " " + e[1] : ""), Game.Label(IM + "AddSkill/B_Plus_h1/error"));
		// The buy pop-up comes forward to z -430 only when a price is shown without an error.
		Assert.Equal(error == "" && cost != "", Game.Find(IM + "AddSkillPopUp").transform.localPosition.z == -430);
	}

	[Fact]
	public void AWeaponSkillIsLoweredAndAClassLearnedWithTheServersAnswers()
	{
		Lobby();
		// B_minus_3 is the automatic skill, priced at 10 gold; the request sends 3 and 0.
		Game.Do("click " + C + "B_MinusWSkills", "click " + M + "B_minus_3");
		Assert.Equal("Lower Automatic for 10 gold?", Game.Label(M + "PopUp/Label"));
		Game.Do("click " + M + "PopUp/B_Ok");
		Assert.Equal(new object[] { 3, 0 }, Game.Sent(ClientServerOprCode.BUY_WSKILL).Last().Parameters.Values);
		string skills = "{\"ch_w_skils\":{\"w_hand\":10,\"w_light\":10,\"w_automatic\":11,\"w_sniper\":10,\"w_throwing\":10,\"w_heavy\":10,\"w_shotgun\":10,"
			+ "\"class_hand\":1,\"class_light\":1,\"class_automatic\":1,\"class_sniper\":1,\"class_throwing\":1,\"class_heavy\":1,\"class_shotgun\":1}}";
		Game.Do("reply BUY_WSKILL 1=s:" + skills + " 2=i:0", "wait 0.1");
		// The label follows the server's answer, so automatic reads 11/30 after the reply even
		// though the others stay at 10/30.
		Assert.StartsWith("[2fc63a]10/30\n\n10/30\n\n11/30", Game.Label(M + "SkillTest"));
		Game.Do("click " + M + "B_C3", "click " + M + "PopUp/B_Ok");
		Assert.Equal(new object[] { 0, 3 }, Game.Sent(ClientServerOprCode.CHAR_CLASS_CHANGE).Last().Parameters.Values);
		// The class answer carries the class 3 and a gold total of 40, which replaces the player's
		// gold.
		Game.Do("reply CHAR_CLASS_CHANGE 1=i:0 2=i:3 3=i:40", "wait 0.1", "click " + M + "B_Close");
		Assert.Contains("[ffc600]Automatic class[-]", Game.Label(C + "wp_skill_text"));
		Assert.Equal(40, PlayerManager._PlayerData.gold);
	}

	/// <summary>
	/// The cases are: melee already at 10 cannot be lowered; 5 gold is under the 10-gold cost; an
	/// existing hand class leaves no free class slot at level 3, and the message changes at level
	/// 5; 40 gold is under the 50-gold class cost.
	/// </summary>
	[Theory]
	[InlineData("", "B_minus_1", "wp_skills.pop_up_min")]
	[InlineData("\"gold\":100=>\"gold\":5", "B_minus_3", "global.no_money_fo_this")]
	[InlineData("\"class_hand\":1=>\"class_hand\":2", "B_C3", "wp_skills.pop_up_no_class")]
	[InlineData("\"class_hand\":1=>\"class_hand\":2;\"ch_level\":3=>\"ch_level\":5", "B_C3", "wp_skills.pop_up_class")]
	[InlineData("\"gold\":100=>\"gold\":40", "B_C3", "global.no_money_fo_this")]
	public void LoweringNeedsASkillAbove10AndAClassAFreeSlotForTheLevel(string edit, string button, string text)
	{
		Lobby(Edit(edit));
		Game.Do("click " + C + "B_MinusWSkills", "click " + M + button);
		// The placeholders %COST% and %SKILL% are filled in the label before the comparison.
		Assert.Equal(Text(text).Replace("%COST%", "50").Replace("%SKILL%", button == "B_minus_1" ? "Melee" : "Automatic"), Game.Label(M + "PopUp/Label"));
		Assert.Equal(0, Game.Find(M + "PopUp").transform.localPosition.x);
	}

	[Fact]
	public void AnItemIsUpgradedForCreditsAndTheAnswerShowsTheResult()
	{
		// Moving the left-hand item into storage makes the AKM (id 102) appear in the upgrade
		// list.
		Lobby(Edit("\"location\":\"0,left\"=>\"location\":\"-1,none\""));
		Game.Do("click " + IM + "Left_Menu/Buttons/B_Upgrade", "wait 0.2", "click " + U + "AllItem/AllItemPanel/AllItemGrid/Upgrade_Item(Clone)", "click " + U + "B_2");
		Assert.Equal("AKM  Mk.II", Game.Label(U + "Item_Name"));
		Assert.Equal("[bee22d]1000[-]", Game.Label(U + "B_Game/Label"));
		Game.Do("click " + U + "B_Game");
		Assert.Equal("Upgrade AKM to Mk.II for 1000 credits?", Game.Label(U + "PopUp/Label"));
		Game.Do("click " + U + "PopUp/B_Ok");
		Assert.Equal(new object[] { 102, 2, "gold", 0 }, Game.Sent(ClientServerOprCode.UPGRADE_ITEM).Last().Parameters.Values);
		// Answer field 5 set to 0 gives the failure text and keeps id 102. The second answer, with
		// 1, gives success, the new id 112, and 3000 credits shown in the information panel.
		Game.Do("reply UPGRADE_ITEM 1=s:{\"allPlayerItems\":[{\"id\":102,\"amount\":1,\"location\":\"-1,none\"}]} 2=i:4000 3=i:100 4=f:71.5 5=i:0", "wait 0.1");
		Assert.StartsWith("Upgrade of AKM to Mk.II failed.", Game.Label(U + "PopUp2/Label"));
		Game.Do("click " + U + "B_Game", "click " + U + "PopUp/B_Ok");
		Game.Do("reply UPGRADE_ITEM 1=s:{\"allPlayerItems\":[{\"id\":112,\"amount\":1,\"location\":\"-1,none\"}]} 2=i:3000 3=i:100 4=f:12.5 5=i:1", "wait 0.1");
		Assert.StartsWith("AKM upgraded to Mk.II!", Game.Label(U + "PopUp2/Label"));
		Assert.Equal("3000", Game.Label(IM + "Information/rm"));
		Assert.Equal(112, PlayerManager._PlayerData.allPlayerItems[0].id);
	}

	/// <summary>The AKM's credit chances by level are 80, 60, 45, 30 and 20 percent.</summary>
	[Theory]
	[InlineData(1, "[1ec822]80%[-]")]
	[InlineData(2, "[a7f804]60%[-]")]
	[InlineData(3, "[aa8404]45%[-]")]
	[InlineData(5, "[f67472]20%[-]")]
	public void AnUpgradesChanceIsColouredByItsSize(int level, string chance)
	{
		// Each level has its own colour tag around the chance, and the tag shifts as the chance
		// falls; level 4 is not checked.
		Lobby(Edit("\"location\":\"0,left\"=>\"location\":\"-1,none\""));
		Game.Do("click " + IM + "Left_Menu/Buttons/B_Upgrade", "wait 0.2", "click " + U + "AllItem/AllItemPanel/AllItemGrid/Upgrade_Item(Clone)", "click " + U + "B_" + level);
		Assert.Equal(chance, Game.Label(U + "B_Game/Label2"));
	}

	[Fact]
	public void TheCardShowsStatisticsStopsXpAndHealsInTheBunker()
	{
		// Level 6 with 1400 XP passes the XP-stop rule, and health 50 instead of 110 makes Alpha
		// wounded.
		Lobby(Edit("\"ch_level\":3,\"ch_exp\":450=>\"ch_level\":6,\"ch_exp\":1400;\"curentLife\":110=>\"curentLife\":50"));
		Game.Do("click " + C + "B_CharMore");
		Assert.Equal("Alpha", Game.Label(B + "About/CharName"));
		Assert.StartsWith("6\n1400\nRefugee\n", Game.Label(B + "About/Statistic"));
		pnl_FindBattle_PopUp.isBattleFind = true;
		Game.Do("click " + B + "About/B_Stop_XP");
		Assert.Equal(Text("global.stop_xp"), Msg());
		Assert.Equal(new object[] { 0, 1 }, Game.Sent(ClientServerOprCode.X2XP_USE).Last().Parameters.Values);
		Assert.Equal(Text("global.b_start_xp"), Game.Label(B + "About/B_Stop_XP/Label"));
		// Healing goes through the confirmation pop-up and sends REEPAIR_BUNKER with 0.
		Game.Do("click " + B + "About/B_Add_Life", "click " + IM + "BattleMenu/TrenningPopUp/B_Ok");
		Assert.Equal(new object[] { 0 }, Game.Sent(ClientServerOprCode.REEPAIR_BUNKER).Last().Parameters.Values);
	}

	[Theory]
	[InlineData("B_Stop_XP", "global.need_6_lvl_for_on")]
	[InlineData("B_Add_Life", "global.life_fool")]
	public void XpStopsFromLevel6AndOnlyAWoundedSoldierIsHealed(string button, string msg)
	{
		// Stock Alpha is level 3 with full health, so both buttons only show a message and send
		// nothing.
		Lobby();
		Game.Do("click " + C + "B_CharMore", "click " + B + "About/" + button);
		Assert.Equal(Text(msg), Msg());
		Assert.Empty(Game.Sent(ClientServerOprCode.X2XP_USE));
		Assert.Empty(Game.Sent(ClientServerOprCode.REEPAIR_BUNKER));
	}
}

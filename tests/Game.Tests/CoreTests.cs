/*
 * Checks core pieces of the game by driving them through the code that uses them. The JSON writer
 * and parser must round-trip a character and refuse malformed text. The string compressor must
 * return non-ASCII text unchanged. Swapped config XML must reach the armor, premium and farm
 * figures once each parser's Init runs again. A server message key must show its localized text,
 * and a fighter's second life bar must replace its first. Most tests first reach the lobby through
 * Game.ToLobby, so the player data comes from configs/player.json.
 */
using DRADELOR.JSON;
using Manager;
using Models;
using UnityEngine;
using Xunit;

/// <summary>The game's own core pieces, through the code that uses them.</summary>
public class CoreTests
{
	[Fact]
	public void ACharacterWrittenByToJSONParsesBackTheSame()
	{
		Game.ToLobby();
		mdl_Character sent = PlayerManager._PlayerData.characters[0];
		// Parses the text that CharacterToJSON(0) produces and builds a new character from the
		// resulting JSONObject. The next assertion re-serializes that character, so a field that
		// either side drops or renames makes the two strings differ.
		mdl_Character back = new mdl_Character((JSONObject)new JSONParser(PlayerManager.CharacterToJSON(0)).getValue());
		Assert.Equal(PlayerManager.CharacterToJSON(0), back.toJSON().ToString());
		Assert.Equal(sent.ch_name, back.ch_name);
		Assert.Equal(sent.ch_w_skils.w_automatic, back.ch_w_skils.w_automatic);
	}

	/// <summary>
	/// Each input breaks one rule: a trailing comma, a missing colon, an unclosed array, a
	/// misspelled literal, an unterminated string, and content left over after a complete value.
	/// </summary>
	[Theory]
	[InlineData("{\"a\":1,}")]
	[InlineData("{\"a\" 1}")]
	[InlineData("[1,2")]
	[InlineData("{\"a\":tru}")]
	[InlineData("{\"a\":\"x}")]
	[InlineData("{} 1")]
	public void MalformedJSONIsRefused(string text)
	{
		Assert.Throws<JSONParseException>(() => new JSONParser(text).getValue());
	}

	[Fact]
	public void JSONValuesKeepTheirKinds()
	{
		JSONObject o = (JSONObject)new JSONParser("{\"s\":\"a\\\"b\\u00e9\",\"i\":-3,\"f\":1.5,\"b\":[true],\"a\":[1,{\"x\":2}]}").getValue();
		Assert.Equal("a\"bé", o.getString("s"));
		Assert.Equal(-3, o.getInt("i"));
		Assert.Equal(1.5f, o.getFloat("f"));
		// getEntity returns the element without converting it, so the boolean is cast to JSONValue
		// before getBool is called.
		Assert.True(((JSONValue)o.getArray("b").getEntity(0)).getBool());
		Assert.Equal(2, o.getArray("a").getObject(1).getInt("x"));
	}

	[Fact]
	public void CompressedTextComesBackWhole()
	{
		// Cyrillic letters and JSON punctuation check that the compressor keeps multi-byte
		// characters and braces intact.
		string text = "Привет, tester! {\"PlayerStat\":1}";
		Assert.Equal(text, Utils.StringCompressor.DecompressString(Utils.StringCompressor.CompressString(text)));
	}

	[Fact]
	public void TheConfigParsersFeedTheGamesFigures()
	{
		Game.ToLobby();
		int before = PlayerManager.GetCurentArrmor(0);
		int defenseLevel = PlayerManager._PlayerData.characters[0].ch_skill_buy.skill_defense_lvl;
		int oldAdd = Utilit.SkillsConfigParser._skillsList["defense"][defenseLevel].add;
		// Renames the existing defense skill so it no longer matches, then inserts a new defense
		// skill at the start of <skills> with six levels, each adding 40. Six entries cover the
		// character's current defense level only while that level is below six.
		ConfigManager.conf_Skill = ConfigManager.conf_Skill.Replace("<skill name=\"defense\">", "<skill name=\"defense_old\">")
			.Replace("<skills>", "<skills><skill name=\"defense\">" + string.Concat(System.Linq.Enumerable.Repeat("<level add=\"40\" coast=\"0\" type=\"ingame\" required=\"0\" plus=\"0\"/>", 6)) + "</skill>");
		Utilit.SkillsConfigParser.Init();
		// Armor must move by exactly the change in that level's add. For example, armor 50 with an
		// old add of 10 becomes 50 - 10 + 40 = 80.
		Assert.Equal(before - oldAdd + 40, PlayerManager.GetCurentArrmor(0));

		// Only premium id 4 exists, and its effect list holds a 25. Setting curent_up to 4 must
		// make that 25 appear as "+25%" in the second line of GetUpPlusTxt1.
		ConfigManager.conf_Premium = "<bank><premium id=\"4\" name=\"Up\" type=\"up\" effect=\"0,0,0,25,0\" lvl=\"1\" time=\"3\" cost=\"50\" img=\"p\"/></bank>";
		Parsers.BankParser.Init();
		PlayerManager._PlayerData.curent_up = 4;
		Assert.Contains("+25%", PlayerManager.GetUpPlusTxt1()[1]);

		// GetFarmLevelCost(1) is expected to return 777, the cost on the lvl 2 entry, not the zero
		// cost on lvl 1.
		ConfigManager.conf_Farm = "<farm inside_time=\"60\"><level lvl=\"1\" rm_add=\"1\" bm_add=\"0\" cost=\"0\" build=\"\"/><level lvl=\"2\" rm_add=\"2\" bm_add=\"0\" cost=\"777\" build=\"\"/></farm>";
		FarmParserManager.Init();
		Assert.Equal(777, FarmManager.GetFarmLevelCost(1));
	}

	[Fact]
	public void AServerMessageKeyShowsItsTextInTheMessagePanelUntilClosed()
	{
		Game.ToLobby();
		// Parameter 1 is a localization key. With parameter 2 set to 2, the panel shows the key's
		// translated text rather than the key itself.
		Game.Do("reply 110 1=s:global.no_find_player 2=i:2", "wait 0.2");
		Assert.Equal(Utilit.Localizer.GetText("global.no_find_player"), Game.Label("UIRoot/InterfaseManager/PushMsg/Label"));
		// A shown panel sits at x 0, and closing it moves it off screen to -10000.
		Assert.Equal(0f, Game.Find("UIRoot/InterfaseManager/PushMsg").transform.localPosition.x);
		Game.Do("click UIRoot/InterfaseManager/PushMsg/B_Close");
		Assert.Equal(-10000f, Game.Find("UIRoot/InterfaseManager/PushMsg").transform.localPosition.x);
	}

	[Fact]
	public void EachFighterKeepsOneLifeBar()
	{
		Game.ToLobby();
		GameObject fighter = new GameObject("fighter");
		IndicatorController.CreateLifeIndicator(fighter, 3, 1);
		GameObject first = IndicatorController.indicatorList[3];
		// A second bar is created for the same fighter and slot 3.
		IndicatorController.CreateLifeIndicator(fighter, 3, 1);
		// Unity's Destroy takes effect at the end of the frame, so the wait is needed before the
		// old bar reads as destroyed.
		Game.Do("wait 0.1");
		// Unity turns a destroyed object into false, so this shows the first bar is gone while the
		// slot holds a live one.
		Assert.False(first);
		Assert.True(IndicatorController.indicatorList[3]);
		Assert.NotNull(IndicatorController.indicatorList[3].GetComponent<TestIndicator>());
	}
}

/*
 * Checks the start chain, config caching, login, registration, password recovery, the version
 * gate, reconnecting and the remembered password. Each test starts through Game's helpers, which
 * run the host from the start and answer the operations the client queues. Assertions read the
 * loaded level, labels, PlayerPrefs and the sent operations.
 */
using Manager;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartWalksTheConfigChainToTheLoginScreen()
	{
		Game.Start("wait 2");
		Assert.Equal("Conected", ServerInit.photonServer.Status);
		Assert.Equal("127.0.0.1", ServerManager.current_server_check.server_host);
		// Connecting queues exactly one operation with code 122 before any answer.
		Assert.Single(Game.Sent(122));
		Game.ToMenu();
		Assert.Equal("menu", Application.loadedLevelName);
		// There is one GET_CONFIG for each of the seven files in Game's list.
		Assert.Equal(7, Game.Sent(ClientServerOprCode.GET_CONFIG).Count);
		// the set-up that reads the configs ran before the login screen
		Assert.Equal("AKM", ItemManager.GetItem(102).name);
		Assert.NotEmpty(Utilit.SkillsConfigParser._skillsList);
	}

	[Fact]
	public void CachedConfigsOfTheSameVersionAreNotAskedForAgain()
	{
		Game.Start("wait 2");
		// These names match, in order, the seven positions of the version string sent below.
		string[] names = { "Item", "Shop", "Local", "Skill", "Upgrade", "Farm", "Premium" };
		foreach (string n in names)
		{
			PlayerPrefs.SetInt("Curent_" + n + "_Version", 1);
			// Substring(1) strips the "@" that Game.Config adds, leaving a plain file path.
			PlayerPrefs.SetString("Curent_" + n, System.IO.File.ReadAllText(Game.Config(n.ToLower() + ".xml").Substring(1)));
		}
		// Only the last version, Premium, differs from the cached 1, so one config is asked for;
		// answering it with id 7 finishes the chain.
		Game.Do("reply GET_VERSION 1=s:1,1,1,1,1,1,2", "wait 0.2");
		Assert.Single(Game.Sent(ClientServerOprCode.GET_CONFIG));
		Game.Do("reply 120 1=i:7 2=s:" + Game.Config("premium.xml"), "wait 0.2");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void LoginWithNameAndPasswordReachesTheLobby()
	{
		Game.Login();
		var login = Game.Sent(ClientServerOprCode.LOGIN);
		Assert.Equal("tester", login[0].Parameters[1]);
		Assert.Equal("secret", login[0].Parameters[2]);
		Assert.Equal("game_menu", Application.loadedLevelName);
		Assert.Equal(7, ServerInit.photonServer.playerID);
	}

	[Fact]
	public void RefusedLoginShowsTheWaitPanelsMessage()
	{
		Game.ToMenu();
		// A LOGIN answer of 0 with type 3 keeps the menu and shows message type 3.
		Game.Do("type Menu/Input tester", "type Menu/Input2 wrong", "click Menu/b_Login", "reply LOGIN 1=i:0 2=i:3", "wait 0.2");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(Utilit.Localizer.GetText("login.msg_type_3"), Game.Label("Menu/WaitPanel/ServerText"));
	}

	[Fact]
	public void EmptyLoginFieldsAreNotSent()
	{
		Game.ToMenu();
		// With the password left empty nothing is sent, and message type 1 is shown.
		Game.Do("type Menu/Input tester", "click Menu/b_Login", "wait 0.2");
		Assert.Empty(Game.Sent(ClientServerOprCode.LOGIN));
		Assert.Equal(Utilit.Localizer.GetText("login.msg_type_1"), Game.Label("Menu/WaitPanel/ServerText"));
	}

	[Theory]
	[InlineData("ab", "ann@mail.com", "secret1", "secret1", 23)]
	[InlineData("tester", "ann@mail.com", "secret1", "other12", 35)]
	[InlineData("tester", "ann@mail.com", "secret1", "secret1", -1)]
	public void RegisterChecksItsFieldsBeforeSending(string name, string email, string pass, string pass2, int message)
	{
		Game.ToMenu();
		Game.Do("click Menu/b_Registr", "type Menu/RegistrPanel/Input_Name " + name, "type Menu/RegistrPanel/Input_Email " + email,
			"type Menu/RegistrPanel/Input_Pass " + pass, "type Menu/RegistrPanel/Input_Pass_2 " + pass2, "click Menu/RegistrPanel/b_Reg", "wait 0.2");
		Assert.Equal(message < 0 ? 1 : 0, Game.Sent(ClientServerOprCode.REGISTR).Count);
		if (message > 0) Assert.Equal(Utilit.Localizer.GetText("login.msg_type_" + message), Game.Label("Menu/WaitPanel/ServerText"));
	}

	[Fact]
	public void RecoverSendsTheNameForANewPassword()
	{
		Game.ToMenu();
		Game.Do("click Menu/b_PasRwc", "type Menu/RecoverPanel/Input tester", "click Menu/RecoverPanel/b_Send", "wait 0.2");
		Assert.Equal("tester", Game.Sent(ClientServerOprCode.RECOVER_PASS)[0].Parameters[1]);
	}

	[Fact]
	public void AnOlderClientVersionTakesTheLoginAway()
	{
		Game.ToMenu(false);
		// Client version 0.9 is below the needed one, so login is blocked and the version label
		// turns red.
		Game.Do("reply 100 1=s:" + ServerInit.server_need_version + " 2=s:0.9", "wait 0.2", "click Menu/b_Login");
		Assert.Empty(Game.Sent(ClientServerOprCode.LOGIN));
		Assert.Equal(Color.red, Game.Find("Menu/srw_Version").GetComponent<UILabel>().color);
	}

	[Fact]
	public void ALostConnectionLogsInAgainWithThePasswordTheLoginUsed()
	{
		Game.Login();
		ServerInit.photonServer.Disconnect();
		Game.Do("wait 5");
		var login = Game.Sent(ClientServerOprCode.LOGIN);
		// The reconnect sends a second LOGIN that reuses the typed password.
		Assert.Equal(2, login.Count);
		Assert.Equal("secret", login[1].Parameters[2]);
		Assert.Equal("Conected", ServerInit.photonServer.Status);
	}

	[Fact]
	public void ALostConnectionAfterARegistrationLogsInWithTheNewPassword()
	{
		Game.ToMenu();
		Game.Do("click Menu/b_Registr", "type Menu/RegistrPanel/Input_Name newbie", "type Menu/RegistrPanel/Input_Email ann@mail.com",
			"type Menu/RegistrPanel/Input_Pass pass123", "type Menu/RegistrPanel/Input_Pass_2 pass123", "click Menu/RegistrPanel/b_Reg",
			"reply REGISTR 1=i:4077 2=i:0", "wait 0.5");
		// The new password is not kept in PlayerPrefs, yet the reconnect login after registering
		// still uses it.
		Assert.False(PlayerPrefs.HasKey("p_last_pass"));
		ServerInit.photonServer.Disconnect();
		Game.Do("wait 5");
		Assert.Equal("pass123", Game.Sent(ClientServerOprCode.LOGIN)[0].Parameters[2]);
	}

	[Theory]
	[InlineData(false, "")]
	[InlineData(true, "secret")]
	public void RememberPasswordKeepsThePasswordAfterLogOut(bool remember, string kept)
	{
		Game.ToMenu();
		if (remember) Game.Do("click Menu/PassCheckbox");
		// B_UPDown and then B_Acaunt_Set log out back to the menu, where the password field is
		// filled only if the checkbox was ticked.
		Game.Do("type Menu/Input tester", "type Menu/Input2 secret", "click Menu/b_Login", "reply LOGIN 1=i:7 2=i:0 3=i:1", "wait 0.5",
			"click UIRoot/InterfaseManager/B_UPDown", "click UIRoot/InterfaseManager/OffMenu/B_Acaunt_Set", "wait 0.5");
		Assert.Equal(kept, Game.Find("Menu/Input2").GetComponent<UIInput>().text);
		Assert.Equal(remember, Game.Find("Menu/PassCheckbox").GetComponent<UICheckbox>().isChecked);
	}
}

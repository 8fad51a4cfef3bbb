using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the program as the host does: from scene 0, with typed commands and the configs/ answers.</summary>
static class Game
{
	public static readonly string Configs = FindConfigs();
	static readonly string[] configFiles = { "item", "shop", "local", "skill", "upgrade", "farm", "premium" };

	static string FindConfigs()
	{
		DirectoryInfo d = new DirectoryInfo(System.AppContext.BaseDirectory);
		while (!System.IO.File.Exists(Path.Combine(d.FullName, "Game.sln"))) d = d.Parent;
		return Path.Combine(d.FullName, "configs");
	}

	public static string Config(string name) { return "@" + Path.Combine(Configs, name); }

	public static void Start(params string[] commands)
	{
		System.Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
		// A new program has no clock left running from the last test's battle.
		Manager.BattleManager.tmr?.Stop();
		Host.Start();
		Do(commands);
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Host.Execute(c);
	}

	/// <summary>The start, answered as the server does: the versions, then each config it asks for.</summary>
	public static void ToMenu(bool versionAnswer = true)
	{
		Start("wait 2", "reply GET_VERSION 1=s:1,1,1,1,1,1,1");
		for (int i = 0; i < configFiles.Length; i++) Do("reply 120 1=i:" + (i + 1) + " 2=s:" + Config(configFiles[i] + ".xml"));
		Do("wait 1");
		if (versionAnswer) Do("reply 100 1=s:" + ServerInit.server_need_version + " 2=s:" + ServerInit.client_version, "wait 0.5");
	}

	/// <summary>Logged in as "tester": the lobby ("game_menu").</summary>
	public static void Login()
	{
		ToMenu();
		Do("type Menu/Input tester", "type Menu/Input2 secret", "click Menu/b_Login", "reply LOGIN 1=i:7 2=i:0 3=i:1", "wait 0.5");
	}

	/// <summary>Logged in, with the own player's data (configs/player.json) answered as the server does.</summary>
	public static void ToLobby()
	{
		Login();
		Do("reply ON_SERVER 1=i:1 2=z:" + Config("player.json") + " 3=s:one 4=s:01.01.2025 12:00:00", "wait 0.5");
	}

	public static List<SentOperation> Sent(byte code) { return PhotonPeer.SentOperations.Where(o => o.Code == code).ToList(); }
	public static List<SentOperation> Sent(ClientServerOprCode code) { return Sent((byte)code); }
	public static GameObject Find(string path) { return Host.Find(path); }
	public static string Label(string path) { return Find(path).GetComponent<UILabel>().text; }
}

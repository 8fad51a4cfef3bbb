using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the program as the host does: from scene 0, with typed commands.</summary>
static class Game
{
	public static void Start(params string[] commands)
	{
		System.Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
		Host.Start();
		Do(commands);
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Host.Execute(c);
	}

	public static List<SentOperation> Sent(byte code) { return PhotonPeer.SentOperations.Where(o => o.Code == code).ToList(); }
	public static byte Op(ClientServerOprCode code) { return (byte)code; }
	public static GameObject Find(string path) { return Host.Find(path); }
}

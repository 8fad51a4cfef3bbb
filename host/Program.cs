// The start: plays Unity's part. It builds scene 0 from the scene list and runs the game loop, reading typed
// commands, one a line, from standard input (see README.md).
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.Start();
		string line;
		while (!Host.Quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try { Host.Execute(line); }
			catch (Exception e) { Console.WriteLine("[host] " + e.Message); }
		}
		return 0;
	}
}

// The start (stands in for the engine's player): `dotnet run --project stubs/Player -- [Scene]` plays from
// LogoTalbeLia or the scene named, with the server stand-in on this machine (its state in server-state.json
// beside the PlayerPrefs file), reading commands from stdin. Random numbers are seeded from the clock.
using System;
using System.IO;
using GameServer;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = args.Length > 0 ? args[0] : "LogoTalbeLia";
			string prefs = Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
			if (string.IsNullOrEmpty(prefs)) prefs = Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt");
			string state = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(prefs)), "server-state.json");
			using (StandInServer server = StandInServer.Start(0, state))
			{
				EngineHost.RandomSeed = Environment.TickCount;
				Runner runner = new Runner(Console.WriteLine);
				runner.Start(scene, server.Url, prefs);
				runner.Run(Console.In);
			}
			return 0;
		}
	}
}

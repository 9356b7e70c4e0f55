// The start of the game here: loads the Start scene and turns typed commands into what a player's
// taps would make Unity and NGUI do.
//   dotnet run --project examples/Host [-- --prefs FILE] [--online]
using System;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] theArgs)
		{
			string prefs = null;
			bool online = false;
			for (int i = 0; i < theArgs.Length; i++)
			{
				if (theArgs[i] == "--prefs" && i + 1 < theArgs.Length) prefs = theArgs[++i];
				else if (theArgs[i] == "--online") online = true;
			}
			if (prefs != null) PlayerPrefs.UseFile(prefs);

			LeaderboardServer.LeaderboardServer server = null;
			if (online)
			{
				server = new LeaderboardServer.LeaderboardServer();
				server.Start();
				Console.WriteLine("leaderboard server stand-in at " + server.Url);
			}

			Scenes.Start(server != null ? server.Url : null);
			Console.WriteLine(Commands.Help);
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			{
				Console.Write(Commands.Run(line));
			}
			if (server != null) server.Stop();
		}
	}
}

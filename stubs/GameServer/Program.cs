// Start of the game servers' stand-in: reads the ports from Resources/conf (ServerGateway, AnalyticsURL),
// serves the assets from Resources/, and runs until stopped (Ctrl+C or end of the process).
// Usage: GameServer [RESOURCES_DIR [DAILY_BONUS_DAY]] (the daily bonus row sent with each player's first answer of a day)
// Lines on standard input are messages to send, "TYPE BODY" (see GameServer.ReadMessages), each with the next answer to a player.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

public static class Program
{
	public static void Main(string[] args)
	{
		string resources = args.Length > 0 ? args[0] : FindResources();
		int gatewayPort = 5050;
		int analyticsPort = 5055;
		string conf = Path.Combine(resources, "conf.txt");
		if (File.Exists(conf))
		{
			foreach (string line in File.ReadAllLines(conf))
			{
				string[] parts = line.Split('=');
				if (parts.Length < 2) continue;
				if (parts[0] == "ServerGateway") gatewayPort = new Uri(parts[1].Trim()).Port;
				if (parts[0] == "AnalyticsURL") analyticsPort = int.Parse(parts[1].Substring(parts[1].LastIndexOf(':') + 1).Trim());
			}
		}
		GameServer server = new GameServer();
		if (args.Length > 1) server.dailyBonusDay = int.Parse(args[1]);
		server.Start(gatewayPort, analyticsPort, resources);
		if (Console.IsInputRedirected) Task.Run(() => server.ReadMessages(Console.In)); // a terminal stays free for a job in the background
		ManualResetEvent stopped = new ManualResetEvent(false);
		Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => stopped.Set();
		stopped.WaitOne();
		server.Stop();
	}

	/// <summary>The Resources folder of the project: looked for from the working folder up, then from the program's folder up.</summary>
	static string FindResources()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
		{
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
			{
				string candidate = Path.Combine(dir.FullName, "Resources");
				if (File.Exists(Path.Combine(candidate, "conf.txt"))) return candidate;
			}
		}
		return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
	}
}

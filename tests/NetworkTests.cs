using System;
using System.IO;
using Xunit;

/// <summary>Tests that start the game server stand-in: it listens on the ports Resources/conf names, so they run one at a time.</summary>
[CollectionDefinition("GameServer", DisableParallelization = true)]
public class GameServerCollection { }

[Collection("GameServer")]
public class NetworkTests
{
	/// <summary>The stand-in started on the gateway and analytics ports of the conf the start reads, its log kept; it serves
	/// the assets from that Resources folder, or from the folder assets.</summary>
	public static GameServer StartServer(StringWriter serverLog, string assets = null)
	{
		string resources = Environment.GetEnvironmentVariable("TT_RESOURCES") ?? Game.FindResources();
		int gatewayPort = 0, analyticsPort = 0;
		foreach (string line in File.ReadAllLines(Path.Combine(resources, "conf.txt")))
		{
			if (line.StartsWith("ServerGateway=")) gatewayPort = new Uri(line.Substring(14).Trim()).Port;
			if (line.StartsWith("AnalyticsURL=")) analyticsPort = int.Parse(line.Substring(line.LastIndexOf(':') + 1).Trim());
		}
		GameServer server = new GameServer { log = serverLog };
		server.Start(gatewayPort, analyticsPort, assets ?? resources);
		return server;
	}

	/// <summary>A copy of the Resources folder the start reads, for a test's own data.</summary>
	public static string CopyOfResources()
	{
		string resources = Environment.GetEnvironmentVariable("TT_RESOURCES") ?? Game.FindResources();
		string copy = Path.Combine(HostRun.NewPlayerData(), "Resources");
		foreach (string file in Directory.GetFiles(resources, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(copy, Path.GetRelativePath(resources, file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to);
		}
		return copy;
	}

	[Fact]
	public void NetworkControlRequestsGuidsAndAnalyticsLinesReachTheServer()
	{
		string data = DenSave.NewDenPastTutorialOnItsOwnServer();

		// A new server run sends the client its settings (analytics on) with its first answer, the
		// GUID block the den asks for as it loads. Then two visits to the shop make an analytics
		// entry (a screen is logged when the next one opens), sent on the conf's 60 s interval.
		StringWriter serverLog = new StringWriter();
		GameServer server = StartServer(serverLog);
		string log;
		try
		{
			log = HostRun.Run(data, DenSave.ToDen + "tap Tutorial_Dialog/buttonOK\nwait 1\ntap shopBtn\nwait 1\ntap Shop/closeButton\nwait 1\n"
				+ "tap shopBtn\nwait 62\nquit\n");
		}
		finally
		{
			server.Stop();
		}
		string seen;
		lock (serverLog) seen = serverLog.ToString();

		Assert.Contains("NetworkControl: gGuid -> http://127.0.0.1:", log);
		Assert.Contains("gateway gGuid", seen);
		Assert.Contains("analytics ", seen);
		lock (server.analyticsLines) Assert.Contains(server.analyticsLines, l => l.Contains("/store"));
		Assert.DoesNotContain("AsyncSocket: could not send", log);
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

/// <summary>The den by day and by night on the device's clock (the moon, its light on the sky), in a seasonal world by today's date, and at the quality level
/// of the device (the sky's sparkles, the splash art); the sky's texture scrolls.</summary>
[Collection("GameServer")]
public class DayNightTests
{
	/// <summary>A time zone where the local hour is now the given one (Etc/GMT-N is N hours ahead of UTC).</summary>
	static string ZoneAt(int hour)
	{
		int offset = ((hour - DateTime.UtcNow.Hour) % 24 + 24) % 24;
		if (offset > 14) offset -= 24;
		return "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset);
	}

	/// <summary>A new player's den at the given hour, shown, with the start's variables.</summary>
	static string Den(int hour, string variable = null, string value = null)
	{
		Dictionary<string, string> env = new Dictionary<string, string> { ["TZ"] = ZoneAt(hour) };
		if (variable != null) env[variable] = value;
		string log = HostRun.Run(HostRun.NewPlayerData(), DenSave.NewPlayerToDen + "wait 12\nshow\nquit\n", env: env);
		Assert.DoesNotContain("Exception:", log);
		return log;
	}

	[Fact]
	public void TheDenIsNightAtMidnightDayAtNoonAlwaysNightInItsSeasonAndLowQualityUnlessTheDeviceIsListed()
	{
		// Data of its own, served by the game server: the night-only world's season runs from two days before today to two days after.
		string season = NetworkTests.CopyOfResources();
		string chart = Path.Combine(season, "Charts", "WorldChart.csv");
		File.WriteAllText(chart, File.ReadAllText(chart).Replace(",1,10-25,11-01", ",1," + DateTime.UtcNow.AddDays(-2).ToString("MM-dd") + "," + DateTime.UtcNow.AddDays(2).ToString("MM-dd")));

		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			string night = Den(0);
			Assert.Contains("WorldData: Using default world WorldMain", night);
			Assert.Matches(@"world: WorldMain day cycle (0\.9\d|1\.00) quality Low\nden: moon at height 4\.\d\nsky: lit from height 4\.\d, its texture at -2\.\d\d\nsplash: SplashScreen_LQ\(Clone\)\n", night);

			string day = Den(12, "TT_DEVICE", "Nexus 7");
			Assert.Matches(@"world: WorldMain day cycle 0\.0\d quality High\nden: moon at height 1[12]\.\d, sky sparkles\nsky: lit from height 1[12]\.\d, its texture at -2\.\d\d\nsplash: SplashScreen\(Clone\)\n", day);

			server.Stop();
			server = NetworkTests.StartServer(new StringWriter(), season);
			string seasonal = Den(12);
			Assert.Contains("WorldData: Using seasonal world WorldMainHalloween", seasonal);
			Assert.Matches(@"world: WorldMainHalloween day cycle 1\.00 quality Low\nden: moon at height 4\.0\n", seasonal);
		}
		finally
		{
			server.Stop();
		}
	}
}

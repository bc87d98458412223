using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("GameServer")]
public class DebugPopupTests
{
	const string Values = "get PlayerData level\nget PlayerData gems\nget PlayerData stars\nget DayCycleManager timeMultiplier\nget DebugManager freeEnergy\n";
	const string Levels = "get PlayerData level\nget PlayerData experience\n";

	static int Value(string log, string member, int nth)
	{
		return int.Parse(Regex.Matches(log, @"\[Host\] get \w+ " + member + @": (\d+)")[nth].Groups[1].Value);
	}

	/// <summary>From the den: the HUD's debug button opens the popup; its buttons give gems, stars, a level, a faster clock and free
	/// energy, and switch a silhouette option; then the hide-UI button hides the HUD.</summary>
	[Fact]
	public void TheDebugPopupsActionsChangeTheDenAndTheHUDHides()
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		string log;
		try
		{
			log = HostRun.Run(DenSave.NewDenPastTutorial(), DenSave.ToDen + Values + "tap DebugBtn\nwait 1\nshow\n"
				+ "tap buttonGiveGems\ntap buttonGiveStars\ntap buttonLevelPlus\ntap buttonTime50X\ntap buttonFreeEnergy\ntap buttonNewSaleSil\n"
				+ "wait 1\nshow\n" + Values + string.Concat(Enumerable.Repeat("tap buttonLevelPlus\n", 36)) + Levels
				+ "tap buttonLevelMinus\n" + Levels + "tap buttonLevelMinus\nwait 1\nshow\n" + Levels
				+ "tap buttonClose\nwait 1\ntap DebugHideUI\nframes 2\nshow\nquit\n");
		}
		finally { server.Stop(); }

		Assert.Contains("popup: Debug", log);
		Assert.Contains("Debug/newSaleSilText: On", log);
		Assert.Equal(Value(log, "level", 0) + 1, Value(log, "level", 1));
		// Up to the top level (LevelChart's last row) and no further, then down a level a tap with the experience.
		Assert.Equal(new[] { 40, 39, 38 }, new[] { Value(log, "level", 2), Value(log, "level", 3), Value(log, "level", 4) });
		Assert.Equal(new[] { 70700, 67000, 63400 }, new[] { Value(log, "experience", 0), Value(log, "experience", 1), Value(log, "experience", 2) });
		Assert.Contains("labelLevel: Level 38", log);
		Assert.Equal(Value(log, "gems", 0) + 1000, Value(log, "gems", 1));
		Assert.Equal(Value(log, "stars", 0) + 100, Value(log, "stars", 1));
		Assert.Equal(1, Value(log, "timeMultiplier", 0));
		Assert.Equal(50, Value(log, "timeMultiplier", 1));
		Assert.Contains("get DebugManager freeEnergy: True", log);
		Assert.Single(Regex.Matches(log, "hud: hidden"));
		Assert.DoesNotContain("Exception:", log);
	}

	/// <summary>A release build (debug options off before the core scene starts) removes the debug and hide-UI buttons.</summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ReleaseModeRemovesTheDebugButtonsOnceTheCoreSceneStarts(bool debugOptions)
	{
		string log = HostRun.Run(HostRun.NewPlayerData(), "wait 3\ntap IntroSceneControl\nget DebugManager enableDebugOptions " + debugOptions
			+ "\nwait 10\ntap DebugBtn\ntap DebugHideUI\nquit\n");

		Assert.Contains("[Host] 4_MainMenu InitFinished", log);
		Assert.Equal(!debugOptions, log.Contains("[Host] no active object DebugBtn"));
		Assert.Equal(!debugOptions, log.Contains("[Host] no active object DebugHideUI"));
	}
}

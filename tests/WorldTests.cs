using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The den of 5_Main, reached as a new player reaches it (the game server stand-in running).</summary>
[Collection("GameServer")]
public class WorldTests
{
	/// <summary>First launch: skip the intro, type a name in the new-player popup and play.</summary>
	const string NewDen = "wait 3\ntap IntroSceneControl\nwait 10\ntap MM_New_User_First_Start/nameField\ntype Tester\ntap MM_New_User_First_Start/buttonPlay\n";

	static string Run(string commands)
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			return HostRun.Run(HostRun.NewPlayerData(), commands);
		}
		finally
		{
			server.Stop();
		}
	}

	/// <summary>The screens `show` printed, in order.</summary>
	static string[] Screens(string log)
	{
		MatchCollection ms = Regex.Matches(log, @"^level: [^\n]*\n(?:(?:  |popup: |den: )[^\n]*\n)*", RegexOptions.Multiline);
		string[] screens = new string[ms.Count];
		for (int i = 0; i < ms.Count; i++) screens[i] = ms[i].Value;
		return screens;
	}

	[Fact]
	public void TheFirstPetDropsThroughThePortalOntoTheSurfaceAndWalksToTheNextTile()
	{
		string log = Run(NewDen + "wait 5\nshow\nwait 6\nshow\nquit\n");

		Assert.Contains("[Host] 5_Main InitFinished", log);
		string[] screens = Screens(log);
		Assert.Equal(2, screens.Length);
		Assert.Contains("den: plant patch 1 PlantPatch1 (Clear)", screens[0]);
		Assert.Matches(@"den: pet \w+ at tile 14,0 ", screens[0]);
		Assert.Matches(@"den: pet \w+ at tile 13,0 ", screens[1]);
		Assert.Contains("HUD_TopBar/labelBunnies: 1/3", screens[1]);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void ATapOnAClearPlantPatchOpensTheSeedBar()
	{
		// The tutorial locks the patches until its end: the debug menu's Tutorial:Skip while the portal opens.
		string log = Run(NewDen + "wait 2\nget TutorialManager TutorialSkipped\nwait 9\nshow\ntap PlantPatch1\nshow\nquit\n");

		string[] screens = Screens(log);
		Assert.Equal(2, screens.Length);
		Assert.Contains("den: plant patch 1 PlantPatch1 (Clear)", screens[0]);
		Assert.DoesNotContain("popup: ModeBar_Seed", screens[0]);
		Assert.Contains("popup: ModeBar_Seed", screens[1]);
		Assert.DoesNotContain("Exception:", log);
	}
}

using System.IO;
using Xunit;

/// <summary>A new player starts a den: the main menu's new-player popup, a name typed, Play, the den and its top bar.</summary>
[Collection("GameServer")]
public class NewPlayerTests
{
	const string ToNewPlayerPopup = "wait 3\ntap IntroSceneControl\nwait 10\n";

	/// <summary>From a first launch: skip the intro, type the name in the new-player popup and play.</summary>
	public static string NewPlayer(string name)
	{
		return ToNewPlayerPopup + "tap MM_New_User_First_Start/nameField\ntype " + name + "\ntap MM_New_User_First_Start/buttonPlay\n";
	}

	/// <summary>A run of the game with the game server stand-in up.</summary>
	public static string Run(string data, string commands)
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			return HostRun.Run(data, commands);
		}
		finally
		{
			server.Stop();
		}
	}

	public static BVModels.GlobalState OnlySave(string data)
	{
		string[] files = Directory.GetFiles(Path.Combine(data, "saves"), "*.sav", SearchOption.AllDirectories);
		Assert.Single(files);
		return SerializerUtil.deserializeGlobalState(File.ReadAllText(files[0]));
	}

	[Fact]
	public void ANamedNewPlayerPlaysIntoANewDenWithTheTopBar()
	{
		string data = HostRun.NewPlayerData();
		string log = Run(data, DenSave.NewPlayerToDen + "get SplashScreen IsShown\nwait 5\nget SplashScreen IsShown\nshow\nget PlayerData experience\nquit\n");

		Assert.Contains("[Host] get SplashScreen IsShown: True\n", log);
		Assert.Contains("[Host] 5_Main InitFinished", log);
		Assert.Contains("[Host] get SplashScreen IsShown: False\n", log);
		Assert.Contains("level: 5_Main", log);
		Assert.DoesNotContain("popup: MM_New_User_First_Start", log.Substring(log.IndexOf("level: 5_Main")));
		Assert.Contains("HUD_TopBar/labelName: Bob\n", log);
		Assert.Contains("HUD_TopBar/labelLevel: Level 1\n", log);
		Assert.Contains("HUD_TopBar/labelBunnies: 1/3\n", log);
		Assert.Contains("HUD_TopBar/labelGems: 0\n", log);
		Assert.Contains("HUD_TopBar/labelStars: 11\n", log);
		Assert.Contains("[Host] get PlayerData experience: 10\n", log);
		Assert.Matches(@"den: pet \w+ at tile", log);
		Assert.Contains("den: plant patch 1 PlantPatch1 (Clear)", log);
		Assert.Contains("den: plant patch 3 PlantPatch3 (Overgrown)", log);
		Assert.DoesNotContain("Exception:", log);
		// The local account and its save.
		Assert.Equal("Bob", OnlySave(data).saveAlias);
		Assert.Contains("LastPlayedBvId", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
	}

	[Fact]
	public void ARefusedNameKeepsThePopupOpenAndALongNameIsCut()
	{
		string data = HostRun.NewPlayerData();
		// Only refused characters leave the name empty: Play stays off and the field asks for a name again.
		string log = Run(data, ToNewPlayerPopup + "tap MM_New_User_First_Start/nameField\ntype !!!\nframes 2\n"
			+ "tap MM_New_User_First_Start/buttonPlay\nwait 1\nshow\n"
			+ "tap MM_New_User_First_Start/nameField\ntype Abcdefghij Klmnopqrstuvwxyz\nframes 2\ntap MM_New_User_First_Start/buttonPlay\nwait 5\nshow\nquit\n");

		int den = log.IndexOf("level: 5_Main");
		Assert.True(den > 0, log);
		string refused = log.Substring(0, den);
		Assert.Contains("level: 4_MainMenu\n", refused);
		Assert.Contains("popup: MM_New_User_First_Start", refused);
		Assert.Contains("MM_New_User_First_Start/nameField: Menu tap to enter name", refused);
		// A name past 20 characters is cut to 20.
		Assert.Contains("HUD_TopBar/labelName: Abcdefghij Klmnopqrs\n", log.Substring(den));
		Assert.Equal("Abcdefghij Klmnopqrs", OnlySave(data).saveAlias);
	}

	[Fact]
	public void WithoutTheServerPlayAsksForTheInternetAndOkChecksAgain()
	{
		// No game server: Play keeps the name and asks for a connection; OK checks again behind the spinner and, still
		// without one, asks again.
		string log = HostRun.Run(HostRun.NewPlayerData(), NewPlayer("Bob") + "wait 1\nshow\ntap OK_Dialog/buttonOK\nwait 1\nshow\nwait 3\nshow\nquit\n");

		string[] screens = log.Split("level: 4_MainMenu\n");
		Assert.Equal(4, screens.Length);
		Assert.Contains("OK_Dialog/titleLabel: Internet required title", screens[1]);
		Assert.Contains("popup: Loading_Spiral", screens[2]);
		Assert.Contains("popup: OK_Dialog", screens[3]);
		Assert.DoesNotContain("5_Main", log);
	}
}

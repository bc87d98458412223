using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Saves on disk: a den resumed on the next start, and switching between two saved players on the main menu.</summary>
[Collection("GameServer")]
public class SaveTests
{
	/// <summary>The top bar's texts and the den's objects of the last `show` in the log (the moon moves with the clock).</summary>
	static string LastDen(string log)
	{
		string screen = log.Substring(log.LastIndexOf("level: "));
		return string.Join("\n", Regex.Matches(screen, @"HUD_TopBar/label\w+: [^\n]*|den: (?!moon)[^\n]*"));
	}

	[Fact]
	public void ADenSavedPastTheDiskIntervalIsResumedOnTheNextStart()
	{
		string data = HostRun.NewPlayerData();
		string first = NewPlayerTests.Run(data, NewPlayerTests.NewPlayer("Bob") + "wait 65\nshow\nquit\n");
		string second = NewPlayerTests.Run(data, "wait 5\nshow\nquit\n");

		Assert.Contains("*** only one save file on disk", second);
		Assert.DoesNotContain("popup: MM_", second);
		Assert.Contains("HUD_TopBar/labelName: Bob\n", second);
		Assert.Matches(@"den: pet \w+ at tile", LastDen(first));
		Assert.Equal(LastDen(first), LastDen(second));
		Assert.DoesNotContain("Exception:", second);
	}

	[Fact]
	public void ASecondPlayerMadeFromTheDenGetsTheirOwnDenAndSwitchUserLoadsTheOther()
	{
		string data = HostRun.NewPlayerData();
		// Bob's den, left for the main menu through the settings, then a new player from the switch-user list.
		string first = NewPlayerTests.Run(data, NewPlayerTests.NewPlayer("Bob") + "wait 8\ntap SettingsBtn\nwait 1\ntap Settings/buttonMainMenu\nwait 3\nshow\n"
			+ "tap MM_Switch_User/buttonNewUser\nwait 1\ntap MM_New_User_First_Start/nameField\ntype Ann\ntap MM_New_User_First_Start/buttonPlay\nwait 8\nshow\nquit\n");
		string[] screens = first.Split("level: ");
		Assert.Equal(3, screens.Length);
		Assert.StartsWith("4_MainMenu", screens[1]);
		Assert.Matches(@"MM_Switch_User/scroller/buttonsGroup/Bob\w+/labelDescription: Bob\n", screens[1]);
		Assert.StartsWith("5_Main", screens[2]);
		Assert.Contains("HUD_TopBar/labelName: Ann\n", screens[2]);
		Assert.Matches(@"den: pet \w+ at tile", screens[2]);
		Assert.DoesNotContain("Exception:", first);
		string[] saves = Directory.GetDirectories(Path.Combine(data, "saves"));
		Assert.Equal(2, saves.Length);

		// The next start shows the last player, Ann; Switch User lists both and loads Bob's den.
		string bobId = Path.GetFileName(System.Array.Find(saves, dir => SerializerUtil.deserializeGlobalState(File.ReadAllText(Path.Combine(dir, "globalState.sav"))).saveAlias == "Bob"));
		string log = NewPlayerTests.Run(data, "wait 3\nshow\ntap MainMenuButtons/buttonSwitchUser\nwait 1\nshow\n"
			+ "tap Bob" + bobId + "/buttonPlay\nwait 5\nshow\nquit\n");

		screens = log.Split("level: ");
		Assert.Equal(4, screens.Length);
		Assert.StartsWith("4_MainMenu", screens[1]);
		Assert.Contains("MainMenuButtons/labelUser: Ann\n", screens[1]);
		Assert.Contains("popup: MM_Switch_User", screens[2]);
		Assert.Contains("/Bob" + bobId + "/labelDescription: Bob\n", screens[2]);
		Assert.Matches(@"/Ann\w+/labelDescription: Ann\n", screens[2]);
		Assert.StartsWith("5_Main", screens[3]);
		Assert.Contains("HUD_TopBar/labelName: Bob\n", screens[3]);
		Assert.Contains("LastPlayedBvId\ts\t" + bobId, File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void AnOldSaveIsConvertedToTheNewIdsWhenLoaded()
	{
		string data = HostRun.NewPlayerData();
		NewPlayerTests.Run(data, NewPlayerTests.NewPlayer("Bob") + "wait 65\nquit\n");
		string file = Directory.GetFiles(Path.Combine(data, "saves"), "*.sav", SearchOption.AllDirectories)[0];
		BVModels.GlobalState old = SerializerUtil.deserializeGlobalState(File.ReadAllText(file));
		old.dataVersion = "0.3";
		foreach (BVModels.BunnyState pet in old.gameData.bunnyList.serializableItems.Values) pet.bunnyDefID = "0x512bd78f001c002b";
		File.WriteAllText(file, SerializerUtil.serializeGlobalState(old));

		string log = NewPlayerTests.Run(data, "wait 5\nshow\nquit\n");

		Assert.Matches(@"den: pet \w+ at tile", LastDen(log));
		// The upgraded save skips the tutorial, which brings a player to level 4.
		Assert.Contains("HUD_TopBar/labelLevel: Level 4\n", log);
		BVModels.GlobalState converted = NewPlayerTests.OnlySave(data);
		Assert.Equal("0.4", converted.dataVersion);
		Assert.All(converted.gameData.bunnyList.serializableItems.Values, pet => Assert.Equal("4706", pet.bunnyDefID));
		Assert.DoesNotContain("Exception:", log);
	}
}

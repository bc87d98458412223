using System;
using System.IO;
using Xunit;

[Collection("GameServer")]
public class LevelUpTests
{
	/// <summary>In a den past the tutorial (level 4), its two saved tutorial dialogs closed first; from then on the
	/// server sends the day's daily bonus row dailyBonusDay (0: none).</summary>
	public static string RunInDen(string commands, int dailyBonusDay = 0)
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			string data = DenSave.NewDenPastTutorial();
			server.dailyBonusDay = dailyBonusDay;
			return HostRun.Run(data, DenSave.ToDen + "tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\n" + commands + "quit\n");
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void CrossingALevelShowsThePopupGivesItsStarsAndListsTheUnlockedItems()
	{
		// Level 5 needs 700 XP (LevelChart); the den has 450. The play paths (harvest, dig, quest) all end in this call.
		string log = RunInDen("show\nget PlayerData AddExperience 250 true\nwait 9\nshow\ntap Level_Up/scroller/buttonsGroup/096\nframes 2\nshow\n");
		string[] screens = log.Split("level: 5_Main\n");
		Assert.Equal(4, screens.Length);

		Assert.Contains("HUD_TopBar/labelLevel: Level 4", screens[1]);
		Assert.Contains("HUD_TopBar/labelStars: 11", screens[1]);
		Assert.DoesNotContain("popup: Level_Up", screens[1]);

		Assert.Contains("HUD_TopBar/labelLevel: Level 5", screens[2]);
		Assert.Contains("HUD_TopBar/labelStars: 14", screens[2]);
		Assert.Contains("popup: Level_Up", screens[2]);
		Assert.Contains("Level_Up/labelLevelNumber: 5", screens[2]);
		Assert.Contains("Level_Up/scroller/buttonsGroup/100/labelStarNum: 3", screens[2]);
		Assert.Contains("Level_Up/scroller/buttonsGroup/099/labelDescription: Levelup one more garden plot", screens[2]);
		Assert.Contains("Level_Up/scroller/buttonsGroup/098/labelDescription: Levelup one more active bunny", screens[2]);
		Assert.Contains("Level_Up/scroller/buttonsGroup/096/labelDescription: Levelup furniture unlock Bunk Bed", screens[2]);

		// The unlocked furniture opens the buy popup over the level-up screen.
		Assert.Contains("popup: Store_Buy_Item", screens[3]);
		Assert.Contains("Store_Buy_Item/labelName: Bunk Bed", screens[3]);
		Assert.DoesNotContain("Exception:", log);
	}
}

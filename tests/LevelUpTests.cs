using System.Text.RegularExpressions;
using Xunit;

[Collection("GameServer")]
public class LevelUpTests
{
	/// <summary>The two tutorial dialogs the den's save brings back, closed.</summary>
	public const string CloseDialogs = "tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\n";

	[Fact]
	public void CrossingALevelShowsThePopupGivesItsStarsAndListsTheUnlockedItems()
	{
		// Level 5 needs 700 XP (LevelChart); the den has 450. A harvest, a dig or a collected goal ends in this same call.
		string log = DenSave.RunPastTutorial(CloseDialogs
			+ "show\nget PlayerData AddExperience 250 true\nwait 9\nshow\ntap Level_Up/scroller/buttonsGroup/096\nframes 2\nshow\n");
		string[] screens = Regex.Split(log, "(?=level: 5_Main)");
		Assert.Equal(4, screens.Length);

		Assert.Contains("HUD_TopBar/labelLevel: Level 4", screens[1]);
		Assert.Contains("HUD_TopBar/labelStars: 11\n", screens[1]);
		Assert.DoesNotContain("popup: Level_Up", screens[1]);

		Assert.Contains("HUD_TopBar/labelLevel: Level 5", screens[2]);
		Assert.Contains("HUD_TopBar/labelStars: 14\n", screens[2]);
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

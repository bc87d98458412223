using System.Text.RegularExpressions;
using Xunit;

[Collection("GameServer")]
public class LevelUpTests
{
	/// <summary>The two tutorial dialogs the den's save brings back, closed.</summary>
	public const string CloseDialogs = "tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\n";

	/// <summary>Full-grown carrots (5 XP to pick) in the first plant patch, with the camera over it.</summary>
	public static void RipeCarrots(BVModels.GlobalState s)
	{
		foreach (BVModels.PlantPatchState patch in s.gameData.plantPatchList.serializableItems.Values)
			if (patch.worldID == 1) { patch.state = (int)PlantPatchCurrentState.FullGrownPlant; patch.plantDefId = "300"; patch.timeSincePlanted = 30; patch.growthTime = 30; }
		s.gameData.gameCamera.position.x = 5f;
	}

	[Fact]
	public void CrossingALevelShowsThePopupGivesItsStarsAndListsTheUnlockedItems()
	{
		// Level 5 needs 700 XP (LevelChart); the den is at level 4 with 698, and picking the carrots gives 5.
		string log = DenSave.RunPastTutorial(CloseDialogs
			+ "show\ntap Carrot Patch\nwait 9\nshow\ntap Level_Up/scroller/buttonsGroup/096\nframes 2\nshow\nget PlayerData experience\n", s =>
			{
				s.playerData.level = 4;
				s.playerData.experience = 698;
				RipeCarrots(s);
			});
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
		Assert.Contains("get PlayerData experience: 703", log);
		Assert.DoesNotContain("Exception:", log);
	}
}

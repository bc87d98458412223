using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The garden: seeds bought from the seed bar and dragged onto a clear patch, growth (the plants' scale from
/// the plant chart), finishing with stars, the harvest.</summary>
[Collection("GameServer")]
public class GardenTests
{
	const string CloseDialogs = "tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\n";

	[Fact]
	public void SeedsArePlantedGrownFinishedWithStarsAndPickedIntoTheInventory()
	{
		// Level 4 (past the tutorial's top-up) with 3 gems: radish seeds (4 gems) can't be had, carrot seeds (2) can.
		string log, opened;
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			string data = DenSave.NewDenPastTutorial();
			DenSave.EditSave(data, s =>
			{
				s.playerData.level = 4;
				s.playerData.experience = 450;
				s.playerData.gems = 3;
				s.gameData.gameCamera.position.x = 5f; // the camera left over the first patch
			});
			log = HostRun.Run(data, DenSave.ToDen + CloseDialogs
				+ "tap PlantPatch1\nwait 1\nshow\n"
				+ "drag 000_0000004_RadishSeeds PlantPatch1\nwait 2\nshow\ntap OK_Dialog/buttonOK\nwait 1\n"
				+ "tap PlantPatch1\nwait 1\ndrag 000_0000002_CarrotSeeds PlantPatch1\nwait 2\nshow\n"
				+ "wait 10\ntap Carrot Patch\nwait 1\ntap Object_PlantPatch/buttonFinishNow\nwait 1\ntap YesNo_Dialog/buttonYes\nwait 1\nshow\n"
				+ "tap Carrot Patch\nwait 1\nshow\nget PlayerData GetInventoryItem 300\nquit\n");
			// Back at level 1 with patch 3 overgrown: the start's level-up (the tutorial's top-up) opens it; seeds dragged onto the clear patches in a row.
			DenSave.EditSave(data, s =>
			{
				s.playerData.level = 1;
				s.playerData.experience = 0;
				foreach (BVModels.PlantPatchState patch in s.gameData.plantPatchList.serializableItems.Values)
					if (patch.worldID == 3) patch.state = (int)PlantPatchCurrentState.Overgrown;
				foreach (BVModels.QuestState quest in s.gameData.questList.serializableItems.Values)
					if (quest.defID == "1002") quest.isCompleted = quest.isCollected = true; // the planting goal's popup would close the bar
			});
			opened = HostRun.Run(data, DenSave.ToDen + "show\ntap PlantPatch1\nwait 1\n"
				+ "drag 000_0000002_CarrotSeeds PlantPatch1\nwait 2\ndrag 000_0000004_RadishSeeds PlantPatch2\nwait 2\nshow\n"
				+ "drag 000_0000002_CarrotSeeds PlantPatch3\nwait 2\nshow\nquit\n");
		}
		finally
		{
			server.Stop();
		}

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		// The patch's seed bar lists the seeds with their price and growth time.
		Assert.Contains("ModeBar_Inventory/scroller/buttonsGroup/000_0000002_CarrotSeeds/groupPrice/labelPrice: 2", shows[1]);
		Assert.Contains("ModeBar_Inventory/scroller/buttonsGroup/000_0000002_CarrotSeeds/groupTime/labelTime: 30 Time sec", shows[1]);
		// Radish seeds cost more than the player has: refused with a dialog, the patch stays clear.
		Assert.Contains("HUD_TopBar/labelGems: 3\n", shows[2]);
		Assert.Contains("OK_Dialog/labelDialogText: Error cant afford", shows[2]);
		Assert.Contains("den: plant patch 1 PlantPatch1 (Clear)", shows[2]);
		// Patch 3, saved overgrown at level 1, opens at level 4.
		Assert.Contains("den: plant patch 3 PlantPatch3 (Clear)", shows[2]);
		// Carrot seeds planted: the gems are taken and the patch grows carrots, small at first.
		Assert.Contains("HUD_TopBar/labelGems: 1\n", shows[3]);
		Assert.Contains("den: plant patch 1 Carrot Patch (GrowingPlant)", shows[3]);
		Assert.Contains("den: plants of patch 1 at scale 0.2", shows[3]);
		// Finished now for a star: full grown, at the chart's full size.
		Assert.Contains("HUD_TopBar/labelStars: 10\n", shows[4]);
		Assert.Contains("den: plant patch 1 Carrot Patch (FullGrownPlant)", shows[4]);
		Assert.Contains("den: plants of patch 1 at scale 1.20", shows[4]);
		// Picked: the carrot is in the inventory and the patch is clear again.
		Assert.Contains("den: plant patch 1 Carrot Patch (Clear)", shows[5]);
		Assert.Contains("[Host] get PlayerData GetInventoryItem 300: {ownedNumber=1,", log);
		Assert.DoesNotContain("Exception:", log);

		// The start's level-up opens patch 3 at once; the seed bar stays open while a patch is clear, and closes once the last is planted.
		string[] opens = Regex.Split(opened, "(?=level: 5_Main)");
		Assert.Contains("den: plant patch 3 PlantPatch3 (Clear)", opens[1]);
		Assert.Contains("den: plant patch 1 Carrot Patch (GrowingPlant)", opens[2]);
		Assert.Contains("den: plant patch 2 Radish Patch (GrowingPlant)", opens[2]);
		Assert.Contains("popup: ModeBar_Seed\n", opens[2]);
		Assert.Contains("den: plant patch 3 Carrot Patch (GrowingPlant)", opens[3]);
		Assert.DoesNotContain("popup: ModeBar_Seed", opens[3]);
		Assert.DoesNotContain("Exception:", opened);
	}

	[Fact]
	public void PlantsGrowOnWhileTheGameIsClosed()
	{
		// Carrots (30 s to grow) planted just before quitting a session that ran a minute, then a real wait of their growing time before the next start.
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			string data = DenSave.NewDenPastTutorial();
			DenSave.EditSave(data, s => { s.playerData.gems = 2; s.gameData.gameCamera.position.x = 5f; });
			string planted = HostRun.Run(data, DenSave.ToDen + CloseDialogs + "wait 60\ntap PlantPatch1\nwait 1\ndrag 000_0000002_CarrotSeeds PlantPatch1\nwait 2\nshow\nquit\n");
			System.Threading.Thread.Sleep(30000);
			string log = HostRun.Run(data, DenSave.ToDen + "show\nquit\n");

			Assert.Contains("den: plant patch 1 Carrot Patch (GrowingPlant)", planted);
			Assert.Contains("den: plant patch 1 Carrot Patch (FullGrownPlant)", log);
			Assert.DoesNotContain("Exception:", planted + log);
		}
		finally
		{
			server.Stop();
		}
	}
}

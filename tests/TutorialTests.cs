using System.Text.RegularExpressions;
using Xunit;

/// <summary>A new player's den runs the tutorial: its dialogs and arrows lead from step to step, each step a quest, to its end.</summary>
[Collection("GameServer")]
public class TutorialTests
{
	const string Ok = "tap Tutorial_Dialog/buttonOK\nwait 1\n";

	/// <summary>The den's first room (Scenes.TutorialScene's initialDenTiles), each tile tapped on the dig bar.</summary>
	const string MarkDen = "tap Tile_Earth_2_1\ntap Tile_Earth_3_1\ntap Tile_Earth_1_2\ntap Tile_Earth_2_2\ntap Tile_Earth_3_2\n"
		+ "tap Tile_Earth_2_3\ntap Tile_Earth_3_3\ntap Tile_Earth_4_3\ntap Tile_Earth_2_4\ntap Tile_Earth_3_4\ntap Tile_Earth_4_4\ntap Tile_Earth_5_4\n"
		+ "tap Tile_Earth_2_5\ntap Tile_Earth_3_5\ntap Tile_Earth_4_5\ntap Tile_Earth_5_5\ntap Tile_Earth_6_5\n";

	/// <summary>The second room (Scenes.TutorialScene's digRoomTiles).</summary>
	const string MarkRoom = "tap Tile_Earth_7_5\ntap Tile_Earth_8_5\ntap Tile_Earth_9_5\ntap Tile_Earth_10_5\ntap Tile_Earth_11_5\n"
		+ "tap Tile_Earth_8_4\ntap Tile_Earth_9_4\ntap Tile_Earth_10_4\ntap Tile_Earth_11_4\ntap Tile_Earth_9_3\ntap Tile_Earth_10_3\n";

	static readonly string[] Steps = { "TutorialPortal", "TutorialRenameBunny", "TutorialDigBegin", "TutorialOutOfEnergy", "TutorialPlantCarrot",
		"TutorialPickCarrot", "TutorialFeedCarrot", "TutorialDigEnd", "TutorialInteractGemDig", "TutorialGemCollect", "TutorialPortalBunny",
		"TutorialFollowBunny", "TutorialQuestLog", "TutorialPlantCarrot2", "TutorialBuyDanceFloor", "TutorialPeckDisappear", "TutorialHowToShop",
		"TutorialPlaceDanceFloor", "TutorialPlaceFirstFurnItem", "TutorialFindFurnitureInventory", "TutorialUseDanceFloor", "TutorialUseDanceFloor2",
		"TutorialStartBreed", "TutorialFinishBreed", "TutorialBabyBunny", "TutorialGetGiftFromPeck", "TutorialDigAnotherRoom", "TutorialPlaceMiniTramp",
		"TutorialInteractTramp", "TutorialComplete" };

	[Fact]
	public void ANewDenLeadsStepByStepFromThePortalToTheEndOfTheTutorial()
	{
		string data = HostRun.NewPlayerData();
		string log = NewPlayerTests.Run(data, DenSave.NewPlayerToDen + "wait 15\nshow\n" + Ok + Ok + "show\n"
			// The pet the portal brought: its card, the name button the arrow points at, a new name.
			+ "tap Tile_Open_13_0\nwait 1\ntap Object_Bunny/buttonCard\nwait 1\nshow\ntap Bunny_Card/buttonNameEdit\nwait 1\ntype Hoppy\nwait 1\nkey Return\nwait 2\n"
			+ Ok + Ok + "wait 2\n" + Ok + "wait 5\n"
			// The quest log is not this step's: its button does nothing.
			+ "tap HUD_LeftButtons/questLogBtn\nwait 1\nshow\n"
			// The shovel, the den's tiles marked, Go: the pet digs till it tires.
			+ "tap HUD_RightButtons/digBtn\nwait 1\n" + Ok + MarkDen + "wait 1\nget Random InitState 1\ntap ModeBar_Digging/buttonGo\nwait 30\nshow\n"
			+ Ok + Ok + "show\n"
			// Carrot seeds dropped on the overgrown third patch, then on the first, grown at once for a star, picked (level 2), fed to the pet from the food bar.
			+ "wait 3\ntap PlantPatch1\nwait 1\ndrag 000_0000002_CarrotSeeds PlantPatch3\nwait 2\nshow\ndrag 000_0000002_CarrotSeeds PlantPatch1\nwait 5\n" + Ok
			+ "tap Carrot Patch\nwait 1\ntap Object_PlantPatch/buttonFinishNow\nwait 1\ntap YesNo_Dialog/buttonYes\nwait 2\nshow\n"
			+ "tap Carrot Patch\nwait 9\ntap Level_Up/closeButton\nwait 2\nshow\ntap HUD_RightButtons/foodBtn\nwait 1\ndrag *_Carrot Hoppy/mesh\nwait 33\n"
			// Fed, the pet digs out the geode; set on it, it mines gems, collected with two taps.
			+ Ok + Ok + "wait 1\nhold Zone/Bunnies/Hoppy 0.3 Geode\nwait 20\n" + "tap Tutorial_Dialog/buttonOK\nwait 6\ntap Geode\nwait 1\ntap Geode\nwait 6\n"
			// The second pet through the portal, the goals, the quest log.
			+ "tap Tutorial_Dialog/buttonOK\nwait 10\n" + "tap Tutorial_Dialog/buttonOK\nwait 12\n" + Ok + Ok + "tap Tutorial_Dialog/buttonOK\nwait 2\n"
			+ "tap HUD_LeftButtons/questLogBtn\nwait 1\n" + Ok + "tap Quest_Log/buttonClose\nwait 2\n"
			// Carrots again, then the market's store: the dance floor bought and placed from the furniture bar.
			+ "tap Carrot Patch\nwait 1\ndrag 000_0000002_CarrotSeeds Carrot Patch\nwait 5\ntap Level_Up/closeButton\nwait 2\ntap Level_Up/closeButton\nwait 2\n"
			+ "tap Tutorial_Dialog/buttonOK\nwait 5\ntap StoreModel\nwait 1\ntap Shop/furnishingButton\nwait 1\n" + Ok
			+ "tap 001_DanceFloorHearts\nwait 1\ntap Store_Buy_Item/buttonBuy\nwait 6\n"
			+ "tap HUD_RightButtons/decorateBtn\nwait 1\ntap ModeBar_Paint/furnitureButton\nwait 1\ndrag *_DanceFloorHearts Tile_Open_3_3\nwait 3\n"
			// Breeding: the quest log's new goal, then the arrow at the dance floor.
			+ Ok + "tap HUD_LeftButtons/questLogBtn\nwait 1\n" + Ok + "tap Quest_Log/buttonClose\nwait 2\n" + Ok + "wait 7\nshow\n"
			// Both pets lifted onto it, the party, breeding finished for a star, the egg hatched.
			+ "hold Zone/Bunnies/Ray 0.3 Tile_Open_3_3\nwait 2\nhold Zone/Bunnies/Hoppy 0.3 Tile_Open_3_3\nwait 2\n" + Ok
			+ "tap Heart Dance Floor\nwait 1\ntap Object_BreedStart/buttonBreed\nwait 2\ntap Heart Dance Floor\nwait 1\n" + Ok
			+ "tap Object_Breeding/buttonFinishNow\nwait 1\ntap YesNo_Dialog/buttonYes\nwait 3\n" + Ok + "wait 1\ntap Egg\nwait 2\n" + Ok + "tap Bunny_Birth/buttonClose\nwait 3\n"
			// Peck's gift, the mini tramp; the goal; a second room dug, the tramp placed there and a pet put on it.
			+ Ok + "wait 1\ntap Gift/buttonClose\nwait 2\n" + Ok + "wait 1\ntap HUD_LeftButtons/questLogBtn\nwait 1\n" + Ok + "tap Quest_Log/buttonClose\nwait 2\n"
			+ "tap HUD_RightButtons/digBtn\nwait 1\n" + Ok + MarkRoom + "wait 1\ntap ModeBar_Digging/buttonGo\nwait 30\n"
			+ Ok + "tap HUD_RightButtons/decorateBtn\nwait 1\ntap ModeBar_Paint/furnitureButton\nwait 1\ndrag *_MiniTramp Tile_Open_9_4\nwait 3\n"
			+ Ok + "hold Zone/Bunnies/Ray 0.3 Mini Tramp\nwait 5\n" + Ok + Ok + "wait 1\nshow\n"
			// The end: the pets bar opens.
			+ "tap HUD_RightButtons/bunnyBtn\nwait 1\nshow\nquit\n");

		string[] shows = Regex.Split(log, "^level: ", RegexOptions.Multiline);
		Assert.Equal(13, shows.Length);
		Assert.Contains("Tutorial_Dialog/labelDialogText: Tutorial wow\n", shows[1]);
		Assert.Contains("TutorialArrow1(Clone)/labelDialog: Tutorial tap to open bunny / card\n", shows[2]);
		Assert.Contains("TutorialArrow1(Clone)/labelDialog: Tutorial tap to change bunny / name\n", shows[3]);
		Assert.Contains("den: pet Hoppy at tile", shows[4]);
		// The den is still to dig: the arrow points at the dig button and waits there; the quest log stays shut.
		Assert.Contains("TutorialArrow1(Clone)/labelDialog: Tutorial tap shovel\n", shows[4]);
		Assert.DoesNotContain("popup: Quest_Log", shows[4]);
		// The marked den dug till the pet ran out of energy; that step's quest pays the carrot seeds' two gems.
		Assert.Contains("den: dug 2,1\n", shows[5]);
		Assert.Contains("Tutorial_Dialog/labelDialogText: Tutorial tuckered out\n", shows[5]);
		Assert.Contains("HUD_TopBar/labelGems: 2\n", shows[5]);
		Assert.Contains("TutorialArrow1(Clone)/labelDialog: Tutorial tap to open seeds / menu\n", shows[6]);
		// Dropped on the overgrown third patch, the seeds are refused: the weeds and the gems stay, the bar stays open.
		Assert.Contains("den: plant patch 3 PlantPatch3 (Overgrown)", shows[7]);
		Assert.Contains("HUD_TopBar/labelGems: 2\n", shows[7]);
		Assert.Contains("popup: ModeBar_Seed\n", shows[7]);
		// Grown for one of the 11 stars the tutorial started with.
		Assert.Contains("TutorialArrow1(Clone)/labelDialog: Tutorial carrots ready\n", shows[8]);
		Assert.Contains("HUD_TopBar/labelStars: 10\n", shows[8]);
		// Picked, the carrots raise the den to level 2, which opens the third patch at once.
		Assert.Contains("HUD_TopBar/labelLevel: Level 2\n", shows[9]);
		Assert.Contains("den: plant patch 3 PlantPatch3 (Clear)", shows[9]);
		// The dance floor bought (20 of the 700 gems the second carrots' goal pays) and placed; the arrow waits there for the pets.
		Assert.Contains("den: furniture Heart Dance Floor at tile", shows[10]);
		Assert.Contains("HUD_TopBar/labelGems: 684\n", shows[10]);
		Assert.Contains("TutorialArrow1(Clone)/labelDialog: Tutorial put bunnies here\n", shows[10]);
		// The egg hatched (a third pet), the second room dug, the tramp in it; at the end the arrow shows the new goals, the pets bar opens.
		Assert.Contains("HUD_TopBar/labelBunnies: 3/6\n", shows[11]);
		Assert.Contains("den: dug 10,4\n", shows[11]);
		Assert.Contains("den: furniture Mini Tramp turned 0 pets Ray", shows[11]);
		Assert.Contains("TutorialArrow1(Clone)/labelDialog: Tutorial new goals\n", shows[11]);
		Assert.Contains("popup: ModeBar_Bunnies\n", shows[12]);
		for (int i = 0; i < Steps.Length; i++)
			Assert.True(log.IndexOf("Quest " + Steps[i] + " completed") > (i == 0 ? 0 : log.IndexOf("Quest " + Steps[i - 1] + " completed")), Steps[i]);
		Assert.DoesNotContain("Exception:", log);

		// The save holds the tutorial complete: the next start opens the den with it done.
		log = NewPlayerTests.Run(data, DenSave.ToDen + "get TutorialManager IsEntireTutorialCompleted\nquit\n");
		Assert.Contains("[Host] get TutorialManager IsEntireTutorialCompleted: True\n", log);
	}
}

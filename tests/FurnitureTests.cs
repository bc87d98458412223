using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Furniture: placed from the decorate bar into the den's dug rooms, edited (turned, moved, put away, sold), used by a pet; a gem lode's gems collected.</summary>
[Collection("GameServer")]
public class FurnitureTests
{
	const string CloseDialogs = "tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\n";

	/// <summary>A new den past the tutorial (its gem lode at tiles 4-5,4-5), a chair and a bed in the inventory, rooms dug at
	/// tiles 3-12, rows 1-5, the pet named Puff and the camera on the rooms.</summary>
	public static void Furnished(BVModels.GlobalState s)
	{
		s.playerData.inventory.serializableItems.Add(new BVModels.InventoryItemObj { defID = "5301", guid = 9001, ownedNumber = 1 });
		s.playerData.inventory.serializableItems.Add(new BVModels.InventoryItemObj { defID = "5300", guid = 9002, ownedNumber = 1 });
		for (int x = 3; x <= 12; x++)
			for (int y = 1; y <= 5; y++)
				s.gameData.zoneList.serializableItems[y * 20 + x] = new BVModels.ZoneGridState { x = x, y = y, digState = (int)DigStateEnum.Rough };
		foreach (BVModels.BunnyState bunny in s.gameData.bunnyList.serializableItems.Values) bunny.name = "Puff";
		s.gameData.gameCamera = new BVModels.GameCameraState { position = new BVModels.PositionState { x = 8f, y = -4f }, zoom = 6f };
	}

	[Fact]
	public void FurnitureIsPlacedOnFreeDugTilesEditedUsedByAPetAndAGemLodesGemsAreCollected()
	{
		string data;
		string log, restarted;
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			data = DenSave.NewDenPastTutorial();
			DenSave.EditSave(data, Furnished);
			log = HostRun.Run(data, DenSave.ToDen + CloseDialogs
				+ "tap decorateBtn\nwait 1\ntap ModeBar_Paint/furnitureButton\nwait 1\nshow\n"
				+ "drag 9001_ChairRed Tile_Open_10_3\nwait 1\ndrag 9002_Bed Tile_Open_10_3\nwait 1\ndrag 9002_Bed Tile_Earth_10_6\nwait 1\n"
				+ "drag 9002_Bed Tile_Open_12_4\nwait 1\nshow\ndrag 9002_Bed Tile_Open_8_4\nwait 1\n"
				+ "tap Chair\nwait 1\ndrag Object_Furniture/sliderRotation 100 0\nwait 1\nshow\nhold Chair 0.3 Tile_Open_11_4\nwait 1\nshow\n"
				+ "tap Comfy Bed\nwait 1\ntap Object_Furniture/ReturnToInventoryButton\nwait 1\n"
				+ "tap decorateBtn\nwait 1\ntap ModeBar_Paint/furnitureButton\nwait 1\nshow\ndrag 9002_Bed Tile_Open_8_4\nwait 1\n"
				+ "tap Comfy Bed\nwait 1\ntap Object_Furniture/buttonSell\nwait 1\ntap YesNo_Dialog/buttonYes\nwait 1\nshow\n"
				+ "hold Zone/Bunnies/Puff 0.3 Tile_Open_4_4\nwait 42\nshow\ntap Geode\nwait 1\nshow\ntap Geode\nwait 1\nshow\n"
				+ "tap Button_BunnyInteractItem(Clone)\nwait 1\nhold Zone/Bunnies/Puff 0.3 Chair\nwait 30\ntap Chair\nwait 1\nshow\nwait 60\nquit\n");
			restarted = HostRun.Run(data, DenSave.ToDen + "show\nquit\n");
		}
		finally
		{
			server.Stop();
		}

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		// The decorate bar's furniture bar lists the inventory's furniture.
		Assert.Contains("ModeBar_Inventory/scroller/buttonsGroup/9001_ChairRed/labelName: Chair", shows[1]);
		Assert.Contains("ModeBar_Inventory/scroller/buttonsGroup/9002_Bed/labelName: Comfy Bed", shows[1]);
		// Dropped on a free dug tile the chair stands there; the bed, dropped on the chair, in the earth and with its end
		// in the earth, goes back to the bar each time.
		Assert.Contains("den: furniture Chair at tile 10,3", shows[2]);
		Assert.DoesNotContain("den: furniture Comfy Bed", shows[2]);
		Assert.Contains("ModeBar_Inventory/scroller/buttonsGroup/9002_Bed/labelName: Comfy Bed", shows[2]);
		// Tapped, the chair's popup turns it; held, it is moved to another free tile.
		Assert.Contains("popup: Object_Furniture", shows[3]);
		Assert.Contains("den: furniture Chair turned 117 pets gems 0", shows[3]);
		Assert.Contains("den: furniture Chair at tile 11,4", shows[4]);
		Assert.Contains("den: furniture Comfy Bed at tile 8,4", shows[4]);
		// Put away, the bed is back in the inventory; placed again and sold, it pays its sell value (half its 10 gems).
		Assert.DoesNotContain("den: furniture Comfy Bed", shows[5]);
		Assert.Contains("ModeBar_Inventory/scroller/buttonsGroup/9002_Bed/labelName: Comfy Bed", shows[5]);
		Assert.Contains("HUD_TopBar/labelGems: 1,005\n", shows[6]);
		Assert.DoesNotContain("den: furniture Comfy Bed", shows[6]);
		// A pet dropped on the gem lode digs gems, 15 a minute (its 10 times the pet's 1.5) for 42 s; tapped, they go to the top bar.
		Assert.Contains("den: furniture Geode turned 0 pets Puff gems 10", shows[7]);
		Assert.Contains("HUD_TopBar/labelGems: 1,015\n", shows[8]);
		Assert.Contains("FloatingText(Clone): +10", shows[8]);
		// Tapped again, its popup shows the pet on it and what it earns.
		Assert.Matches(@"Object_FurnitureInteracting/labelAmount: [01]/40", shows[9]);
		Assert.Contains("Object_FurnitureInteracting/groupBunnyUIList/Button_BunnyInteractItem(Clone)/labelName: Puff", shows[9]);
		Assert.Contains("Object_FurnitureInteracting/groupBunnyUIList/Button_BunnyInteractItem(Clone)/labelGemsPerMinute: Per min 15.0", shows[9]);
		// Got off and dropped on the chair, it rests there: energy from the chair's 2 a minute and its own 2.
		Assert.Contains("den: furniture Chair turned 117 pets Puff gems 0", shows[10]);
		Assert.Contains("Object_FurnitureInteracting/groupBunnyUIList/Button_BunnyInteractItem(Clone)/labelName: Puff", shows[10]);
		Assert.Contains("Object_FurnitureInteracting/groupBunnyUIList/Button_BunnyInteractItem(Clone)/labelGemsPerMinute: Per hour 4.0", shows[10]);
		Assert.DoesNotContain("Exception:", log);
		// The next start has the chair where it was left, turned, with its pet.
		Assert.Contains("den: furniture Chair at tile 11,4", restarted);
		Assert.Contains("den: furniture Chair turned 117 pets Puff gems 0", restarted);
		Assert.DoesNotContain("Exception:", restarted);
	}

	[Fact]
	public void APlacedToyPlaysItsShotsInTurnAndItsNetSways()
	{
		string log = DenSave.RunPastTutorial(CloseDialogs
			+ "tap decorateBtn\nwait 1\ntap ModeBar_Paint/furnitureButton\nwait 1\ndrag 9003_BasketballHoop Tile_Open_8_4\nwait 2\nshow\nwait 0.7\nshow\n", s =>
		{
			Furnished(s);
			s.playerData.inventory.serializableItems.Add(new BVModels.InventoryItemObj { defID = "5320", guid = 9003, ownedNumber = 1 });
		});

		MatchCollection toy = Regex.Matches(log, @"den: toy Hoop plays (shot_\w+), its net at ([0-9.]+)");
		Assert.Equal(2, toy.Count);
		Assert.NotEqual(toy[0].Groups[2].Value, toy[1].Groups[2].Value);
		Assert.DoesNotContain("Exception:", log);
	}
}

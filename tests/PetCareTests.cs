using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>A den for the pet jobs, as a save edit.</summary>
public static class PetDenSave
{
	/// <summary>Three pets on the surface (the new player's Smudge, Sunny, Puff), a dug row below with a dance floor on it.</summary>
	public static void ThreePetsAndADanceFloor(BVModels.GlobalState s)
	{
		foreach (BVModels.BunnyState bunny in s.gameData.bunnyList.serializableItems.Values) { bunny.name = "Smudge"; bunny.energy = 9f; }
		s.gameData.bunnyList.serializableItems.Add(9101, new BVModels.BunnyState { guid = 9101, bunnyDefID = "4708", name = "Sunny", tileX = 15, experience = 1000, energy = 8f });
		s.gameData.bunnyList.serializableItems.Add(9102, new BVModels.BunnyState { guid = 9102, bunnyDefID = "4707", name = "Puff", tileX = 18, experience = 1000, energy = 7f });
		for (int x = 10; x <= 18; x++) s.gameData.zoneList.serializableItems[60 + x] = new BVModels.ZoneGridState { x = x, y = 3, digState = 1 };
		s.gameData.furnitureList.serializableItems.Add(9201, new BVModels.FurnitureState { guid = 9201, furnitureDefID = "5218", tileX = 16, tileY = 3 });
	}
}

/// <summary>Caring for a pet: its actions popup, rename, info card, sell, put away and place back, the active pets list; pets bought in the store.</summary>
[Collection("GameServer")]
public class PetCareTests
{
	[Fact]
	public void APetIsRenamedShownOnItsCardSoldPutAwayPlacedBackAndFoundInTheActiveList()
	{
		const string Commands = "tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\n"
			+ "tap Smudge\nwait 1\nshow\ntap Object_Bunny/buttonName\nwait 1\ntype Fluffy\nwait 1\n"
			+ "tap Object_Bunny/buttonCard\nwait 1\nshow\ntap Bunny_Card/buttonNext\nwait 1\nshow\ntap Bunny_Card/buttonClose\nwait 1\n"
			+ "tap Puff\nwait 1\ntap Object_Bunny/sellButton\nwait 1\nshow\ntap YesNo_Dialog/buttonYes\nwait 1\n"
			+ "tap Sunny\nwait 1\ntap Object_Bunny/putAwayButton\nwait 1\ntap bunnyBtn\nwait 1\nshow\n"
			+ "drag 9101_Bunny4708 Tile_Open_12_3\nwait 3\ntap activeBunniesBtn\nwait 1\nshow\ntap 0_0_Fluffy\nwait 6\nshow\nwait 60\nquit\n";
		// After a restart: a pet of each species bought, both placed from the pets bar, one put away (the store replaces the
		// emptied bar) and placed again, then the pet collection.
		const string Bought = "show\ntap shopBtn\nwait 1\ntap Shop/bunniesButton\nwait 1\ntap 001_Dust0\nwait 1\ntap Store_Buy_Item/buttonBuy\nwait 1\n"
			+ "tap Store_Buy_Item/buttonClose\nwait 1\ntap 002_Sun1\nwait 1\ntap Store_Buy_Item/buttonBuy\nwait 1\ntap Store_Buy_Item/buttonClose\nwait 1\n"
			+ "tap ShopCategory/buttonClose\nwait 1\ntap bunnyBtn\nwait 1\nshow\ndrag *_Bunny4706 Tile_Open_11_3\nwait 3\ndrag *_Bunny4709 Tile_Open_14_3\nwait 3\nshow\n"
			+ "tap Smudge\nwait 1\ntap Object_Bunny/putAwayButton\nwait 1\ntap shopBtn\nwait 1\ntap Shop/closeButton\nwait 1\ntap bunnyBtn\nwait 1\nshow\n"
			+ "drag *_Bunny4706 Tile_Open_15_3\nwait 3\nshow\ntap collectionsBtn\nwait 2\ntap Collections/buttonBunnyCollection\nwait 2\nshow\nquit\n";
		string log, restarted;
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			string data = DenSave.NewDenPastTutorial();
			DenSave.EditSave(data, PetDenSave.ThreePetsAndADanceFloor);
			log = HostRun.Run(data, DenSave.ToDen + Commands);
			restarted = HostRun.Run(data, DenSave.ToDen + Bought);
		}
		finally
		{
			server.Stop();
		}

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		// The tapped pet's actions: its name, species, energy and level.
		Assert.Contains("Object_Bunny/titleLabel: Smudge", shows[1]);
		Assert.Contains("Object_Bunny/speciesLabel: Dust Bunny", shows[1]);
		Assert.Contains("Object_Bunny/energyLabel: Energy: 9.0/10", shows[1]);
		Assert.Contains("Object_Bunny/levelLabel: Level: 5", shows[1]);
		// Renamed through the keyboard; its card, then the next pet's.
		Assert.Contains("Bunny_Card/titleLabel: Fluffy", shows[2]);
		Assert.Contains("den: pet Fluffy at tile 13,0", shows[2]);
		Assert.Contains("Bunny_Card/titleLabel: Sunny", shows[3]);
		Assert.Contains("Bunny_Card/habitatLabel: Meadow", shows[3]);
		// Sold after the question: its sell value in gems, and it leaves the den.
		Assert.Contains("YesNo_Dialog/labelDialogText: Prompt sell bunny 21", shows[4]);
		Assert.Contains("labelGems: 1,021", shows[5]);
		Assert.DoesNotContain("den: pet Puff", shows[5]);
		// Put away: it waits in the pets bar; dragged onto an open tile it is back in the den.
		Assert.Contains("ModeBar_Inventory/scroller/buttonsGroup/9101_Bunny4708/labelName: Sunny", shows[5]);
		Assert.DoesNotContain("den: pet Sunny", shows[5]);
		Assert.Contains("labelBunnies: 1/6", shows[5]);
		Assert.Matches(@"den: pet Sunny at tile \d+,3 ", shows[6]);
		Assert.Contains("labelBunnies: 2/6", shows[6]);
		// The active list: the den's pets; a tap centres the camera on the pet.
		Assert.Contains("ActiveBunnies/scroller/buttonsGroup/0_0_Fluffy/labelName: Fluffy", shows[6]);
		Assert.Contains("ActiveBunnies/scroller/buttonsGroup/0_0_Sunny/labelName: Sunny", shows[6]);
		Assert.Contains("camera: at 13.1,0.0", shows[7]);
		Assert.DoesNotContain("popup: ActiveBunnies", shows[7]);
		// The new name and the gems are saved.
		string[] after = Regex.Split(restarted, "(?=level: 5_Main)");
		Assert.Contains("den: pet Fluffy at tile 13,0", after[1]);
		Assert.Contains("labelGems: 1,021", after[1]);
		// Bought pets wait in the pets bar with a species' name; placed, they have full energy and the top bar counts them.
		Assert.Matches(@"ModeBar_Inventory/scroller/buttonsGroup/\d+_Bunny4706/labelName: Smudge\n", after[2]);
		Assert.Matches(@"ModeBar_Inventory/scroller/buttonsGroup/\d+_Bunny4709/labelName: (Sunny|Goldie|Ray)\n", after[2]);
		Assert.Contains("labelBunnies: 4/6", after[3]);
		Assert.Contains("den: pet Smudge energy 10 experience 0\n", after[3]);
		Assert.Matches(@"den: pet (Sunny|Goldie|Ray) energy 10 experience 0\n", after[3]);
		// Put away and placed again, it keeps them.
		Assert.Contains("labelBunnies: 3/6", after[4]);
		Assert.Matches(@"ModeBar_Inventory/scroller/buttonsGroup/\d+_Bunny4706/labelName: Smudge\n", after[4]);
		Assert.Contains("labelBunnies: 4/6", after[5]);
		Assert.Contains("den: pet Smudge energy 10 experience 0\n", after[5]);
		// The collection counts the starter and the bought pets.
		Assert.Contains("Bunny_Collection/scroller/buttonsGroup/Dust Bunny/labelOwnedNumber: 2\n", after[6]);
		Assert.Contains("Bunny_Collection/scroller/buttonsGroup/Sun Bunny/labelName: Sun Bunny\n", after[6]);
		Assert.Contains("Bunny_Collection/scroller/buttonsGroup/Sun Bunny/labelOwnedNumber: 1\n", after[6]);
		Assert.DoesNotContain("Exception:", log + restarted);
	}

	[Fact]
	public void ThePetsBarIsRefusedBeforeTheTutorialIsComplete()
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		string log;
		try
		{
			log = HostRun.Run(HostRun.NewPlayerData(), DenSave.NewPlayerToDen + "wait 5\ntap bunnyBtn\nwait 1\nshow\n"
				+ "get HUDManager ShowPopup ModeBar_Bunnies False False\nquit\n");
		}
		finally
		{
			server.Stop();
		}
		Assert.Contains("[Host] 5_Main InitFinished", log);
		Assert.DoesNotContain("popup: ModeBar_Bunnies", log);
		Assert.Contains("get HUDManager ShowPopup ModeBar_Bunnies False False: null", log);
	}
}

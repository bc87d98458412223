using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The collections: the left bar's button opens the collection browser, whose buttons open the pet collection (discovered pets named, the others unknown) and the bug log (caught bugs named); at low quality the world is hidden behind them.</summary>
[Collection("GameServer")]
public class CollectionsTests
{
	const string OpenPets = "tap collectionsBtn\nwait 2\nshow\ntap Collections/buttonBunnyCollection\nwait 2\nshow\ntap Bunny_Collection/buttonClose\nwait 1\n";

	[Fact]
	public void TheBrowserOpensThePetCollectionWithDiscoveredPetsNamedAndTheBugLogWithCaughtBugsNamed()
	{
		string log;
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			string data = DenSave.NewDenPastTutorial();
			// Two striped bugs caught before (the bug log's counts live in the player's prefs).
			File.AppendAllText(Path.Combine(data, "PlayerPrefs.txt"), "BugOwned2\ti\t2\n");
			log = HostRun.Run(data, DenSave.ToDen + "tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\n" + OpenPets
				+ "tap collectionsBtn\nwait 2\ntap Collections/buttonBugCollection\nwait 2\nshow\ntap Bug_Log/buttonClose\nwait 1\nshow\nquit\n");
		}
		finally
		{
			server.Stop();
		}

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		// The browser, the world hidden behind it (the start runs at low quality).
		Assert.Contains("popup: Collections", shows[1]);
		Assert.Contains("camera: world hidden behind the backdrop\n", shows[1]);
		// A card a pet definition: the owned species (the starter's) by name and count, the others unknown; the browser gave way.
		Assert.Contains("popup: Bunny_Collection", shows[2]);
		Assert.DoesNotContain("popup: Collections", shows[2]);
		Assert.Contains("Bunny_Collection/scroller/buttonsGroup/Dust Bunny/labelName: Dust Bunny\n", shows[2]);
		Assert.Contains("Bunny_Collection/scroller/buttonsGroup/Dust Bunny/labelOwnedNumber: 1\n", shows[2]);
		Assert.Contains("Bunny_Collection/scroller/buttonsGroup/Sun Bunny/labelName: ???\n", shows[2]);
		Assert.Contains("Bunny_Collection/scroller/buttonsGroup/Sun Bunny/labelOwnedNumber: 0\n", shows[2]);
		// A card a bug pattern: the caught one named with its count, the others unknown.
		Assert.Contains("popup: Bug_Log", shows[3]);
		Assert.Contains("Bug_Log/scroller/buttonsGroup/Striped Bug/labelName: Striped Bug\n", shows[3]);
		Assert.Contains("Bug_Log/scroller/buttonsGroup/Striped Bug/labelOwnedNumber: 2\n", shows[3]);
		Assert.Contains("Bug_Log/scroller/buttonsGroup/Spotted Bug/labelName: ???\n", shows[3]);
		// Closed, the world shows again.
		Assert.DoesNotContain("popup: Bug_Log", shows[4]);
		Assert.DoesNotContain("camera: world hidden", shows[4]);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void APetHatchedFromAnEggShowsAsDiscoveredInThePetCollection()
	{
		string log = DenSave.RunPastTutorial(BreedingTests.OntoTheFloor
			+ "tap Object_BreedStart/buttonBreed\nwait 1\ntap Heart Dance Floor\nwait 1\ntap Object_Breeding/buttonFinishNow\nwait 1\n"
			+ "tap YesNo_Dialog/buttonYes\nwait 1\ntap Egg\nwait 2\nshow\ntap Bunny_Birth/buttonClose\nwait 2\ntap Star_Reward/buttonClose\nwait 1\n"
			+ OpenPets, s =>
			{
				// Two cactus pets (a species with a pet definition under another ID): their only baby is a cactus.
				BreedingTests.OverTheFloor(s);
				foreach (BVModels.BunnyState bunny in s.gameData.bunnyList.serializableItems.Values) if (bunny.name != "Puff") bunny.bunnyDefID = "4710";
			});

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		// The hatched pet is counted under its species, so its card shows it, as the starter's does; pets only written into the save are not.
		Assert.Contains("Bunny_Birth/speciesLabel: Cactus Bunny", shows[2]);
		Assert.Contains("Bunny_Collection/scroller/buttonsGroup/Cactus Bunny/labelName: Cactus Bunny\n", shows[4]);
		Assert.Contains("Bunny_Collection/scroller/buttonsGroup/Cactus Bunny/labelOwnedNumber: 1\n", shows[4]);
		Assert.Equal(2, Regex.Matches(shows[4], "labelName: \\?\\?\\?").Count);
		Assert.DoesNotContain("Exception:", log);
	}
}

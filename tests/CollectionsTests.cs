using System.Text.RegularExpressions;
using Xunit;

/// <summary>The collections: the pet collection (discovered pets named, the others unknown) and the collection browser, each shown by name through the HUD.</summary>
[Collection("GameServer")]
public class CollectionsTests
{
	[Fact]
	public void ThePetCollectionNamesDiscoveredPetsAndHidesTheOthersAndTheBrowserOpensAndCloses()
	{
		string log = DenSave.RunPastTutorial("tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\n"
			+ "get HUDManager ShowPopup Bunny_Collection false false\nwait 2\nshow\ntap Bunny_Collection/buttonClose\nwait 1\n"
			+ "get HUDManager ShowPopup Collections false false\nwait 2\nshow\ntap Collections/buttonClose\nwait 1\nshow\n",
			s => s.gameData.countStateList.serializableItems.Add(1, new CountState { defID = "4706", countType = CountType.BunnyOwned, count = 2 }));

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		// A card a pet definition: the owned species by name and count, the others unknown.
		Assert.Contains("popup: Bunny_Collection", shows[1]);
		Assert.Contains("Bunny_Collection/scroller/buttonsGroup/Dust Bunny/labelName: Dust Bunny\n", shows[1]);
		Assert.Contains("Bunny_Collection/scroller/buttonsGroup/Dust Bunny/labelOwnedNumber: 2\n", shows[1]);
		Assert.Contains("Bunny_Collection/scroller/buttonsGroup/Sun Bunny/labelName: ???\n", shows[1]);
		Assert.Contains("Bunny_Collection/scroller/buttonsGroup/Sun Bunny/labelOwnedNumber: 0\n", shows[1]);
		// The browser replaces it, and its close button hides it.
		Assert.Contains("popup: Collections", shows[2]);
		Assert.DoesNotContain("popup: Bunny_Collection", shows[2]);
		Assert.DoesNotContain("popup: Collections", shows[3]);
	}
}

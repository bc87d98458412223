using System.Text.RegularExpressions;
using Xunit;

/// <summary>Breeding and birth: two pets on a dance floor, the possible offspring and the price, finish-now for stars, the egg and the new pet.</summary>
[Collection("GameServer")]
public class BreedingTests
{
	internal const string OntoTheFloor = "tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\n"
		+ "hold Smudge 0.3 Tile_Open_16_3\nwait 2\nhold Sunny 0.3 Tile_Open_16_3\nwait 2\ntap Heart Dance Floor\nwait 1\nshow\n";

	/// <summary>The pets' den, with the camera left over the dance floor (clear of the HUD's side buttons).</summary>
	internal static void OverTheFloor(BVModels.GlobalState s)
	{
		PetDenSave.ThreePetsAndADanceFloor(s);
		s.gameData.gameCamera.position.x = 16f;
	}

	[Fact]
	public void TwoPetsOnADanceFloorBreedAnEggThatHatchesANewPetWithItsFirstBirthReward()
	{
		string log = DenSave.RunPastTutorial(OntoTheFloor
			+ "tap Object_BreedStart/buttonBreed\nwait 1\ntap Heart Dance Floor\nwait 1\nshow\n"
			+ "tap Object_Breeding/buttonFinishNow\nwait 1\nshow\ntap YesNo_Dialog/buttonYes\nwait 1\nshow\n"
			+ "tap Egg\nwait 2\nshow\ntap Bunny_Birth/buttonClose\nwait 2\nshow\ntap Star_Reward/buttonClose\nwait 1\nshow\n"
			+ "tap DebugBtn\nwait 1\ntap buttonBirthAnnoucements\nwait 1\nshow\n", OverTheFloor);

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		// The offspring of a Dust and a Sun pet, none born yet: silhouettes (the rare one shows as it is), and the price.
		Assert.Contains("den: furniture Heart Dance Floor turned 0 pets Smudge Sunny", shows[1]);
		Assert.Contains("breed: offspring Dust Bunny icon icn_bunny_dust0_sil\n", shows[1]);
		Assert.Contains("breed: offspring Sun Bunny icon icn_bunny_sun0_sil\n", shows[1]);
		Assert.Contains("Bunny icon icn_bunny_cactus0 rare\n", shows[1]);
		Assert.Contains("Object_BreedStart/labelPrice: 10", shows[1]);
		// Breeding took the price; the floor shows the time left.
		Assert.Contains("labelGems: 990", shows[2]);
		Assert.Contains("Object_Breeding/labelTimeLeft: 00:5", shows[2]);
		// Finish now asks, then takes a star and lays the egg.
		Assert.Contains("YesNo_Dialog/labelDialogText: Breed use one star", shows[3]);
		Assert.Contains("labelStars: 10", shows[4]);
		Assert.Contains("den: furniture Egg at tile 16,3", shows[4]);
		// Tapped, the egg hatches: the birth popup, then the species' one-time star reward.
		string species = Regex.Match(shows[5], "Bunny_Birth/speciesLabel: (\\w+) Bunny").Groups[1].Value;
		Assert.Contains(species, new[] { "Dust", "Sun", "Cactus" });
		Assert.DoesNotContain("den: furniture Egg", shows[5]);
		Assert.Contains("Star_Reward/labelDescription: Breed star for first / " + species + " Bunny", shows[6]);
		Assert.Contains("labelStars: " + (species == "Cactus" ? 13 : 11), shows[7]);
		// The new pet lives in the den: four pets now.
		Assert.Contains("den: pet Puff at tile 18,0", shows[7]);
		Assert.Matches("den: pet \\w+ energy 10 experience 0\n", shows[7]);
		Assert.Contains("labelBunnies: 4/6", shows[7]);
		// The debug popup's birth announcements panel: a toggle for each species.
		Assert.DoesNotContain("UI_BirthAnouncements", shows[7]);
		Assert.Contains("UI_BirthAnouncements/bunnyGroup/Dust/Label: Dust", shows[8]);
		Assert.Contains("UI_BirthAnouncements/bunnyGroup/Cactus/Label: Cactus", shows[8]);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void BreedingIsRefusedWithoutEnoughGems()
	{
		string log = DenSave.RunPastTutorial(OntoTheFloor + "tap Object_BreedStart/buttonBreed\nwait 1\nshow\n", s =>
		{
			OverTheFloor(s);
			// At level 4, so the start tops up no gems (TutorialManager).
			s.playerData.level = 4;
			s.playerData.gems = 5;
		});

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		Assert.Contains("OK_Dialog/labelDialogText: Error need gems to breed", shows[2]);
		Assert.Contains("labelGems: 5", shows[2]);
		Assert.DoesNotContain("Object_Breeding", shows[2]);
		Assert.DoesNotContain("Exception:", log);
	}
}

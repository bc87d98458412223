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
		// Tapped empty, the floor is edited (moved to 13,3); with one pet on it, still edited; with two, they may breed.
		string log = DenSave.RunPastTutorial("tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\n"
			+ "tap Heart Dance Floor\nwait 1\nshow\nhold *Floor 0.3 Tile_Open_13_3\nwait 1\n"
			+ "hold Smudge 0.3 Tile_Open_13_3\nwait 2\ntap Heart Dance Floor\nwait 1\nshow\nhold Sunny 0.3 Tile_Open_13_3\nwait 2\ntap Heart Dance Floor\nwait 1\nshow\n"
			+ "tap Object_BreedStart/buttonBreed\nwait 1\ntap Heart Dance Floor\nwait 1\nshow\n"
			+ "tap Object_Breeding/buttonFinishNow\nwait 1\nshow\ntap YesNo_Dialog/buttonYes\nwait 1\nshow\n"
			+ "tap Egg\nwait 2\nshow\ntap Bunny_Birth/buttonClose\nwait 2\nshow\ntap Star_Reward/buttonClose\nwait 1\nshow\n"
			+ "tap Heart Dance Floor\nwait 1\ntap Object_BreedStart/buttonBreed\nwait 1\nshow\n"
			+ "tap Object_Breeding/buttonFinishNow\nwait 1\ntap YesNo_Dialog/buttonYes\nwait 1\nshow\n"
			+ "tap DebugBtn\nwait 1\ntap buttonBirthAnnoucements\nwait 1\nshow\n", OverTheFloor);

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		// Empty, or with one pet on it, the floor opens the furniture editor: moved, it stands at 13,3.
		Assert.Contains("popup: Object_Furniture\n", shows[1]);
		Assert.Contains("den: furniture Heart Dance Floor at tile 13,3", shows[2]);
		Assert.Contains("den: furniture Heart Dance Floor turned 0 pets Smudge gems", shows[2]);
		Assert.Contains("popup: Object_Furniture\n", shows[2]);
		Assert.DoesNotContain("Object_BreedStart", shows[1] + shows[2]);
		// The offspring of a Dust and a Sun pet, none born yet: silhouettes (the rare one shows as it is), and the price.
		Assert.Contains("den: furniture Heart Dance Floor turned 0 pets Sunny Smudge", shows[3]);
		Assert.Contains("breed: offspring Dust Bunny icon icn_bunny_dust0_sil\n", shows[3]);
		Assert.Contains("breed: offspring Sun Bunny icon icn_bunny_sun0_sil\n", shows[3]);
		Assert.Contains("Bunny icon icn_bunny_cactus0 rare\n", shows[3]);
		Assert.Contains("Object_BreedStart/labelPrice: 10", shows[3]);
		// Breeding took the price; the floor shows the time left.
		Assert.Contains("labelGems: 990", shows[4]);
		Assert.Contains("labelBunnies: 4/6", shows[4]);
		Assert.Contains("Object_Breeding/labelTimeLeft: 00:5", shows[4]);
		// Finish now asks, then takes a star and lays the egg.
		Assert.Contains("YesNo_Dialog/labelDialogText: Breed use one star", shows[5]);
		Assert.Contains("labelStars: 10", shows[6]);
		Assert.Contains("den: furniture Egg at tile 13,3", shows[6]);
		Assert.Contains("labelBunnies: 4/6", shows[6]);
		// Tapped, the egg hatches: the birth popup, then the species' one-time star reward.
		string species = Regex.Match(shows[7], "Bunny_Birth/speciesLabel: (\\w+) Bunny").Groups[1].Value;
		Assert.Contains(species, new[] { "Dust", "Sun", "Cactus" });
		Assert.DoesNotContain("den: furniture Egg", shows[7]);
		Assert.Contains("Star_Reward/labelDescription: Breed star for first / " + species + " Bunny", shows[8]);
		Assert.Contains("labelStars: " + (species == "Cactus" ? 13 : 11), shows[9]);
		// The new pet lives in the den: four pets now.
		Assert.Contains("den: pet Puff at tile 18,0", shows[9]);
		Assert.Matches("den: pet \\w+ energy 10 experience 0\n", shows[9]);
		Assert.Contains("labelBunnies: 4/6", shows[9]);
		// The pair breeds again: the top bar counts the pet being bred, then its egg.
		Assert.Contains("labelBunnies: 5/6", shows[10]);
		Assert.Contains("den: furniture Egg at tile 13,3", shows[11]);
		Assert.Contains("labelBunnies: 5/6", shows[11]);
		// The debug popup's birth announcements panel: a toggle for each species.
		Assert.DoesNotContain("UI_BirthAnouncements", shows[11]);
		Assert.Contains("UI_BirthAnouncements/bunnyGroup/Dust/Label: Dust", shows[12]);
		Assert.Contains("UI_BirthAnouncements/bunnyGroup/Cactus/Label: Cactus", shows[12]);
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
		Assert.Contains("labelBunnies: 3/6", shows[2]);
		Assert.DoesNotContain("Object_Breeding", shows[2]);
		Assert.DoesNotContain("Exception:", log);
	}
}

using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Digging: tiles marked from the dig bar, dug by an idle pet, the gems they turn up tapped, a tile filled back; the underground camera dragged.</summary>
[Collection("GameServer")]
public class DigTests
{
	const string CloseDialogs = "tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\n";

	[Fact]
	public void MarkedTilesAreDugByAPetTheirGemsCollectedOneFilledBackAndTheCameraPansWithADrag()
	{
		// A dug tile turns up a gem one time in three: the random numbers seeded so that these do.
		string log = DenSave.RunPastTutorial(CloseDialogs
			+ "tap HUD_RightButtons/digBtn\nwait 1\ntap ModeBar_Dig/buttonDig\nwait 1\n"
			+ "tap Tile_Earth_14_1\ntap Tile_Earth_15_2\ntap Tile_Earth_14_2\nshow\n"
			+ "get Random InitState 2\ntap ModeBar_Digging/buttonGo\nwait 30\nshow\n"
			+ "tap Gem_1(Clone)\ntap Gem_1(Clone)\ntap Gem_1(Clone)\ntap Gem_5(Clone)\ntap Gem_5(Clone)\ntap Gem_5(Clone)\nwait 1\nshow\n"
			+ "tap HUD_RightButtons/digBtn\nwait 1\ntap ModeBar_Dig/buttonFill\nwait 1\ntap Tile_Open_14_1\n"
			+ "tap ModeBar_Filling/buttonClose\nwait 1\ntap ModeBar_Dig/buttonClose\nwait 20\nshow\n"
			+ "drag Tile_Earth_16_2 0 1200\nwait 2\nshow\n");

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		// Marked in dig mode, not yet dug.
		Assert.Contains("popup: ModeBar_Digging", shows[1]);
		Assert.Contains("den: marked to dig 15,2", shows[1]);
		Assert.DoesNotContain("den: dug", shows[1]);
		// Go: the pet digs them out, one after another.
		foreach (string tile in new[] { "14,1", "14,2", "15,2" }) Assert.Contains("den: dug " + tile + "\n", shows[2]);
		Assert.DoesNotContain("den: marked", shows[2]);
		// The gems they turned up, tapped, are gone into the counter.
		MatchCollection gems = Regex.Matches(shows[2], @"den: gem Gem_(\d+)");
		Assert.NotEmpty(gems);
		int value = 0;
		foreach (Match gem in gems) value += int.Parse(gem.Groups[1].Value);
		Assert.DoesNotContain("den: gem", shows[3]);
		Assert.Contains("HUD_TopBar/labelGems: " + (1000 + value).ToString("N0", CultureInfo.InvariantCulture) + "\n", shows[3]);
		// Filled back from the fill bar, once it closed.
		Assert.DoesNotContain("den: dug 14,1\n", shows[4]);
		Assert.Contains("den: dug 14,2\n", shows[4]);
		// A drag up moves the camera down, below the surface, whose art it then hides.
		Assert.True(CameraY(shows[5]) < CameraY(shows[4]) - 3f);
		Assert.Contains(" surface", Regex.Match(shows[4], "camera: .*").Value);
		Assert.DoesNotContain(" surface", Regex.Match(shows[5], "camera: .*").Value);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void AGrownPatchOutOfViewIsTaggedAtTheEdgeAndATapOnTheTagPansBackToIt()
	{
		string log = DenSave.RunPastTutorial(CloseDialogs
			+ "tap PlantPatch1\nwait 1\ndrag 000_0000002_CarrotSeeds PlantPatch1\nwait 40\nshow\n"
			+ "drag Tile_Earth_16_2 0 1200\nwait 2\nshow\ntap HarvestNotifyButton(Clone)/icon\nwait 3\nshow\n");

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		Assert.Contains("den: plant patch 1 Carrot Patch (FullGrownPlant)", shows[1]);
		Assert.DoesNotContain("den: offscreen tag", shows[1]);
		// Below the surface the grown patch is out of view: a tag points up at it.
		Assert.Contains("den: offscreen tag pointing at Carrot Patch\n", shows[2]);
		// The tag's tap pans the camera back up to the patch, and the tag goes.
		Assert.True(CameraY(shows[3]) > CameraY(shows[2]) + 3f);
		Assert.DoesNotContain("den: offscreen tag", shows[3]);
		Assert.DoesNotContain("Exception:", log);
	}

	static float CameraY(string show)
	{
		return float.Parse(Regex.Match(show, @"camera: at [-\d.]+,([-\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
	}
}

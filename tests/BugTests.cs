using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The den's bugs: one spawned in the earth after a while, caught by a tap and counted in the bug log; beside it the gems dug tiles turn up.</summary>
[Collection("GameServer")]
public class BugTests
{
	const string CloseDialogs = "tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\n";
	/// <summary>Three tiles dug, the random numbers seeded so that they turn up gems (as in DigTests).</summary>
	const string DigForGems = "tap HUD_RightButtons/digBtn\nwait 1\ntap ModeBar_Dig/buttonDig\nwait 1\ntap Tile_Earth_14_1\ntap Tile_Earth_15_2\ntap Tile_Earth_14_2\n"
		+ "get Random InitState 2\ntap ModeBar_Digging/buttonGo\n";
	const string TapGems = "tap Gem_1(Clone)\ntap Gem_1(Clone)\ntap Gem_1(Clone)\ntap Gem_5(Clone)\ntap Gem_5(Clone)\ntap Gem_5(Clone)\n";

	static readonly string[] PatternNames = { null, "Spotted Bug", "Striped Bug", "Golden Bug" };

	[Fact]
	public void ABugSpawnsInTheEarthAndATapCatchesItIntoTheBugLogBesideTheDugGemsTapped()
	{
		string log = DenSave.RunPastTutorial(CloseDialogs + "show\n" + DigForGems + "wait 200\nshow\n" + TapGems + "tap Bug(Clone)\nwait 1\nshow\n"
			+ "tap OK_Dialog/buttonOK\nwait 1\ntap HUD_LeftButtons/bugLogBtn\nwait 1\nshow\n");

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		Assert.DoesNotContain("den: bug", shows[1]);
		// One bug after the spawn time, in the earth below the surface row.
		Match bug = Regex.Match(shows[2], @"den: bug Bug\(Clone\) pattern (\d) at \d+,(\d+)\n");
		Assert.True(bug.Success, shows[2]);
		Assert.True(int.Parse(bug.Groups[2].Value) >= 1);
		MatchCollection gems = Regex.Matches(shows[2], @"den: gem Gem_(\d+)");
		Assert.NotEmpty(gems);
		int value = 0;
		foreach (Match gem in gems) value += int.Parse(gem.Groups[1].Value);
		// Caught: gone from the den, and the first catch tells of the bug log; the gems gone into the counter.
		Assert.DoesNotContain("den: bug", shows[3]);
		Assert.DoesNotContain("den: gem", shows[3]);
		Assert.Contains("HUD_TopBar/labelGems: " + (1000 + value).ToString("N0", CultureInfo.InvariantCulture) + "\n", shows[3]);
		Assert.Contains("OK_Dialog/labelDialogText: Bug collection caught start", shows[3]);
		// The log counts it under its pattern's name; the others are still unknown.
		string name = PatternNames[int.Parse(bug.Groups[1].Value)];
		Assert.Contains("popup: Bug_Log", shows[4]);
		Assert.Contains("Bug_Log/scroller/buttonsGroup/" + name + "/labelName: " + name + "\n", shows[4]);
		Assert.Contains("Bug_Log/scroller/buttonsGroup/" + name + "/labelOwnedNumber: 1\n", shows[4]);
		Assert.Equal(2, Regex.Matches(shows[4], "labelName: \\?\\?\\?").Count);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void ABugLeftInTheDenIsSavedAndCrawlsThereAgainAfterARestart()
	{
		string first, second;
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			string data = DenSave.NewDenPastTutorial();
			// The spawn, then the den saved to disk (every 60 s).
			first = HostRun.Run(data, DenSave.ToDen + CloseDialogs + "wait 200\nshow\nwait 65\nshow\nquit\n");
			second = HostRun.Run(data, DenSave.ToDen + "show\nquit\n");
		}
		finally
		{
			server.Stop();
		}

		string[] shows = Regex.Split(first, "(?=level: 5_Main)");
		Match bug = Regex.Match(shows[1], @"den: bug Bug\(Clone\) pattern (\d)");
		Assert.True(bug.Success, shows[1]);
		Assert.Matches(@"den: bug Bug\(Clone\) pattern " + bug.Groups[1].Value + " at", Regex.Split(second, "(?=level: 5_Main)")[1]);
		Assert.DoesNotContain("Exception:", first + second);
	}
}

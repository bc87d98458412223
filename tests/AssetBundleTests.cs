/*
 * Runs the game on a new or prepared player folder with scripts of taps, waits and gets, against a
 * GameServer started for the test, then checks the game's log and the server's. The first test
 * makes three starts in order on one folder: two against the server as it stands, then one against
 * a server over an edited chart. The saved charts and their version carry over between those
 * starts. The other tests cover a start with the server stopped, the warning a newer bundle
 * version brings, and the store's shared icon textures.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[Collection("GameServer")]
public class AssetBundleTests
{
	/// <summary>
	/// Waits out the boot, taps past the intro, waits for the main menu, then prints the first
	/// entry of the bundle list before quitting.
	/// </summary>
	const string ToMenu = "wait 3\ntap IntroSceneControl\nwait 5\nget AssetBundleControl bundleList 0\nquit\n";

	[Fact]
	public void TheFirstStartDownloadsTheServersBundlesAndChartsTheNextUsesThemAgainAndAChangedChartComesAgain()
	{
		string data = HostRun.NewPlayerData();
		StringWriter serverLog = new StringWriter();
		// Stopped in finally, so a run that throws still frees the server for the next test of the
		// GameServer collection.
		GameServer server = NetworkTests.StartServer(serverLog);
		string first, second, third;
		try
		{
			// Both starts share one folder, so the second finds what the first downloaded and
			// saved.
			first = HostRun.Run(data, ToMenu);
			second = HostRun.Run(data, ToMenu);
		}
		finally { server.Stop(); }
		string seen;
		lock (serverLog) seen = serverLog.ToString();
		// Then the server's AdControlChart pays three stars from level 5.
		string assets = NetworkTests.CopyOfResources();
		string chart = Path.Combine(assets, "Charts", "AdControlChart.csv");
		File.WriteAllText(chart, File.ReadAllText(chart).Replace("5,0,1,1,1,3,2,", "5,0,1,1,1,3,3,"));
		// Started over the edited folder, so the third start sees a chart whose content differs
		// from the saved one.
		server = NetworkTests.StartServer(new StringWriter(), assets);
		try { third = HostRun.Run(data, ToMenu); }
		finally { server.Stop(); }

		// The server lists the SD atlases at version 1 (Resources/Dev/bundles/AtlasesSD1.unity3d): fetched once, loaded both times.
		Assert.Single(Regex.Matches(seen, "asset /assets/Dev/bundles/AtlasesSD1.unity3d"));
		// The first start fetched the bundle and the second reused the kept copy, yet both must
		// log it as fully loaded.
		foreach (string log in new[] { first, second })
		{
			Assert.Contains("bundleList 0: {name=AtlasesSD, platform=iOS, quality=SD, enabled=True, fileName=AtlasesSD1, splashDescription=, failedLoading=False, finishedLoad=True}", log);
			Assert.DoesNotContain("Failed to load asset", log);
			Assert.DoesNotContain("Exception:", log);
		}
		// Every chart came from the server on the first start, saved with the charts' version; the second read the saved copies.
		Assert.Equal(Directory.GetFiles(Path.Combine(assets, "Charts")).Length, Regex.Matches(seen, "asset /assets/Dev/charts/\\w+Chart.txt").Count);
		// Any request the server could not answer would show here, even when the game still
		// reached the menu.
		Assert.DoesNotContain("asset not found", seen);
		Assert.Matches("CSVCharts=CSVCharts[0-9]+", File.ReadAllText(Path.Combine(data, "versions.txt")));
		Assert.Contains("Download Local CSV", second);
		// The changed chart gives a new version: the charts are downloaded again.
		Assert.Contains("Download Server CSV", third);
		// The downloaded chart is saved under its name plus "Chart.txt", so AdControlChart.csv is
		// kept as AdControlChartChart.txt, holding the edited row.
		Assert.Equal(File.ReadAllText(chart), File.ReadAllText(Path.Combine(data, "Charts", "AdControlChartChart.txt")));
	}

	[Fact]
	public void WithTheServerDownTheKeptBundlesAndSavedChartsAreUsed()
	{
		string data = HostRun.NewPlayerData();
		GameServer server = NetworkTests.StartServer(new StringWriter());
		// This start only fills the folder with bundles and charts; the start after it runs with
		// the server already stopped.
		try { HostRun.Run(data, ToMenu); }
		finally { server.Stop(); }
		string log = HostRun.Run(data, ToMenu);

		// The bundle request fails, yet the bundle still loads from the copy the earlier start
		// kept.
		Assert.Contains("rAB failed", log);
		Assert.Contains("bundleList 0: {name=AtlasesSD, platform=iOS, quality=SD, enabled=True, fileName=AtlasesSD1, splashDescription=, failedLoading=False, finishedLoad=True}", log);
		Assert.Contains("Download Local CSV", log);
		Assert.Contains("Loading level 4_MainMenu", log);
	}

	[Fact]
	public void ANewBundleVersionFromTheServerAsksForARestart()
	{
		string data = DenSave.NewDenPastTutorialOnItsOwnServer();
		GameServer server = NetworkTests.StartServer(new StringWriter());
		// Queued for the server's first answer; the "abAsd" value "2" is above the den's bundle
		// version of 1.
		server.firstAnswerMessages.Add(new Dictionary<string, object> { { "cMt", 9 }, { "cMm", new Dictionary<string, object> { { "abAsd", "2" } } } });
		string log;
		try { log = HostRun.Run(data, DenSave.ToDen + "wait 4\nshow\ntap Warning/buttonOK\nwait 5\nshow\nquit\n"); }
		finally { server.Stop(); }

		// The den's bundles are version 1: the warning says the game restarts, and OK goes back through the main menu.
		Assert.Contains("Warning/labelDialogText: An update to Tunnel Town has been / downloaded.", log);
		// Searching only from the warning onward means the main menu load has to come after OK was
		// tapped, not from the boot; if the popup is missing, IndexOf gives -1 and Substring
		// throws.
		Assert.Contains("Loading level 4_MainMenu", log.Substring(log.IndexOf("popup: Warning")));
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void TheStoresIconsAreLoadedOnceSharedByTheirButtonsAndReleasedWhenItCloses()
	{
		const string Textures = "get TextureManager loadedTextures\n";
		string log = DenSave.RunPastTutorial(Textures + "tap Tutorial_Dialog/buttonOK\nwait 1\ntap shopBtn\nwait 1\ntap Shop/furnishingButton\nwait 1\n"
			+ Textures + "get TextureManager loadedTextures 4\ntap ShopCategory/buttonClose\nwait 1\n" + Textures);

		MatchCollection counts = Regex.Matches(log, @"loadedTextures: \[(\d+) items\]");
		// Counts from the three gets in order: none before the store, eight with the furnishing
		// category open, none once it closes.
		Assert.Equal("0 8 0", counts[0].Groups[1].Value + " " + counts[1].Groups[1].Value + " " + counts[2].Groups[1].Value);
		// The beds share one icon, loaded once.
		Assert.Matches(@"loadedTextures 4: \{id=icn_furn_bed, refCount=[2-9]", log);
		Assert.DoesNotContain("Exception:", log);
	}
}

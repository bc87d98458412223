using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[Collection("GameServer")]
public class RewardVideoTests
{
	// In the den: settings opened and left (the main buttons come back), then the store.
	const string ToStore = DenSave.ToDen + "wait 8\ntap SettingsBtn\ntap buttonSupportSite\ntap HUD_LeftButtons/shopBtn\nframes 3\n";

	static string Run(string commands)
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			return HostRun.Run(DenSave.NewDenPastTutorial(), commands);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void AWatchedVideoCreditsTheRewardOfThePlayersLevelAndRestartsTheTimer()
	{
		// At level 4 a video, with taps on the watch button while it plays and while its timer runs; at level 5 another.
		string log = Run(ToStore + "show\ntap rewardVideoButton\nframes 3\ntap buttonYes\nframes 3\ntap rewardVideoButton\nwait 5\nshow\n"
			+ "tap Star_Reward/buttonRewardVideo\nwait 3\nshow\ntap rewardVideoButton\nwait 30\nget PlayerData AddExperience 250 false\n"
			+ "tap rewardVideoButton\nframes 3\ntap buttonYes\nwait 5\nshow\ntap Star_Reward/buttonRewardVideo\nwait 3\nshow\nquit\n");

		Assert.Contains("Shop/rewardVideoButton/label: Reward video button", log);
		// Only the two watches open the dialog: the button is disabled while the video plays and while its timer runs.
		Assert.Equal(2, Regex.Matches(log, "Show Ad Request Popup: stars").Count);
		Assert.Contains("finished with status: OK and message: CLOSE_FINISHED", log);
		// AdControlChart from the server: one star a video below level 5, then 30 seconds until the next; two from level 5.
		Assert.Contains("Star_Reward/titleLabel: Reward video message title1 1 ", log);
		Assert.Contains("HUD_TopBar/labelStars: 12", log);
		Assert.Contains("Shop/rewardVideoButton/label: 00:2", log);
		Assert.Contains("Star_Reward/titleLabel: Reward video message title1 2 ", log);
		Assert.Contains("HUD_TopBar/labelStars: 14", log);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void WithNoVideoOfferedTheWatchButtonIsHidden()
	{
		string log = Run("get FyberPlugin.Fyber OfferVideos false\n" + ToStore + "show\nquit\n");

		Assert.Contains("popup: Shop", log);
		Assert.Contains("On SPBrand Engage Response Recieved: False", log);
		Assert.DoesNotContain("rewardVideoButton", log);
	}
}

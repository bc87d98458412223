using System;
using System.IO;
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
	public void AWatchedVideoCreditsTheRewardAndRestartsTheTimer()
	{
		string log = Run(ToStore + "show\ntap rewardVideoButton\nframes 3\ntap buttonYes\nwait 5\ntap Star_Reward/buttonRewardVideo\nwait 3\nshow\nquit\n");

		Assert.Contains("Shop/rewardVideoButton/label: Reward video button", log);
		Assert.Contains("Show Ad Request Popup: stars", log);
		Assert.Contains("finished with status: OK and message: CLOSE_FINISHED", log);
		// AdControlChart: one star a video at this level, then 30 seconds until the next.
		Assert.Contains("HUD_TopBar/labelStars: 12", log);
		Assert.Contains("Shop/rewardVideoButton/label: 00:2", log);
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

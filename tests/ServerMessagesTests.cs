using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[Collection("GameServer")]
public class ServerMessagesTests
{
	const string StarsToGive = "tap Star_Gift_To_Share/buttonClose\nwait 1\n", ScreenshotStars = "tap Star_Reward/buttonClose\nwait 1\n",
		FriendsGift = "tap Gift_From_Friend/buttonClose\nwait 1\n";

	/// <summary>A den past the tutorial, then each commands in a start of its own; the messages ("TYPE BODY" lines, as the
	/// server stand-in's start reads them) go with the stand-in's next answer to the player, in the first.</summary>
	static string[] RunWithMessages(string messages, params string[] runs)
	{
		string data = DenSave.NewDenPastTutorialOnItsOwnServer();
		string[] logs = new string[runs.Length];
		for (int i = 0; i < runs.Length; i++)
		{
			GameServer server = NetworkTests.StartServer(new StringWriter());
			if (i == 0) server.ReadMessages(new StringReader(messages));
			try { logs[i] = HostRun.Run(data, DenSave.ToDen + LevelUpTests.CloseDialogs + "wait 4\n" + runs[i] + "quit\n"); }
			finally { server.Stop(); }
		}
		return logs;
	}

	/// <summary>The popup shown, gems, stars and star gifts at each `show` and `get PlayerData starGifts`, in order.</summary>
	static string Screens(string log)
	{
		string s = "";
		foreach (Match m in Regex.Matches(log, @"labelGems: ([0-9,]+)\n[^\n]*labelStars: ([0-9,]+)\n(?:(?!\npopup: |\[Host\])[\s\S])*(?:\npopup: (\w+))?[\s\S]*?starGifts: (\d+)"))
			s += (s.Length > 0 ? " " : "") + (m.Groups[3].Success ? m.Groups[3].Value : "-") + " " + m.Groups[1].Value + "/" + m.Groups[2].Value + "/" + m.Groups[4].Value;
		return s;
	}

	const string Show = "show\nget PlayerData starGifts\n";

	// A friend's gift of 5 gems, 2 stars to give, the screenshot bonus (gift 721, 1 star).
	const string GemGift = "3 {\"gT\":\"Gem\",\"gA\":5,\"fAl\":\"Ann\"}\n", TwoStarsToGive = "5 {\"cMnS\":2}\n", ScreenshotBonus = "8 {\"cMBl\":1}\n";

	[Fact]
	public void EachMessageReachesItsHandlerThePopupsShowOneAfterAnotherAndEachRewardIsCredited()
	{
		// With a gem bonus (6) and the news page's address (10).
		string log = RunWithMessages(GemGift + TwoStarsToGive + ScreenshotBonus + "6 {}\n10 {\"npU\":\"file:///news\"}\n",
			Show + StarsToGive + Show + ScreenshotStars + Show + FriendsGift + Show + "get GemSpawner gemSpawnBonus\nget ConfControl NewsURL\n")[0];

		Assert.Equal("Star_Gift_To_Share 1,000/11/0 Star_Reward 1,000/11/2 Gift_From_Friend 1,000/12/2 - 1,005/12/2", Screens(log));
		Assert.Contains("Star_Gift_To_Share/labelDescription: 2", log);
		Assert.Contains("Gift_From_Friend/labelDialogText: Ann", log);
		Assert.Contains("get GemSpawner gemSpawnBonus: True", log);
		Assert.Contains("get ConfControl NewsURL: file:///news", log);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void AGemBonusSpreadsGemsInTheDenLoadedFromTheServerThatPayWhenCollected()
	{
		// The bonus counts when it comes before the den is made: with the den loaded from the server, as on another device.
		GameServer server = NetworkTests.StartServer(new StringWriter());
		string log;
		try
		{
			string other = SocialTests.LinkedDenAndAnotherDevice();
			server.ReadMessages(new StringReader("6 {}\n"));
			log = HostRun.Run(other, SocialTests.ExistingAccount + "tap MM_Confirm_Account/buttonYes\nwait 5\nshow\ntap Gem_5(Clone)\nwait 3\nshow\nquit\n");
		}
		finally { server.Stop(); }

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		Assert.Matches(@"den: gem Gem_5\(Clone\)", shows[1]);
		Assert.Contains("HUD_TopBar/labelGems: 1,000\n", shows[1]);
		Assert.Contains("HUD_TopBar/labelGems: 1,005\n", shows[2]);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void QueuedPopupsNotClosedShowAgainAfterARestartAndPayOnce()
	{
		// Three friends' gifts behind them: 5 gems, 3 stars, 7 gems; restored, each pays what it would have.
		string gifts = GemGift + "3 {\"gT\":\"Star\",\"gA\":3,\"fAl\":\"Bob\"}\n3 {\"gT\":\"Gem\",\"gA\":7,\"fAl\":\"Cy\"}\n";
		// Each start saves on the disk interval (60 s): the first with the star gift popup open, the second with one gift collected.
		string[] logs = RunWithMessages(TwoStarsToGive + ScreenshotBonus + gifts, Show + "wait 60\n",
			Show + StarsToGive + Show + ScreenshotStars + Show + FriendsGift + Show + "wait 60\n", Show + FriendsGift + Show + FriendsGift + Show);

		Assert.Equal("Star_Gift_To_Share 1,000/11/0", Screens(logs[0]));
		Assert.Equal("Star_Gift_To_Share 1,000/11/0 Star_Reward 1,000/11/2 Gift_From_Friend 1,000/12/2 Gift_From_Friend 1,005/12/2", Screens(logs[1]));
		Assert.Equal("Gift_From_Friend 1,005/12/2 Gift_From_Friend 1,005/15/2 - 1,012/15/2", Screens(logs[2]));
		Assert.DoesNotContain("Exception:", logs[0] + logs[1] + logs[2]);
	}

	[Fact]
	public void TheServersSystemPropertiesSetHowOftenAnalyticsAreSent()
	{
		string data = DenSave.NewDenPastTutorialOnItsOwnServer();
		GameServer server = NetworkTests.StartServer(new StringWriter());
		server.firstAnswerMessages.Add(new Dictionary<string, object> { { "cMt", 2 }, { "cMm", new Dictionary<string, object> { { "svToStat", 5 } } } });
		string log;
		try { log = HostRun.Run(data, DenSave.ToDen + "tap Tutorial_Dialog/buttonOK\nwait 1\ntap shopBtn\nwait 1\ntap Shop/closeButton\nwait 1\ntap shopBtn\nwait 6\nquit\n"); }
		finally { server.Stop(); }

		// Sent within 6 s instead of the conf's 60.
		lock (server.analyticsLines) Assert.Contains("/store", server.analyticsLines);
		Assert.DoesNotContain("Exception:", log);
	}
}

using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[Collection("GameServer")]
public class ServerMessagesTests
{
	const string StarsToGive = "tap Star_Gift_To_Share/buttonClose\nwait 1\n", ScreenshotStars = "tap Star_Reward/buttonClose\nwait 1\n";

	/// <summary>A den past the tutorial, then each commands in a start of its own, the server stand-in sending the messages with its first answer to the first.</summary>
	static string[] RunWithMessages(Dictionary<int, Dictionary<string, object>> messages, params string[] runs)
	{
		string data = DenSave.NewDenPastTutorialOnItsOwnServer();
		string[] logs = new string[runs.Length];
		for (int i = 0; i < runs.Length; i++)
		{
			GameServer server = NetworkTests.StartServer(new StringWriter());
			if (i == 0)
				foreach (KeyValuePair<int, Dictionary<string, object>> message in messages)
					server.firstAnswerMessages.Add(new Dictionary<string, object> { { "cMt", message.Key }, { "cMm", message.Value } });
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

	static Dictionary<int, Dictionary<string, object>> ThreeMessages() => new Dictionary<int, Dictionary<string, object>>
	{
		{ 3, new Dictionary<string, object> { { "gT", "Gem" }, { "gA", 5 }, { "fAl", "Ann" } } },   // a friend's gift of 5 gems
		{ 5, new Dictionary<string, object> { { "cMnS", 2 } } },                                   // 2 stars to give
		{ 8, new Dictionary<string, object> { { "cMBl", 1 } } },                                   // the screenshot bonus: gift 721, 1 star
	};

	[Fact]
	public void ThreeMessagesShowTheirPopupsOneAfterAnotherAndEachRewardIsCredited()
	{
		string log = RunWithMessages(ThreeMessages(), Show + StarsToGive + Show + ScreenshotStars + Show + "tap Gift_From_Friend/buttonClose\nwait 1\n" + Show)[0];

		Assert.Equal("Star_Gift_To_Share 1,000/11/0 Star_Reward 1,000/11/2 Gift_From_Friend 1,000/12/2 - 1,005/12/2", Screens(log));
		Assert.Contains("Star_Gift_To_Share/labelDescription: 2", log);
		Assert.Contains("Gift_From_Friend/labelDialogText: Ann", log);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void QueuedPopupsNotClosedShowAgainAfterARestartAndPayOnce()
	{
		Dictionary<int, Dictionary<string, object>> messages = ThreeMessages();
		messages.Remove(3);
		// Each start saves on the disk interval (60 s): the first with the star gift popup open.
		string[] logs = RunWithMessages(messages, Show + "wait 60\n", Show + StarsToGive + Show + ScreenshotStars + Show + "wait 60\n", Show);

		Assert.Equal("Star_Gift_To_Share 1,000/11/0", Screens(logs[0]));
		Assert.Equal("Star_Gift_To_Share 1,000/11/0 Star_Reward 1,000/11/2 - 1,000/12/2", Screens(logs[1]));
		Assert.Equal("- 1,000/12/2", Screens(logs[2]));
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

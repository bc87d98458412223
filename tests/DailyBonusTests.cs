using System.IO;
using Xunit;

[Collection("GameServer")]
public class DailyBonusTests
{
	[Fact]
	public void TheServersDailyBonusShowsTheRowWithTodayMarkedAndCollectingCreditsIt()
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		string log;
		try
		{
			string data = DenSave.NewDenPastTutorial();
			// From now on the server sends day 3 of the row: 5 gems, 1 star, 10 gems (today), a bed (tomorrow), 3 stars.
			server.dailyBonusDay = 3;
			log = HostRun.Run(data, DenSave.ToDen + LevelUpTests.CloseDialogs + "wait 4\nshow\ntap Daily_Bonus/buttonCollect\nwait 3\nshow\nquit\n");
		}
		finally
		{
			server.Stop();
		}
		string[] screens = log.Split("level: 5_Main\n");
		Assert.Equal(3, screens.Length);

		Assert.Contains("popup: Daily_Bonus", screens[1]);
		Assert.Contains("HUD_TopBar/labelGems: 1,000", screens[1]);
		Assert.Contains("Daily_Bonus/labelCount: 10", screens[1]);
		Assert.Contains("Daily_Bonus/gridDailyBonusItems/0/labelCount: 5", screens[1]);
		Assert.Contains("Daily_Bonus/gridDailyBonusItems/2/groupToday/labelToday: Daily bonus today", screens[1]);
		Assert.Contains("Daily_Bonus/gridDailyBonusItems/3/groupTomorrow/labelTomorrow: Daily bonus tomorrow", screens[1]);
		Assert.DoesNotContain("/0/groupToday", screens[1]);

		Assert.DoesNotContain("popup: Daily_Bonus", screens[2]);
		Assert.Contains("HUD_TopBar/labelGems: 1,010", screens[2]);
		Assert.DoesNotContain("Exception:", log);
	}

	/// <summary>The server's log; a buddy list with Bob in it turns the daily bonus on, so Ann's next answer (the visit's) brings it.</summary>
	class BonusAfterBuddyList : StringWriter
	{
		public GameServer server;

		public override void WriteLine(string value)
		{
			if (value.Contains("gateway gB") && value.Contains("\"sId\":\"1002\"") && server.dailyBonusDay == 0) server.dailyBonusDay = 3;
			base.WriteLine(value);
		}
	}

	[Fact]
	public void ABonusThatComesDuringABuddyVisitIsHeldUntilHome()
	{
		BonusAfterBuddyList serverLog = new BonusAfterBuddyList();
		GameServer server = serverLog.server = NetworkTests.StartServer(serverLog);
		string log;
		try
		{
			// Bob links his den and leaves for the main menu, which saves it to the server; Ann links hers and visits him.
			string bob = DenSave.NewDenPastTutorial();
			SocialTests.SignInAs(bob, "1002", "Bob", "Jones", "1001,Ann,Smith");
			HostRun.Run(bob, DenSave.ToDen + SocialTests.LinkFacebook + "tap SettingsBtn\nwait 1\ntap Settings/buttonMainMenu\nwait 3\nquit\n");
			string ann = DenSave.NewDenPastTutorial();
			SocialTests.SignInAs(ann, "1001", "Ann", "Smith", "1002,Bob,Jones");
			log = HostRun.Run(ann, DenSave.ToDen + LevelUpTests.CloseDialogs + SocialTests.LinkFacebook + "tap buddyListBtn\nwait 1\n"
				+ "tap 0_Bob Jones/buttonVisit\nwait 5\nshow\ntap buttonGoHome\nwait 5\nshow\nquit\n");
		}
		finally
		{
			server.Stop();
		}
		string seen;
		lock (serverLog) seen = serverLog.ToString();
		string[] screens = log.Split("level: 5_Main\n");
		Assert.Equal(3, screens.Length);

		// It came with the answer to the visit's load of Bob's den, and waited there for Ann's own den.
		Assert.Matches("gateway lS \\(\\w+\\) -> [^\n]*\"cMt\":7", seen);
		Assert.Contains("HUD_TopBar/labelName: Bob Jones", screens[1]);
		Assert.DoesNotContain("popup: Daily_Bonus", screens[1]);
		Assert.Contains("popup: Daily_Bonus", screens[2]);
		Assert.Contains("Daily_Bonus/labelCount: 10", screens[2]);
		Assert.DoesNotContain("Exception:", log);
	}
}

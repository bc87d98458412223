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
}

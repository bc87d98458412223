using System.IO;
using Xunit;

[Collection("GameServer")]
public class AnalyticsTests
{
	[Fact]
	public void TheStoreScreensAndThePurchaseReachTheServerFromEachStartAndTheBatchesWaitInThePlayersFolder()
	{
		string data = DenSave.NewDenPastTutorialOnItsOwnServer();

		StringWriter serverLog = new StringWriter();
		GameServer server = NetworkTests.StartServer(serverLog);
		string log, next;
		string[] waiting;
		try
		{
			log = HostRun.Run(data, DenSave.ToDen + "tap Tutorial_Dialog/buttonOK\nwait 1\ntap shopBtn\nwait 1\ntap Shop/furnishingButton\nwait 1\n"
				+ "tap 001_Bed\nwait 1\ntap Store_Buy_Item/buttonBuy\nwait 1\ntap Store_Buy_Item/buttonClose\nwait 62\n"
				// The connection drops (as a failed request marks it): what is seen next waits in the batch files.
				+ "get InternetConnectionControl setConnected False\ntap shopBtn\nwait 1\ntap Shop/foodButton\nwait 1\ntap ShopCategory/buttonBack\nwait 1\nquit\n");
			waiting = Directory.GetFiles(Path.Combine(data, "saves"), "*.log", SearchOption.AllDirectories);
			// The next start against the same stand-in sends them: seeded apart, so that its session id (drawn at each start) differs as real starts' do.
			next = HostRun.Run(data, "get Random InitState 2\n" + DenSave.ToDen + "quit\n");
		}
		finally { server.Stop(); }
		string seen;
		lock (serverLog) seen = serverLog.ToString();
		string lines;
		lock (server.analyticsLines) lines = string.Join("\n", server.analyticsLines);

		// An entry goes out field by field ("|" becomes a new line): the category screen, left for the item; the item under its category.
		Assert.Contains("/store\nfurnishing\n0", lines);
		Assert.Contains("/store/furnishing\nAsleepingbunnygetsitsenergyback.\n0", lines);
		Assert.Contains("|currency|Gems|-10|990|Store|Furniture|5300", seen);
		Assert.Contains("gateway mL", seen);
		// The batch waited in the player's own folder; the next start sent it and emptied it.
		Assert.NotEmpty(waiting);
		string playersFolder = Path.GetDirectoryName(Directory.GetFiles(Path.Combine(data, "saves"), "*.sav", SearchOption.AllDirectories)[0]);
		Assert.All(waiting, file => Assert.Equal(playersFolder, Path.GetDirectoryName(file)));
		Assert.Contains("/store\nfood\n0", lines);
		Assert.Empty(Directory.GetFiles(Path.Combine(data, "saves"), "*.log", SearchOption.AllDirectories));
		Assert.DoesNotContain("Exception:", log + next);
	}
}

using System.IO;
using Xunit;

[Collection("GameServer")]
public class AnalyticsTests
{
	[Fact]
	public void TheStoreScreensAndThePurchaseReachTheServerAndTheSentBatchesAreEmptied()
	{
		string data = DenSave.NewDenPastTutorialOnItsOwnServer();

		StringWriter serverLog = new StringWriter();
		GameServer server = NetworkTests.StartServer(serverLog);
		string log;
		try
		{
			log = HostRun.Run(data, DenSave.ToDen + "tap Tutorial_Dialog/buttonOK\nwait 1\ntap shopBtn\nwait 1\ntap Shop/furnishingButton\nwait 1\n"
				+ "tap 001_Bed\nwait 1\ntap Store_Buy_Item/buttonBuy\nwait 1\ntap Store_Buy_Item/buttonClose\nwait 62\nquit\n");
		}
		finally { server.Stop(); }
		string seen;
		lock (serverLog) seen = serverLog.ToString();

		// An entry goes out field by field ("|" becomes a new line): the category screen, left for the item.
		lock (server.analyticsLines) Assert.Contains("/store\nfurnishing\n0", string.Join("\n", server.analyticsLines));
		Assert.Contains("|currency|Gems|-10|990|Store|Furniture|5300", seen);
		Assert.Contains("gateway mL", seen);
		// What was sent is gone from the player's batch files.
		Assert.Empty(Directory.GetFiles(Path.Combine(data, "saves"), "*.log", SearchOption.AllDirectories));
		Assert.DoesNotContain("Exception:", log);
	}
}

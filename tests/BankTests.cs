/*
 * Covers the in-game gem bank in two ways. The first test runs the game through a den script and
 * reads the popups in the log, where every purchase fails. The second builds the game inside the
 * test process and approves one purchase between two script runs, then checks the gems it credits
 * and the entries the server receives.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[Collection("GameServer")]
public class BankTests
{
	/// <summary>
	/// Opens the stars tab of the shop, shows the screen, then taps the second gem pack.
	/// </summary>
	const string ToGemPack = "tap Tutorial_Dialog/buttonOK\nwait 1\ntap shopBtn\nwait 1\ntap Shop/starsButton\nwait 1\nshow\ntap 001_Gems2\nwait 1\n";

	[Fact]
	public void TheBankListsTheBillersPacksAndAnUnpaidPurchaseFailsWithoutGemsItsAlertClosedByItsButton()
	{
		const string BuyAndClose = "tap Store_Buy_Item/buttonBuy\nwait 1\nshow\ntap Generic_Dialog/hideButton\nwait 1\nshow\n";
		string log = StoreTests.RunInDen(ToGemPack + BuyAndClose + "tap 001_Gems1\nwait 1\n" + BuyAndClose + "get PlayerData gems\n");

		Assert.Contains("*** Products received from Apple: numReceived=3", log);
		Assert.Contains("buttonsGroup/001_Gems1/labelPrice: 0.99", log);
		Assert.Contains("buttonsGroup/001_Gems2/labelPrice: 4.99", log);
		Assert.Contains("buttonsGroup/001_Gems2/bonusAmountName: +20%", log);
		Assert.DoesNotContain("buttonsGroup/001_Gems1/bonusAmountName", log);
		Assert.Contains("purchase failed : com.example.bunnies.gems2", log);
		Assert.Contains("Generic_Dialog/titleLabel: Alert", log);
		Assert.Contains("Generic_Dialog/labelDialogText: Unibill purchase failed Google", log);
		Assert.Contains("[Host] get PlayerData gems: 1000", log);
		// Each alert closes by its button, and the bank takes the next purchase.
		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		Assert.Contains("popup: Generic_Dialog", shows[2]);
		Assert.DoesNotContain("popup: Generic_Dialog", shows[3]);
		Assert.Contains("purchase failed : com.example.bunnies.gems1", shows[3]);
		Assert.Contains("popup: Generic_Dialog", shows[4]);
		Assert.DoesNotContain("popup: Generic_Dialog", shows[5]);
		Assert.Contains("popup: ShopCategory", shows[5]);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void APurchaseTheBillerApprovesCreditsThePacksGemsAndLogsIt()
	{
		string data = DenSave.NewDenPastTutorialOnItsOwnServer();
		StringWriter serverLog = new StringWriter();
		GameServer server = NetworkTests.StartServer(serverLog);
		StringWriter log = new StringWriter();
		TextWriter stdout = Console.Out;
		// Game output goes to this writer until the finally restores the console, so later tests
		// write to it as before.
		Console.SetOut(log);
		try
		{
			// Billing answers paid only at a test's own call, so this one game runs in the tests' process
			// (the only test that does: the game's statics start clean once a process).
			Game game = new Game(data, "English", Environment.GetEnvironmentVariable("TT_RESOURCES"));
			game.Boot();
			game.Run((DenSave.ToDen + ToGemPack).Split('\n'));
			// Called between the two Run calls, so the approval applies to the buy tap in the
			// second script only.
			Unibiller.TestApproveNextPurchase();
			game.Run("tap Store_Buy_Item/buttonBuy\nwait 1\nshow\nwait 62".Split('\n'));
		}
		finally
		{
			Console.SetOut(stdout);
			server.Stop();
		}

		Assert.Contains("Generic_Dialog/labelDialogText: Unibill purchase success", log.ToString());
		// The 1,000 starting gems plus the pack's 600 give 1,600, the same total the server's
		// currency entry reports.
		Assert.Contains("labelGems: 1,600", log.ToString());
		string seen;
		lock (serverLog) seen = serverLog.ToString();
		Assert.Contains("|currency|Gems|600|1600|RealMoney|None|960", seen);
		Assert.Contains("|iap|unknownItemId|com.example.bunnies.gems2", seen);
		Assert.DoesNotContain("Exception:", log.ToString());
	}
}

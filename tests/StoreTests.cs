using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[Collection("GameServer")]
public class StoreTests
{
	const string ToFurnishing = "tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\ntap shopBtn\nwait 1\ntap Shop/furnishingButton\nwait 1\n";

	/// <summary>A den past the tutorial (level 4, 1000 gems, 11 stars), then the commands, each with a new run of the
	/// game server stand-in (which turns metrics on with its first answer).</summary>
	public static string RunInDen(string commands, StringWriter serverLog = null)
	{
		string data = DenSave.NewDenPastTutorialOnItsOwnServer();
		GameServer server = NetworkTests.StartServer(serverLog ?? new StringWriter());
		try { return HostRun.Run(data, DenSave.ToDen + commands + "quit\n"); }
		finally { server.Stop(); }
	}

	/// <summary>The top bar's gems and stars at each `show`, in order.</summary>
	static string Balances(string log)
	{
		string s = "";
		foreach (Match m in Regex.Matches(log, @"labelGems: ([0-9,]+)\n[^\n]*labelStars: ([0-9,]+)"))
			s += (s.Length > 0 ? " " : "") + m.Groups[1].Value + "/" + m.Groups[2].Value;
		return s;
	}

	[Fact]
	public void BuyingTakesThePriceAndAddsTheItemUnlessItCantBeAffordedOrIsLocked()
	{
		StringWriter serverLog = new StringWriter();
		string log = RunInDen(ToFurnishing + "show\n"
			+ "tap 001_Bed\nwait 1\ntap Store_Buy_Item/buttonBuy\nwait 1\nshow\ntap Store_Buy_Item/buttonClose\nwait 1\n"
			+ "tap 001_StarLamp\nwait 1\ntap Store_Buy_Item/buttonBuy\nwait 1\nshow\ntap Store_Buy_Item/buttonClose\nwait 1\n"
			+ "tap 001_RoyalBed\nwait 1\ntap Store_Buy_Item/buttonBuy\nwait 1\nshow\ntap OK_Dialog/buttonOK\nwait 1\n"
			+ "tap 009_GoldBed\nwait 1\ntap Store_Buy_Item/buttonBuy\nwait 1\nshow\ntap OK_Dialog/buttonOK\nwait 1\n"
			+ "tap ShopCategory/buttonBack\nwait 1\ntap Shop/bunniesButton\nwait 1\ntap 002_Sun1\nwait 1\ntap Store_Buy_Item/buttonBuy\nwait 1\nshow\n"
			+ "get PlayerData GetInventoryItem 5300\nget PlayerData GetInventoryItem 5310\nget PlayerData GetInventoryItem 5311\nget PlayerData GetInventoryItem 5312\nwait 62\n", serverLog);

		Assert.Contains("ShopCategory/scroller/buttonsGroup/001_Bed/labelPrice: 10", log);
		Assert.Contains("Store_Buy_Item/labelName: Comfy Bed", log);
		// Gems for the bed, stars for the lamp; the 5000-gem bed and the level 9 bed change nothing; the pet on sale costs its sale price.
		Assert.Contains("ShopCategory/scroller/buttonsGroup/002_Sun1/labelPrice: 35", log);
		Assert.Equal("1,000/11 990/11 990/8 990/8 990/8 955/8", Balances(log));
		Assert.Contains("OK_Dialog/labelDialogText: Error cant afford", log);
		Assert.Contains("OK_Dialog/labelDialogText: Store level up first", log);
		// The session's first and second dialogs both show their button's caption; a pet's popup shows its info caption, a bed's hides it.
		Assert.Equal(2, Regex.Matches(log, "OK_Dialog/buttonLabelText: OK\n").Count);
		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		Assert.DoesNotContain("Store_Buy_Item/labelInfo:", shows[2]);
		Assert.Contains("Store_Buy_Item/labelInfo: Store show info\n", shows[6]);
		Assert.Matches(@"GetInventoryItem 5300: \{ownedNumber=1,", log);
		Assert.Matches(@"GetInventoryItem 5310: \{ownedNumber=1,", log);
		Assert.Contains("GetInventoryItem 5311: null", log);
		Assert.Contains("GetInventoryItem 5312: null", log);
		Assert.DoesNotContain("Exception:", log);
		// Each purchase is logged in the metrics the game sends the server.
		string seen;
		lock (serverLog) seen = serverLog.ToString();
		Assert.Contains("|currency|Gems|-10|990|Store|Furniture|5300", seen);
		Assert.Contains("|currency|Stars|-3|8|Store|Furniture|5310", seen);
		Assert.Contains("|currency|Gems|-35|955|Store|Bunny|4709", seen);
		Assert.DoesNotContain("|5311", seen);
	}

	[Fact]
	public void TheColourSwitchBuysTheNextColourAndSellingAsksThenPaysTheSellValue()
	{
		string log = RunInDen(ToFurnishing
			+ "tap 002_ChairRed\nwait 1\ntap Store_Buy_Item/buttonColorChange\nwait 1\ntap Store_Buy_Item/buttonBuy\nwait 1\n"
			+ "get PlayerData GetInventoryItem 5302\ntap Store_Buy_Item/buttonClose\nwait 1\n"
			+ "tap ShopCategory/buttonSell\nwait 1\nshow\ntap 002_ChairBlue\nwait 1\ntap Store_Buy_Item/buttonBuy\nwait 1\nshow\n"
			+ "tap YesNo_Dialog/buttonYes\nwait 1\nshow\nget PlayerData GetInventoryItem 5302\n");

		Assert.Matches(@"GetInventoryItem 5302: \{ownedNumber=1,", log);
		Assert.Contains("ShopCategory/scroller/buttonsGroup/002_ChairBlue/labelPrice: 4", log);
		Assert.Contains("YesNo_Dialog/labelDialogText: Prompt sell generic 4", log);
		Assert.Equal("992/11 992/11 996/11", Balances(log));
		Assert.Contains("GetInventoryItem 5302: null", log);
		Assert.DoesNotContain("Exception:", log);
	}
}

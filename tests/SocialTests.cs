using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Social accounts: the player signs in through the Facebook stand-in (the user of facebook_user.txt in the player-data folder).</summary>
[Collection("GameServer")]
public class SocialTests
{
	const string ToAccount = "tap SettingsBtn\nwait 1\ntap Settings/buttonAccount\nwait 1\n";
	internal const string LinkFacebook = ToAccount + "tap buttonFBLink\nwait 1\ntap MM_Confirm_Account/buttonYes\nwait 1\ntap OK_Dialog/buttonOK\nwait 1\n";

	internal static void SignInAs(string data, string id, string firstName, string lastName, params string[] friends)
	{
		string user = "id=" + id + "\nfirst_name=" + firstName + "\nlast_name=" + lastName + "\n";
		foreach (string friend in friends) user += "friend=" + friend + "\n";
		File.WriteAllText(Path.Combine(data, "facebook_user.txt"), user);
	}

	[Fact]
	public void FacebookLinksStaysLinkedAfterARestartAndUnlinks()
	{
		StringWriter serverLog = new StringWriter();
		GameServer server = NetworkTests.StartServer(serverLog);
		string data, link, restart;
		try
		{
			data = DenSave.NewDenPastTutorial();
			SignInAs(data, "1001", "Ann", "Smith");
			link = HostRun.Run(data, DenSave.ToDen + ToAccount + "tap buttonFBLink\nwait 1\nshow\ntap MM_Confirm_Account/buttonYes\nwait 1\nshow\n"
				+ "tap OK_Dialog/buttonOK\nwait 1\nquit\n");
			restart = HostRun.Run(data, DenSave.ToDen + ToAccount + "show\ntap buttonFBUnlink\nwait 1\nshow\ntap MM_Confirm_Account/buttonYes\nwait 1\nshow\nquit\n");
		}
		finally { server.Stop(); }
		string seen;
		lock (serverLog) seen = serverLog.ToString();

		Assert.Contains("MM_Confirm_Account/labelUserName: Ann Smith", link);
		Assert.Contains("OK_Dialog/labelDialogText: Social link success Facebook", link);
		Assert.Contains("gateway lATS", seen);
		// After a restart the account popup shows the linked account; unlinking asks, then the den is local again.
		Assert.Contains("Settings_Account_Android/labelFBText: Ann Smith", restart);
		Assert.Contains("Settings_Account_Android/labelBottomText: Settings burrow saved online", restart);
		Assert.Contains("MM_Confirm_Account/labelDialogText: Confirm account unlink from Facebook", restart);
		Assert.Contains("OK_Dialog/labelDialogText: Social unlink success Facebook", restart);
		Assert.StartsWith("labelBottomText: Settings burrow not saved", restart.Substring(restart.LastIndexOf("labelBottomText: ")));
		Assert.Contains("-> {\"s\":true,\"sAtUn\":\"fb\"}", seen);
		Assert.DoesNotContain("Exception:", link + restart);
	}

	[Fact]
	public void SigningInRefusedOrWithNoDenOnTheServerKeepsTheNewPlayerPopup()
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		string refused, noDen;
		try
		{
			const string existing = ExistingAccount + "show\n";
			refused = HostRun.Run(HostRun.NewPlayerData(), existing + "tap MM_Notice_LogOut/buttonOK\nwait 1\nshow\nquit\n");
			string data = HostRun.NewPlayerData();
			SignInAs(data, "1002", "Bob", "Jones");
			noDen = HostRun.Run(data, existing + "tap MM_Error_No_Account/buttonOK\nwait 1\nshow\nquit\n");
		}
		finally { server.Stop(); }

		Assert.Contains("MM_Notice_LogOut/labelMessage: Menu logout Facebook", refused);
		Assert.Contains("MM_Error_No_Account/labelUserName: Bob Jones", noDen);
		foreach (string log in new[] { refused, noDen })
		{
			string last = log.Substring(log.LastIndexOf("level: 4_MainMenu"));
			Assert.Contains("popup: MM_New_User_First_Start", last);
			Assert.DoesNotContain("popup: MM_", last.Replace("popup: MM_New_User_First_Start", ""));
			Assert.DoesNotContain("Exception:", log);
		}
	}

	/// <summary>Names the den's pets, so a den can be told from another.</summary>
	static void NamePets(string data, string name)
	{
		DenSave.EditSave(data, state => { foreach (BVModels.BunnyState pet in state.gameData.bunnyList.serializableItems.Values) pet.name = name; });
	}

	/// <summary>With the game server stand-in up: Bob's den (pets named Biscuit) linked to his Facebook account and saved to
	/// the server, and the player-data folder of another device where Bob is signed in to Facebook.</summary>
	internal static string LinkedDenAndAnotherDevice()
	{
		string bob = DenSave.NewDenPastTutorial();
		NamePets(bob, "Biscuit");
		SignInAs(bob, "1002", "Bob", "Jones");
		HostRun.Run(bob, DenSave.ToDen + LinkFacebook + "tap SettingsBtn\nwait 1\ntap Settings/buttonMainMenu\nwait 3\nquit\n");
		string other = HostRun.NewPlayerData();
		SignInAs(other, "1002", "Bob", "Jones");
		return other;
	}

	/// <summary>From a start without a player: the new-player popup's button for an existing account.</summary>
	internal const string ExistingAccount = "wait 3\ntap IntroSceneControl\nwait 10\ntap MM_New_User_First_Start/buttonExisting\nwait 1\n";

	[Fact]
	public void SigningInOnAnotherDeviceLoadsTheLinkedDenFromTheServer()
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		string device, again;
		try
		{
			string other = LinkedDenAndAnotherDevice();
			device = HostRun.Run(other, ExistingAccount + "show\ntap MM_Confirm_Account/buttonYes\nwait 5\nshow\nquit\n");
			again = HostRun.Run(other, DenSave.ToDen + ToAccount + "show\nquit\n");
		}
		finally { server.Stop(); }

		// The account has a den on the server: after Yes it loads here, and the next start resumes it, linked.
		Assert.Contains("MM_Confirm_Account/labelUserName: Bob Jones", device);
		Assert.Contains("den: pet Biscuit", device.Substring(device.LastIndexOf("level: 5_Main")));
		Assert.DoesNotContain("popup: Loading_Spiral", device.Substring(device.LastIndexOf("level: 5_Main")));
		Assert.Contains("den: pet Biscuit", again);
		Assert.Contains("Settings_Account_Android/labelFBText: Bob Jones", again);
		Assert.DoesNotContain("Exception:", device + again);
	}

	[Fact]
	public void TheBuddyListShowsFriendsAVisitLooksAtTheirDenAndGoHomeBringsTheOwnDenBack()
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		string ann, again;
		try
		{
			// Bob links his den and leaves for the main menu, which saves it to the server.
			string bob = DenSave.NewDenPastTutorial();
			NamePets(bob, "Biscuit");
			SignInAs(bob, "1002", "Bob", "Jones", "1001,Ann,Smith");
			HostRun.Run(bob, DenSave.ToDen + LinkFacebook + "tap SettingsBtn\nwait 1\ntap Settings/buttonMainMenu\nwait 3\nquit\n");
			string annData = DenSave.NewDenPastTutorial();
			NamePets(annData, "Pepper");
			SignInAs(annData, "1001", "Ann", "Smith", "1002,Bob,Jones", "1003,Cid,Moss");
			ann = HostRun.Run(annData, DenSave.ToDen + LinkFacebook + "tap buddyListBtn\nwait 1\nshow\ntap 0_Bob Jones/buttonVisit\nwait 5\nshow\n"
				+ "tap buttonGoHome\nwait 5\nshow\ntap buddyListBtn\nwait 1\ntap 1_Cid Moss/buttonVisit\nwait 5\nshow\nquit\n");
			// She starts again at once: the list comes from the cache.
			again = HostRun.Run(annData, DenSave.ToDen + "tap buddyListBtn\nwait 1\nshow\nquit\n");
		}
		finally { server.Stop(); }

		string[] shows = ann.Split("level: 5_Main");
		// The list: Bob plays (his level from the server), Cid doesn't and comes after.
		Assert.Contains("buttonsGroup/0_Bob Jones/labelUserName: Bob Jones", shows[1]);
		Assert.Contains("buttonsGroup/0_Bob Jones/labelUserLevel: 4", shows[1]);
		Assert.Contains("buttonsGroup/1_Cid Moss/labelUserName: Cid Moss", shows[1]);
		Assert.Contains("den: pet Pepper", shows[1]);
		// The visit shows Bob's den with the visit buttons; home is Ann's own den again.
		Assert.Contains("HUD_TopBar/labelName: Bob Jones", shows[2]);
		Assert.Contains("den: pet Biscuit", shows[2]);
		Assert.DoesNotContain("den: pet Pepper", shows[2]);
		Assert.Contains("den: pet Pepper", shows[3]);
		Assert.DoesNotContain("den: pet Biscuit", shows[3]);
		// The list is still there at home, and a second visit goes to Cid.
		Assert.Contains("HUD_TopBar/labelName: Cid Moss", shows[4]);
		Assert.DoesNotContain("den: pet Pepper", shows[4]);
		Assert.Contains("Get from cache", again);
		Assert.Contains("buttonsGroup/0_Bob Jones/labelUserName: Bob Jones", again);
		Assert.Contains("buttonsGroup/1_Cid Moss/labelUserName: Cid Moss", again);
		Assert.DoesNotContain("Exception:", ann + again);
	}

	[Fact]
	public void StarGiftsToShareGoToAFriendWhoGetsTheGiftOnce()
	{
		string bob, ann;
		GameServer first = NetworkTests.StartServer(new StringWriter());
		try { bob = DenSave.NewDenPastTutorial(); ann = DenSave.NewDenPastTutorial(); }
		finally { first.Stop(); }
		SignInAs(bob, "1002", "Bob", "Jones", "1001,Ann,Smith");
		SignInAs(ann, "1001", "Ann", "Smith", "1002,Bob,Jones");
		const string stars = "get PlayerData stars\nget PlayerData starGifts\n";
		string annLog, bobLog, bobAgain;
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			// Bob links (leaving the success dialog, so the link quest's reward doesn't queue before the gift).
			HostRun.Run(bob, DenSave.ToDen + ToAccount + "tap buttonFBLink\nwait 1\ntap MM_Confirm_Account/buttonYes\nwait 1\nquit\n");
			// The server gives Ann 2 stars to share; she takes them to the buddy list, links and gifts one to Bob.
			server.firstAnswerMessages.Add(new System.Collections.Generic.Dictionary<string, object> {
				{ "cMt", 5 }, { "cMm", new System.Collections.Generic.Dictionary<string, object> { { "cMnS", 2 } } } });
			annLog = HostRun.Run(ann, DenSave.ToDen + LevelUpTests.CloseDialogs + "wait 2\nshow\ntap Star_Gift_To_Share/buttonFriendList\nwait 1\nshow\n" + stars
				+ "tap Buddy_List/buttonClose\nwait 1\n" + LinkFacebook + "tap buddyListBtn\nwait 1\ntap 0_Bob Jones/buttonGift\nwait 1\n" + stars + "quit\n");
			bobLog = HostRun.Run(bob, DenSave.ToDen + LevelUpTests.CloseDialogs + "wait 2\nshow\n" + stars + "tap Gift_From_Friend/buttonClose\nwait 1\n" + stars + "wait 60\nquit\n");
			bobAgain = HostRun.Run(bob, DenSave.ToDen + "wait 2\nshow\n" + stars + "quit\n");
		}
		finally { server.Stop(); }

		// Stars and star gifts at each look: Ann's 2 to share are credited once, one goes to Bob, whose stars rise by one, once.
		Assert.Contains("Star_Gift_To_Share/labelDescription: 2", annLog);
		Assert.Contains("popup: Buddy_List", annLog);
		Assert.Equal("11 2 11 1", StarsSeen(annLog));
		Assert.Contains("Gift_From_Friend/labelDialogText: Ann Smith", bobLog);
		Assert.Equal("11 0 12 0", StarsSeen(bobLog));
		Assert.DoesNotContain("popup: Gift_From_Friend", bobAgain);
		Assert.Equal("12 0", StarsSeen(bobAgain));
		Assert.DoesNotContain("Exception:", annLog + bobLog + bobAgain);
	}

	static string StarsSeen(string log)
	{
		return string.Join(" ", System.Linq.Enumerable.Select(Regex.Matches(log, @"get PlayerData (?:stars|starGifts): (\d+)"), m => m.Groups[1].Value));
	}

	[Fact]
	public void TheLikeRewardIsGivenOnceAndInvitesGoOutFromTheLinkedAccount()
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		string log, again;
		try
		{
			string ann = DenSave.NewDenPastTutorial();
			SignInAs(ann, "1001", "Ann", "Smith");
			log = HostRun.Run(ann, DenSave.ToDen + LevelUpTests.CloseDialogs + LinkFacebook + "tap Gift/buttonClose\nwait 1\nget PlayerData stars\ntap HUD_LeftButtons/questLogBtn\nwait 1\ntap 00000106icn_quest_facebook_Get Social/buttonCollect\nwait 1\ntap Quest_Complete/buttonCollect\nwait 1\nget PlayerData stars\ntap buddyListBtn\nwait 1\ntap buttonFacebookLike\nwait 1\nshow\n"
				+ "tap Star_Reward/buttonClose\nwait 1\nget PlayerData stars\ntap buddyListBtn\nwait 1\ntap buttonInvite\nwait 1\nshow\nwait 60\nquit\n");
			again = HostRun.Run(ann, DenSave.ToDen + LevelUpTests.CloseDialogs + "tap buddyListBtn\nwait 1\nshow\ntap buttonFacebookLike\nwait 1\nget PlayerData stars\nquit\n");
		}
		finally { server.Stop(); }

		// Linking pays gift 720's stars, the linking goal collected from the log its own, and liking gift 720's stars once
		// (the button is gone after a restart); the invite goes out from the linked account.
		Assert.Contains("[Engine] OpenURL https://facebook.com/ExampleGamePage", log);
		Assert.Contains("Star_Reward/labelDescription: Gift thanks", log);
		Assert.Equal("14 17 20", StarsSeen(log));
		Assert.Contains("OK_Dialog/titleLabel: Social invite success title", log);
		Assert.Contains("[Host] no active object buttonFacebookLike", again);
		Assert.Equal("20", StarsSeen(again));
		Assert.DoesNotContain("Exception:", log + again);
	}
}

using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[Collection("GameServer")]
public class ScreenshotTests
{
	[Fact]
	public void TheScreenshotIsTakenSavedAsAPngAndOffersTheStarReward()
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		string data, log;
		try
		{
			data = DenSave.NewDenPastTutorial();
			log = HostRun.Run(data, DenSave.ToDen + "tap ScreenshotBtn\nframes 5\nshow\ntap saveToDisk\nframes 5\nshow\nquit\n");
		}
		finally { server.Stop(); }

		Assert.Contains("popup: Screenshot", log);
		// The server's award status: a reward is due, its stars (gift 721) shown.
		Assert.Contains("Yay you can get an award", log);
		Assert.Contains("Screenshot/labelStarCount: 1", log);
		Assert.Contains("popup: OK_Dialog", log);
		Assert.Single(Directory.GetFiles(Path.Combine(data, "Gallery", "Tunnel_Town"), "*.png"));
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void ASignedInPlayerPostsFromTheSharePageAndGetsTheStarsOnce()
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		string log;
		try
		{
			string data = DenSave.NewDenPastTutorial();
			SocialTests.SignInAs(data, "1301", "Ann", "Smith");
			HostRun.Run(data, DenSave.ToDen + LevelUpTests.CloseDialogs + SocialTests.LinkFacebook + "quit\n");
			// After a restart the sign-in is still there: the post needs no new one.
			log = HostRun.Run(data, DenSave.ToDen + "tap ScreenshotBtn\nwait 1\nget PlayerData stars\n"
				+ "tap postToFacebook\nwait 1\nshow\ntype Nice den!\nwait 1\nshow\ntap OK_Dialog/buttonOK\nwait 5\nshow\n"
				+ "tap Star_Reward/buttonClose\nwait 1\nget PlayerData stars\ntap ScreenshotBtn\nframes 5\nshow\nquit\n");
		}
		finally { server.Stop(); }

		// The server's share page takes the comment; its form's message posts the picture with it.
		Assert.Contains("HTML/titleLabel: Social share screenshot", log);
		Assert.Contains("CallFromJS[form?msg=Nice+den!]", log);
		Assert.Contains("Facebook stand-in: photo posted as 1301_1", log);
		Assert.Contains("OK_Dialog/labelDialogText: Share burrow success msg", log);
		// The award (gift 721's star) is credited once: the next screenshot offers none.
		Assert.Contains("popup: Star_Reward", log);
		MatchCollection stars = Regex.Matches(log, @"get PlayerData stars: (\d+)");
		Assert.Equal(int.Parse(stars[0].Groups[1].Value) + 1, int.Parse(stars[1].Groups[1].Value));
		Assert.Contains("SORRY you cannot get an AWARD", log);
		Assert.DoesNotContain("Exception:", log);
	}
}

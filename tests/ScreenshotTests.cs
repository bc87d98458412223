using System;
using System.IO;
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
}

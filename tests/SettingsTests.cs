using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[Collection("GameServer")]
public class SettingsTests
{
	[Fact]
	public void SettingsSetVolumesShowTheVersionOpenWebPagesAndLeaveForTheMainMenu()
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		string data, log, restart;
		try
		{
			data = DenSave.NewDenPastTutorial();
			log = HostRun.Run(data, DenSave.ToDen + "tap SettingsBtn\nframes 5\nshow\n"
				+ "drag musicSlider -300 0\ndrag soundFXSlider 200 0\n"
				+ "tap buttonNews\nframes 5\nshow\ntap SettingsBtn\ntap buttonNews\ntap buttonClose\nframes 3\n"
				+ "tap SettingsBtn\ntap buttonFeedback\ntap SettingsBtn\ntap buttonSupportSite\n"
				+ "tap SettingsBtn\ntap buttonMainMenu\nwait 5\nshow\nquit\n");
			restart = HostRun.Run(data, DenSave.ToDen + "get AudioController GetCategoryVolume Music\nget AudioController GetCategoryVolume SFX\nquit\n");
		}
		finally { server.Stop(); }

		Assert.Contains("popup: Settings", log);
		Assert.Contains("Settings/versionText: Dev - " + File.ReadAllText(Path.Combine(Game.FindResources(), "buildVersion.txt")), log);
		// News opens the HTML popup; a second one is refused while it is open, and feedback is allowed once it closes.
		Assert.Contains("HTML/titleLabel: News title", log);
		Assert.Equal(2, Regex.Matches(log, @"\[Engine\] OpenURL").Count);
		Assert.Equal(2, Regex.Matches(log, "HTML URL:").Count);
		Assert.Contains("Support Site: https://www.game-site.example/en", log);
		Assert.Contains("level: 4_MainMenu", log);
		Assert.DoesNotContain("Exception:", log);
		// The volumes set by the sliders stay after a restart.
		Assert.Contains("GetCategoryVolume Music: 0.05", restart);
		Assert.Contains("GetCategoryVolume SFX: 0.8", restart);
	}

	[Fact]
	public void AMessageFromTheNewsPageIsIgnoredAndThePageStaysOpen()
	{
		string data = DenSave.NewDenPastTutorialOnItsOwnServer(), log;
		// The server points the news at a page of its own with a form (its "/ingame" path gets the language).
		Directory.CreateDirectory(Path.Combine(data, "en"));
		File.WriteAllText(Path.Combine(data, "en", "ingame"), "<html><body><form action=\"form\"><input type=\"text\" name=\"msg\" autofocus></form></body></html>");
		GameServer server = NetworkTests.StartServer(new StringWriter());
		server.firstAnswerMessages.Add(new Dictionary<string, object> { { "cMt", 10 }, { "cMm", new Dictionary<string, object> { { "npU", "file://" + data + "/ingame" } } } });
		try { log = HostRun.Run(data, DenSave.ToDen + "tap SettingsBtn\nwait 1\ntap buttonNews\nwait 1\ntype Hello\nwait 1\nshow\nquit\n"); }
		finally { server.Stop(); }

		// The news popup takes no message from its page (only the share pages do: ScreenshotTests): it stays open.
		Assert.Contains("HTML URL:file://" + data + "/en/ingame", log);
		Assert.Contains("CallFromJS[form?msg=Hello]", log);
		Assert.Contains("popup: HTML", log.Substring(log.IndexOf("CallFromJS")));
		Assert.DoesNotContain("Exception:", log);
	}
}

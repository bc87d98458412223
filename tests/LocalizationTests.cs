using System.IO;
using Xunit;

[Collection("GameServer")]
public class LocalizationTests
{
	const string MenuThenExistingAccountThenDen = "wait 3\ntap IntroSceneControl\nwait 10\nshow\ntap MM_New_User_First_Start/buttonExisting\nwait 3\nshow\n"
		+ "tap MM_New_User_First_Start/nameField\ntype Bob\ntap MM_New_User_First_Start/buttonPlay\nwait 10\ntap SettingsBtn\nframes 5\nshow\nquit\n";

	/// <summary>The existing-account button asks the game server first (without it, the menu shows the internet-required dialog); then a
	/// new player's den and its settings.</summary>
	static string Run(string language)
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try { return HostRun.Run(HostRun.NewPlayerData(), MenuThenExistingAccountThenDen, language); }
		finally { server.Stop(); }
	}

	/// <summary>The main menu's new-player popup, then the log-out notice the existing-account button opens, then the den's settings
	/// title (a fixed label, localized by its TextMeshLocalize), in the system language (a shipped language's column, English where a
	/// row has none).</summary>
	[Theory]
	[InlineData("French", "Bienvenue !", "Touchez pour entrer un nom", "Déconnecté de Facebook", "Paramètres")]
	[InlineData("German", "Willkommen!", "Tippe um einen Namen einzugeben", "Von Facebook abgemeldet", "Einstellungen")]
	[InlineData("English", "Menu welcome", "Menu tap to enter name", "Menu logout Facebook", "Settings title")]
	public void TheMainMenuAndItsPopupsShowTheSystemLanguage(string language, string title, string nameField, string logOutNotice, string settingsTitle)
	{
		string log = Run(language);

		Assert.Contains("Language: " + language, log);
		Assert.Contains("MM_New_User_First_Start/titleLabel: " + title, log);
		Assert.Contains("MM_New_User_First_Start/nameField: " + nameField, log);
		Assert.Contains("popup: MM_Notice_LogOut", log);
		Assert.Contains("MM_Notice_LogOut/labelMessage: " + logOutNotice, log);
		Assert.Contains("Settings/titleLabel: " + settingsTitle, log);
		// The cancelled sign-in's loading spinner is gone; the session's first dialog shows its button's caption.
		Assert.DoesNotContain("popup: Loading_Spiral", log.Substring(log.LastIndexOf("level: ")));
		Assert.Contains("Tutorial_Dialog/buttonLabelText: OK\n", log);
		// The tutorial's first words have no translation: English, on one line (the dialog's wrap width).
		Assert.Contains("Tutorial_Dialog/labelDialogText: Tutorial wow", log);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void AnUnshippedLanguageFallsBackToEnglish()
	{
		string log = Run("Japanese");

		Assert.Contains("MM_New_User_First_Start/titleLabel: Menu welcome", log);
		Assert.Contains("MM_Notice_LogOut/labelMessage: Menu logout Facebook", log);
		Assert.Contains("Settings/titleLabel: Settings title", log);
	}
}

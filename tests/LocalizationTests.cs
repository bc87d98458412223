using System.IO;
using Xunit;

[Collection("GameServer")]
public class LocalizationTests
{
	const string MenuThenExistingAccount = "wait 3\ntap IntroSceneControl\nwait 10\nshow\ntap MM_New_User_First_Start/buttonExisting\nwait 3\nshow\nquit\n";

	/// <summary>The existing-account button asks the game server first (without it, the menu shows the internet-required dialog).</summary>
	static string Run(string language)
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try { return HostRun.Run(HostRun.NewPlayerData(), MenuThenExistingAccount, language); }
		finally { server.Stop(); }
	}

	/// <summary>The main menu's new-player popup, then the log-out notice the existing-account button opens, in the system language
	/// (a shipped language's column, English where a row has none).</summary>
	[Theory]
	[InlineData("French", "Bienvenue !", "Touchez pour entrer un nom", "Déconnecté de Facebook")]
	[InlineData("German", "Willkommen!", "Tippe um einen Namen einzugeben", "Von Facebook abgemeldet")]
	[InlineData("English", "Menu welcome", "Menu tap to enter name", "Menu logout Facebook")]
	public void TheMainMenuAndItsPopupsShowTheSystemLanguage(string language, string title, string nameField, string logOutNotice)
	{
		string log = Run(language);

		Assert.Contains("Language: " + language, log);
		Assert.Contains("MM_New_User_First_Start/titleLabel: " + title, log);
		Assert.Contains("MM_New_User_First_Start/nameField: " + nameField, log);
		Assert.Contains("popup: MM_Notice_LogOut", log);
		Assert.Contains("MM_Notice_LogOut/labelMessage: " + logOutNotice, log);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void AnUnshippedLanguageFallsBackToEnglish()
	{
		string log = Run("Japanese");

		Assert.Contains("MM_New_User_First_Start/titleLabel: Menu welcome", log);
		Assert.Contains("MM_Notice_LogOut/labelMessage: Menu logout Facebook", log);
	}
}

using System;
using System.Text.RegularExpressions;
using Xunit;

public class SceneTests
{
	const string SkipIntroToMenu = "wait 3\ntap IntroSceneControl\nwait 10\n";

	/// <summary>The scenes whose controllers reached InitFinished, in the order the log shows.</summary>
	static string InitFinishedOrder(string log)
	{
		MatchCollection ms = Regex.Matches(log, @"\[Host\] (\d_\w+) InitFinished");
		string[] scenes = new string[ms.Count];
		for (int i = 0; i < ms.Count; i++) scenes[i] = ms[i].Groups[1].Value;
		return string.Join(" ", scenes);
	}

	[Fact]
	public void FirstLaunchEndsOnTheMainMenuWithTheNewPlayerPopup()
	{
		string data = HostRun.NewPlayerData();
		string first = HostRun.Run(data, SkipIntroToMenu + "show\nquit\n");

		Assert.Equal("0_InitIntro 1_Intro 2_Control 3_Core 4_MainMenu", InitFinishedOrder(first));
		Assert.Contains("level: 4_MainMenu", first);
		Assert.Contains("popup: MM_New_User_First_Start", first);
		Assert.Contains("MM_New_User_First_Start/titleLabel: Menu welcome", first);
		Assert.DoesNotContain("Exception:", first);

		// The intro was seen: a second launch goes straight to the control scene, and with no save yet
		// the menu asks for a new player again.
		string second = HostRun.Run(data, "wait 3\nshow\nquit\n");
		Assert.Equal("0_InitIntro 2_Control 3_Core 4_MainMenu", InitFinishedOrder(second));
		Assert.Contains("popup: MM_New_User_First_Start", second);
	}

	[Fact]
	public void TheCoreSceneLoadsEveryChart()
	{
		string log = HostRun.Run(HostRun.NewPlayerData(), SkipIntroToMenu
			+ "get ItemData GetItemDefWithDefID 4706\nget LocalizationData GetString 4300\nget PlayerData GetExperienceNeededForLevel 2\nquit\n");

		Assert.Contains("[Host] 3_Core InitFinished", log);
		Assert.Matches(@"get ItemData GetItemDefWithDefID 4706: \{.*itemType=Bunny, .*defName=Dust0, defID=4706,", log);
		Assert.Contains("get LocalizationData GetString 4300: Menu welcome", log);
		Assert.Contains("get PlayerData GetExperienceNeededForLevel 2: 100", log);
		// UnibillControl logs each product's parsed price as an error line of its own ("** currency"), and AssetBundleControl
		// a first start's missing versions.txt ("*** no versions.txt").
		Assert.DoesNotMatch(@"Error: (?!\*\* currency|\*\*\* no versions.txt)", log);
		Assert.DoesNotContain("ERROR", log);
		Assert.DoesNotContain("Exception:", log);
	}
}

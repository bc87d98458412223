/*
 * Starts the game on new player folders and checks the boot from its log: the loading text and its
 * language, the gap between init and the intro, and the switch to the control scene once the intro
 * was skipped.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class BootTests
{
	/// <summary>
	/// Returns the time stamp of the first log line that begins with the given text, such as 1.5
	/// for "... at frame 90, time 1.5s". The invariant culture keeps the decimal point readable
	/// under any locale, and a missing line fails with the whole log.
	/// </summary>
	static float TimeOf(string log, string line)
	{
		Match m = Regex.Match(log, Regex.Escape(line) + @"[^\n]* at frame \d+, time ([0-9.]+)s");
		Assert.True(m.Success, "missing \"" + line + "\" in:\n" + log);
		return float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
	}

	[Fact]
	public void FirstLaunchShowsLoadingTextThenIntroOneSecondAfterInitFinished()
	{
		string data = HostRun.NewPlayerData();
		// Showing after one frame catches the loading text before the intro replaces it; the 119
		// frames that follow leave time for the intro to load.
		string log = HostRun.Run(data, "frames 1\nshow\nframes 119\nquit\n");

		Assert.DoesNotContain("(missing)", log);
		Assert.Contains("Language: English", log);
		Assert.Contains("InitIntroSceneControl/Loading0: Loading", log);
		Assert.Contains("InitIntroSceneControl/Loading1: Loading", log);
		float initFinished = TimeOf(log, "[Host] 0_InitIntro InitFinished");
		float introLoaded = TimeOf(log, "[Engine] Loading level 1_Intro");
		// Allows about one second, with a few hundredths over for the frame on which the load
		// lands.
		Assert.InRange(introLoaded - initFinished, 0.99f, 1.05f);
		Assert.DoesNotContain("Loading level 2_Control", log);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void LoadingTextFollowsTheSystemLanguage()
	{
		string log = HostRun.Run(HostRun.NewPlayerData(), "frames 1\nshow\nquit\n", "German");
		Assert.Contains("InitIntroSceneControl/Loading0: Laden", log);
	}

	[Fact]
	public void AfterTheIntroWasSeenTheControlSceneLoadsInstead()
	{
		string data = HostRun.NewPlayerData();
		// First launch: the intro starts one second after its scene loads; a tap skips it and marks it seen.
		string first = HostRun.Run(data, "frames 120\nwait 1.1\ntap IntroSceneControl\nframes 2\nquit\n");
		Assert.Contains("Skip Intro", first);
		Assert.Contains("Loading level 2_Control", first);

		// Run again on the same folder, so the skipped intro is remembered as seen.
		string second = HostRun.Run(data, "frames 120\nquit\n");
		Assert.Contains("[Host] 0_InitIntro InitFinished", second);
		Assert.Contains("Loading level 2_Control", second);
		Assert.DoesNotContain("Loading level 1_Intro", second);
	}
}

using System;
using UnityEngine;

/// <summary>
/// Seconds since 1970-01-01 UTC. "Now" runs with the game's own running time, so timers measured
/// with it follow the frames the game has run; at start it goes on from where the last session's
/// clock stood plus the real time since then (the clock's lead over the real one is kept).
/// </summary>
public class EpochUtils
{
	const string CLOCK_LEAD_PREF = "EpochClockLead";
	static readonly DateTime _epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	static readonly double _startSeconds = getRealSeconds() + double.Parse(PlayerPrefs.GetString(CLOCK_LEAD_PREF, "0"), System.Globalization.CultureInfo.InvariantCulture);

	static double getRealSeconds()
	{
		return (DateTime.UtcNow - _epoch).TotalSeconds;
	}

	public static double getNowUTCSeconds()
	{
		return _startSeconds + Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Keeps the clock's lead over the real one, so that the next start goes on from now.
	/// </summary>
	public static void keepClock()
	{
		PlayerPrefs.SetString(CLOCK_LEAD_PREF, (getNowUTCSeconds() - getRealSeconds()).ToString("R", System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	public static double getSeconds(DateTime time)
	{
		return (time.ToUniversalTime() - _epoch).TotalSeconds;
	}

	public static int secondsToMonth(double seconds)
	{
		return _epoch.AddSeconds(seconds).Month;
	}

	public static int secondsToDay(double seconds)
	{
		return _epoch.AddSeconds(seconds).Day;
	}

	/// <summary>
	/// "2d 03:04:05", "03:04:05" or "04:05"; a negative span shows as "00:00".
	/// </summary>
	public static string timeSpanToFormattedDateString(TimeSpan span)
	{
		if (span.Ticks < 0)
		{
			span = TimeSpan.Zero;
		}
		if (span.Days > 0)
		{
			return span.Days + "d " + span.Hours.ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
		}
		if (span.Hours > 0)
		{
			return span.Hours.ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
		}
		return span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
	}
}

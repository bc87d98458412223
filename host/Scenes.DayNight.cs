// Day and night, seasonal worlds and quality levels: 2_Control's PlatformManager lists the Android
// devices it knows (the rest get Low quality); 5_Main holds the moon, which the day cycle moves from
// above the sky by day into it by night, and the sky's sparkles, hidden on low-quality devices.
// `show` prints the den's world, its day cycle, the quality level, the moon's height and the sparkles.
using System.Globalization;
using System.Text;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>2_Control's part: the device list as the scene holds it (a device type is stored as its number).</summary>
	static void AndroidDevices()
	{
		PlatformManager platform = Object.FindObjectOfType<PlatformManager>();
		platform.androidDeviceList.Add(new PlatformAndroidDeviceSettings { deviceModel = "Nexus 7", deviceType = (PlatformAndroidDeviceType)1, isTablet = true, qualityLevel = PlatformQualityLevel.High });
	}

	/// <summary>5_Main's part: the moon and the sky's sparkles.</summary>
	static void DayNightScene()
	{
		DayNightObject moon = new GameObject("Moon").AddComponent<DayNightObject>();
		moon.dayPosition = new Vector3(10f, 12f, 5f);
		moon.nightPosition = new Vector3(10f, 4f, 5f);
		moon.transform.position = moon.dayPosition;
		GameObject sparkles = new GameObject("SkySparkles");
		sparkles.SetActive(false);
		sparkles.AddComponent<HideUnderQualityLevel>().qualityLevel = PlatformQualityLevel.Low;
		sparkles.SetActive(true);
		if (!Game.showParts.Contains(ShowDayNight)) Game.showParts.Add(ShowDayNight);
	}

	/// <summary>For `show`: the den's world, its day cycle (0 day, 1 night), the quality level, the moon's height and whether the sparkles show.</summary>
	static void ShowDayNight(StringBuilder sb)
	{
		DayCycleManager day = Object.FindObjectOfType<DayCycleManager>();
		GameObject moon = GameObject.Find("Moon");
		if (Zone.instance == null || day == null || moon == null) return;
		sb.Append("world: ").Append(day.worldDef != null ? day.worldDef.defName : "none")
			.Append(" day cycle ").Append(day.currentDayPercent.ToString("0.00", CultureInfo.InvariantCulture))
			.Append(" quality ").Append(MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel).Append('\n');
		sb.Append("den: moon at height ").Append(moon.transform.position.y.ToString("0.0", CultureInfo.InvariantCulture))
			.Append(GameObject.Find("SkySparkles") != null ? ", sky sparkles" : "").Append('\n');
	}
}

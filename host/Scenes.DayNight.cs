// Day and night, seasonal worlds and quality levels: 2_Control's PlatformManager lists the Android
// devices it knows (the rest get Low quality); 5_Main holds the moon, which the day cycle moves from
// above the sky by day into it by night, with the den's light (LightManager's) on it, the sky's
// sparkles, hidden on low-quality devices, the sky, its texture scrolling (UVScroll) and lit from the
// den's light as the den's camera sees it (Avatar_Lights), and SplashScreenLoadControl, which loads
// the splash art of the device's quality level (SplashScreen or SplashScreen_LQ) once a session.
// `show` prints the den's world, its day cycle, the quality level, the moon's height and the sparkles,
// the light on the sky, the sky's texture offset and the splash art.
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

	/// <summary>5_Main's part: the moon with the den's light, the sky's sparkles, the sky and the splash art's loader.</summary>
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
		LightManager lightManager = new GameObject("LightManager").AddComponent<LightManager>();
		lightManager.lights = new[] { moon.gameObject.AddComponent<Light>() };
		GameObject sky = new GameObject("Sky");
		sky.AddComponent<Renderer>();
		sky.AddComponent<UVScroll>();
		Avatar_Lights skyLights = sky.AddComponent<Avatar_Lights>();
		skyLights.lights = lightManager.lights;
		skyLights.cameras = new[] { EngineHost.LiveObjects().Find(g => g.name == "UndergroundCamera").GetComponent<Camera>() };
		RegisterPrefab("SplashScreen", g => g.layer = LayerMask.NameToLayer("HUDSplash"));
		RegisterPrefab("SplashScreen_LQ", g => g.layer = LayerMask.NameToLayer("HUDSplash"));
		new GameObject("SplashScreenLoadControl").AddComponent<SplashScreenLoadControl>();
		if (!Game.showParts.Contains(ShowDayNight)) Game.showParts.Add(ShowDayNight);
	}

	/// <summary>For `show`: the den's world, its day cycle (0 day, 1 night), the quality level, the moon's height and whether the sparkles show,
	/// the height of the light on the sky and its texture's offset, and the splash art loaded.</summary>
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
		Material sky = GameObject.Find("Sky").GetComponent<Renderer>().sharedMaterial;
		if (sky != null) sb.Append("sky: lit from height ").Append(sky.GetVector("_Light1_Position").y.ToString("0.0", CultureInfo.InvariantCulture))
			.Append(", its texture at ").Append(sky.mainTextureOffset.y.ToString("0.00", CultureInfo.InvariantCulture)).Append('\n');
		foreach (string splash in new[] { "SplashScreen(Clone)", "SplashScreen_LQ(Clone)" })
			if (GameObject.Find(splash) != null) sb.Append("splash: ").Append(splash).Append('\n');
	}
}

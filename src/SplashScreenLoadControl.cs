/*
 * Instantiates the low- or high-quality splash screen prefab from Resources, chosen by the
 * platform quality level, at a fixed position.
 */
using UnityEngine;

public class SplashScreenLoadControl : MonoSingleton<SplashScreenLoadControl>
{
	/// <summary>
	/// Static, so Awake on any later instance spawns no second splash screen.
	/// </summary>
	private static bool inited = false;
	void Awake () {
		if(!inited)
		{
			if (MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel <= PlatformQualityLevel.Low)
			{
				GameObject splashScreenLQ = (GameObject)Instantiate(Resources.Load("SplashScreen_LQ"));
				splashScreenLQ.transform.position = new Vector3(768f, 243f, 80f);
			}
			else
			{
				GameObject splashScreenHQ = (GameObject)Instantiate(Resources.Load("SplashScreen"));
				splashScreenHQ.transform.position = new Vector3(768f, 243f, 80f);
			}
			inited = true;
		}
	}
}

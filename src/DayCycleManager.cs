using System;
using UnityEngine;

/// <summary>
/// Game clock: timeMultiplier speeds up growth, spawning and mining, and the day. currentDayPercent
/// follows the time of day on the device's clock, from 0 at noon (day) to 1 at midnight (night), for
/// the day/night shaders and the scene's DayNightObjects; a world whose def is alwaysNight stays at 1.
/// </summary>
public class DayCycleManager : MonoSingleton<DayCycleManager>
{
	private const float SecondsPerDay = 86400f;

	public float timeMultiplier = 1f;

	public float currentDayPercent = 0f;

	/// <summary>The den's world, picked by name and today's date.</summary>
	public WorldDef worldDef;

	private float secondsIntoDay;

	private DayNightObject[] dayNightObjects = new DayNightObject[0];

	public override void InitFromSingleton()
	{
		secondsIntoDay = (float)DateTime.Now.TimeOfDay.TotalSeconds;
		if (WorldData.instance != null)
		{
			worldDef = WorldData.instance.GetWorldDefWithName("Main");
		}
		dayNightObjects = FindObjectsOfType<DayNightObject>();
	}

	public void Update()
	{
		secondsIntoDay = Mathf.Repeat(secondsIntoDay + Time.deltaTime * timeMultiplier, SecondsPerDay);
		currentDayPercent = (worldDef != null && worldDef.alwaysNight) ? 1f : (1f + Mathf.Cos(secondsIntoDay / SecondsPerDay * 2f * Mathf.PI)) / 2f;
		foreach (DayNightObject dayNightObject in dayNightObjects)
		{
			dayNightObject.UpdatePercent(currentDayPercent);
		}
	}
}

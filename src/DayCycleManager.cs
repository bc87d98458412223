using UnityEngine;

/// <summary>
/// Game clock: timeMultiplier speeds up growth, spawning and mining; currentDayPercent runs from
/// 0 to 1 over one day for the day/night shaders.
/// </summary>
public class DayCycleManager : MonoSingleton<DayCycleManager>
{
	public float timeMultiplier = 1f;

	public float dayLengthSeconds = 600f;

	public float currentDayPercent = 0f;

	public void Update()
	{
		currentDayPercent = Mathf.Repeat(currentDayPercent + Time.deltaTime * timeMultiplier / dayLengthSeconds, 1f);
	}
}

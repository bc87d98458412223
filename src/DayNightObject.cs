/*
 * Places the object between its day and night positions whenever a caller supplies a percent.
 */
using UnityEngine;

public class DayNightObject : MonoBehaviour
{
	public float percent;
	public Vector3 dayPosition;
	public Vector3 nightPosition;

	public void UpdatePercent(float inPercent)
	{
		percent = inPercent;
		// sin(90° × percent) eases out: percent 0.5 gives t ≈ 0.71, and Lerp clamps t to 0..1.
		transform.position = Vector3.Lerp(dayPosition, nightPosition, Mathf.Sin(90 * percent * Mathf.Deg2Rad));
	}
}

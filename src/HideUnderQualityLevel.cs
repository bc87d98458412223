/*
 * Switches its own object off on enable when platform quality is at or below qualityLevel.
 */
using UnityEngine;

public class HideUnderQualityLevel : MonoBehaviour
{
	public PlatformQualityLevel qualityLevel;
	
	void OnEnable()
	{
		if ((int)MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel <= (int)qualityLevel)
		{
			gameObject.SetActive(false);
		}
	}
}

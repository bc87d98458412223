using UnityEngine;

/// <summary>
/// Sets a volume from 0 to 1, kept in PlayerPrefs under prefsKey (music or sound effects).
/// </summary>
public class Slider_Volume : Slider_Base
{
	public string prefsKey = "MusicVolume";

	protected override float ReadValue()
	{
		return PlayerPrefs.GetFloat(prefsKey, 1f);
	}

	protected override void ApplyValue()
	{
		PlayerPrefs.SetFloat(prefsKey, value);
	}
}

using UnityEngine;

/// <summary>
/// Sets a volume from 0 to 1 on AudioManager, which keeps it in PlayerPrefs under prefsKey ("MusicVolume" or "SFXVolume").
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
		if (prefsKey == "SFXVolume")
		{
			MonoSingletonNoCreate<AudioManager>.instance.sfxVolume = value;
		}
		else
		{
			MonoSingletonNoCreate<AudioManager>.instance.musicVolume = value;
		}
	}
}

/*
 * Plays the game's sounds and keeps the music and effects category volumes in step with the saved
 * settings and any ducking. Music is one AudioObject at a time, swapped by playMusic. The music is
 * ducked while the duck timer runs or while any ducking fade item is not yet fading out. Update
 * counts the timer down and steps each fade item's volume between silence and its full volume,
 * dropping items whose sound is gone or has faded out. Each change that can alter ducking calls
 * applyVolumes, so the category volumes follow at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sounds through Audio Toolkit's AudioController: sound effects by name, the world and
/// shop music, music ducked under fanfares, and looping sounds that fade in and out with what they
/// belong to. Music and effect volumes are kept in PlayerPrefs and set on their audio categories.
/// </summary>
public class AudioManager : MonoSingletonNoCreate<AudioManager>
{
	/// <summary>
	/// A looping sound faded in by AddFadeItem and out by RemoveFadeItem.
	/// </summary>
	public class FadeMusicItem
	{
		public AudioObject audioObject;
		public float fullVolume;
		public float fadeInTime;
		public float fadeOutTime;
		/// <summary>
		/// The 0 to 1 share of fullVolume the sound plays at; Update raises it while fading in and
		/// lowers it once fadingOut is set.
		/// </summary>
		public float fade;
		public bool fadingOut;
		public bool duckMusic;
	}

	public string worldMusic = "World Music";
	public string shopMusic = "Shop Music";
	public string musicCategory = "Music";
	public string sfxCategory = "SFX";
	/// <summary>
	/// Multiplies the music volume while ducked: with musicVolume 0.8 the music category is set to
	/// 0.8 * 0.3 = 0.24.
	/// </summary>
	public float duckedMusicVolume = 0.3f;

	private AudioObject _music;
	private string _musicID = string.Empty;
	private float _duckTimeLeft;
	private List<FadeMusicItem> _fadeItems = new List<FadeMusicItem>();

	public float musicVolume
	{
		get { return PlayerPrefs.GetFloat("MusicVolume", 1f); }
		set { PlayerPrefs.SetFloat("MusicVolume", value); applyVolumes(); }
	}

	public float sfxVolume
	{
		get { return PlayerPrefs.GetFloat("SFXVolume", 1f); }
		set { PlayerPrefs.SetFloat("SFXVolume", value); applyVolumes(); }
	}

	public override void InitFromSingleton()
	{
		applyVolumes();
		SetWorldMusic();
	}

	public void DeInit()
	{
		foreach (FadeMusicItem item in _fadeItems)
		{
			if (item.audioObject != null)
			{
				item.audioObject.Stop();
			}
		}
		_fadeItems.Clear();
		playMusic(string.Empty);
		_duckTimeLeft = 0;
	}

	public static AudioObject PlaySound(string audioID)
	{
		return AudioController.Play(audioID);
	}

	public static AudioObject PlaySound(string audioID, float volume)
	{
		return AudioController.Play(audioID, volume);
	}

	public static AudioObject PlaySound(string audioID, Transform parent)
	{
		return AudioController.Play(audioID, parent);
	}

	public static AudioObject PlaySound(string audioID, Vector3 position)
	{
		return AudioController.Play(audioID, position);
	}

	public static AudioObject PlaySound(string audioID, Vector3 position, float volume)
	{
		return AudioController.Play(audioID, position, null, volume);
	}

	public void SetWorldMusic()
	{
		playMusic(worldMusic);
	}

	public void SetShopMusic()
	{
		playMusic(shopMusic);
	}

	/// <summary>
	/// Lowers the music for the given seconds, under a fanfare.
	/// </summary>
	public void SetMusicDuckTime(float seconds)
	{
		// Max keeps a longer duck already running: a 2-second call during a 5-second duck leaves
		// the 5 seconds in place.
		_duckTimeLeft = Mathf.Max(_duckTimeLeft, seconds);
		applyVolumes();
	}

	public FadeMusicItem AddFadeItem(string audioID, Transform parent, float fadeInTime, float fadeOutTime, bool duckMusic)
	{
		AudioObject audioObject = AudioController.Play(audioID, parent);
		if (audioObject == null)
		{
			return null;
		}
		FadeMusicItem item = new FadeMusicItem();
		item.audioObject = audioObject;
		item.fullVolume = audioObject.volumeItem;
		item.fadeInTime = fadeInTime;
		item.fadeOutTime = fadeOutTime;
		item.duckMusic = duckMusic;
		// The sound starts silent and Update fades it up to the fullVolume kept above.
		audioObject.volumeItem = 0;
		_fadeItems.Add(item);
		applyVolumes();
		return item;
	}

	public void RemoveFadeItem(FadeMusicItem item)
	{
		if (item != null)
		{
			item.fadingOut = true;
		}
	}

	private void playMusic(string audioID)
	{
		// Asking again for the music already playing keeps it going instead of restarting it; once
		// _music is null, the same id plays anew.
		if (audioID == _musicID && _music != null)
		{
			return;
		}
		if (_music != null)
		{
			_music.Stop();
			_music = null;
		}
		_musicID = audioID;
		if (!string.IsNullOrEmpty(audioID))
		{
			_music = AudioController.Play(audioID);
		}
	}

	private void applyVolumes()
	{
		// An item that is fading out no longer ducks, so the music comes back up as soon as
		// RemoveFadeItem is called.
		bool ducked = _duckTimeLeft > 0 || _fadeItems.Exists(item => item.duckMusic && !item.fadingOut);
		AudioController.SetCategoryVolume(musicCategory, musicVolume * (ducked ? duckedMusicVolume : 1f));
		AudioController.SetCategoryVolume(sfxCategory, sfxVolume);
	}

	private void Update()
	{
		if (_duckTimeLeft > 0)
		{
			_duckTimeLeft -= Time.deltaTime;
			if (_duckTimeLeft <= 0)
			{
				applyVolumes();
			}
		}
		// ToArray iterates a copy, so items can be removed from _fadeItems inside the loop.
		foreach (FadeMusicItem item in _fadeItems.ToArray())
		{
			if (item.audioObject == null)
			{
				_fadeItems.Remove(item);
				continue;
			}
			if (item.fadingOut)
			{
				// A fade time of zero or less steps by 1 and finishes in one frame; with
				// fadeOutTime 2 and a 0.5-second frame, fade drops by 0.25.
				item.fade -= (item.fadeOutTime > 0) ? Time.deltaTime / item.fadeOutTime : 1f;
			}
			else
			{
				item.fade += (item.fadeInTime > 0) ? Time.deltaTime / item.fadeInTime : 1f;
			}
			item.fade = Mathf.Clamp01(item.fade);
			item.audioObject.volumeItem = item.fullVolume * item.fade;
			if (item.fadingOut && item.fade <= 0)
			{
				item.audioObject.Stop();
				_fadeItems.Remove(item);
				applyVolumes();
			}
		}
	}
}

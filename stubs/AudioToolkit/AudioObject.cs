// Stand-in for Audio Toolkit's AudioObject: one playing sound. It keeps its clip, volume and play time; a sound that
// does not loop stops at the end of its clip, and a stopped sound's object is destroyed.
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	public AudioCategory category;
	public AudioItem audioItem;
	public AudioSubItem subItem;
	public float volumeItem = 1f;
	public float audioTime;
	bool playing;
	float delayLeft;

	public string audioID
	{
		get { return audioItem != null ? audioItem.Name : string.Empty; }
	}

	public AudioClip clip
	{
		get { return subItem != null ? subItem.Clip : null; }
	}

	// The volume heard: the item's, its clip's and the call's volume times the category's.
	public float volume
	{
		get { return volumeItem * (category != null ? category.Volume : 1f); }
	}

	public bool IsPlaying()
	{
		return playing && delayLeft <= 0f;
	}

	internal void Setup(AudioCategory category, AudioItem item, float callVolume)
	{
		this.category = category;
		audioItem = item;
		subItem = item.subItems.Length > 0 ? item.subItems[Random.Range(0, item.subItems.Length)] : null;
		volumeItem = item.Volume * (subItem != null ? subItem.Volume : 1f) * callVolume;
	}

	public void Play(float delay)
	{
		delayLeft = delay;
		playing = true;
	}

	public void Pause()
	{
		playing = false;
	}

	public void Stop()
	{
		playing = false;
		Destroy(gameObject);
	}

	void Update()
	{
		if (!playing)
		{
			return;
		}
		if (delayLeft > 0f)
		{
			delayLeft -= Time.deltaTime;
			return;
		}
		audioTime += Time.deltaTime;
		float length = clip != null ? clip.length : 0f;
		if (audioTime >= length)
		{
			if (audioItem.Loop && length > 0f)
			{
				audioTime -= length;
			}
			else
			{
				Stop();
			}
		}
	}
}

// Stand-in for Audio Toolkit's AudioCategory, AudioItem and AudioSubItem: a named group of audio items sharing a
// volume; an item is a named sound with one or more clips.
using UnityEngine;

[System.Serializable]
public class AudioCategory
{
	public string Name = string.Empty;
	public float Volume = 1f;
	public AudioItem[] AudioItems = new AudioItem[0];
}

[System.Serializable]
public class AudioItem
{
	public string Name = string.Empty;
	public float Volume = 1f;
	public bool Loop;
	public AudioSubItem[] subItems = new AudioSubItem[0];
}

[System.Serializable]
public class AudioSubItem
{
	public AudioClip Clip;
	public float Volume = 1f;
}

// Stand-in for Audio Toolkit's AudioController: categories of named audio items; Play looks an item up by name and
// makes an AudioObject playing one of its clips at the item's volume times its category's volume. No sound is output.
using UnityEngine;

/// <summary>
/// Each Play call builds a new GameObject whose AudioObject only counts play time, whereas Audio
/// Toolkit plays the chosen clip through an AudioSource.
/// </summary>
public class AudioController : SingletonMonoBehaviour<AudioController>
{
	public AudioCategory[] AudioCategories = new AudioCategory[0];

	public static AudioObject Play(string audioID)
	{
		return Play(audioID, Vector3.zero, null, 1f);
	}

	public static AudioObject Play(string audioID, float volume)
	{
		return Play(audioID, Vector3.zero, null, volume);
	}

	public static AudioObject Play(string audioID, Transform parentObj)
	{
		return Play(audioID, parentObj.position, parentObj, 1f);
	}

	public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj = null)
	{
		return Play(audioID, worldPosition, parentObj, 1f);
	}

	public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj, float volume)
	{
		AudioController controller = Instance;
		if (controller == null)
		{
			Debug.LogWarning("No AudioController to play " + audioID);
			return null;
		}
		foreach (AudioCategory category in controller.AudioCategories)
		{
			foreach (AudioItem item in category.AudioItems)
			{
				if (item.Name == audioID)
				{
					GameObject go = new GameObject("AudioObject:" + audioID);
					go.transform.position = worldPosition;
					if (parentObj != null)
					{
						go.transform.parent = parentObj;
					}
					AudioObject audioObject = go.AddComponent<AudioObject>();
					audioObject.Setup(category, item, volume);
					audioObject.Play(0f);
					return audioObject;
				}
			}
		}
		Debug.LogWarning("Audio item with name '" + audioID + "' does not exist");
		return null;
	}

	public static AudioCategory GetCategory(string name)
	{
		AudioController controller = Instance;
		if (controller != null)
		{
			foreach (AudioCategory category in controller.AudioCategories)
			{
				if (category.Name == name)
				{
					return category;
				}
			}
		}
		return null;
	}

	public static void SetCategoryVolume(string name, float volume)
	{
		AudioCategory category = GetCategory(name);
		if (category != null)
		{
			category.Volume = volume;
		}
	}

	public static float GetCategoryVolume(string name)
	{
		AudioCategory category = GetCategory(name);
		return category != null ? category.Volume : 0f;
	}
}

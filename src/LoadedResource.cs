using UnityEngine;

/// <summary>
/// Back-link from an instance to the PrefabGroup resource it was made from; gives its reference
/// back when destroyed.
/// </summary>
public class LoadedResource : MonoBehaviour
{
	public PrefabGroup prefabGroup;

	public string prefabID;

	public bool triggersFreeResourceAtZeroRefCount = true;

	public void OnDestroy()
	{
		if (prefabGroup != null)
		{
			prefabGroup.DestroyLoadedResource(prefabID, triggersFreeResourceAtZeroRefCount);
		}
	}
}

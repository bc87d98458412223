/*
 * Resolves prefab IDs of the form group:name to GameObjects. PrefabManager picks the group from
 * the part before the colon, and the group resolves the part after it: first from its serialized
 * prefabs array, then from its cache of prefabs loaded from Resources, and otherwise by loading
 * one, caching it and instantiating it. Each instance made from a loaded resource gets a
 * LoadedResource component naming its group and ID, and DestroyLoadedResource decrements the
 * matching count and drops the cache entry at zero.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PrefabLoadedResource {
	public string id;
	public GameObject loadedResource;
	/// <summary>
	/// Counts instances handed out from loadedResource; the entry is removed from the cache when it
	/// reaches zero.
	/// </summary>
	public int refCount;
}

[System.Serializable]
public class PrefabGroup {
	public string groupID;
	public Transform parentGroup;
	public string saveObjectID;
	public string saveFileID;
	public GameObject[] prefabs;
	public List<PrefabLoadedResource> prefabLoadedResources = new List<PrefabLoadedResource>();
	
	public void DestroyLoadedResource(string inID, bool inTriggersFreeResourceAtZeroRefCount = true) {
		PrefabLoadedResource foundResource = null;
		
		// Only the first entry with the ID is touched; an unknown ID changes nothing.
		foreach(PrefabLoadedResource pr in prefabLoadedResources) {
			if(pr.id == inID) {
				pr.refCount--;
				if(pr.refCount <= 0) {
					foundResource = pr;
					break;
				} else {
					return;
				}
			}
		}
		
		if(foundResource != null) {
			foundResource.refCount = 0;
			if(inTriggersFreeResourceAtZeroRefCount) {
				Resources.UnloadUnusedAssets();
			}
			prefabLoadedResources.Remove(foundResource);
		}
		
	}
	
	public GameObject GetPrefabWithID(string inID, Vector3 inPosition = new Vector3(), Quaternion inRotation = new Quaternion()) {
		string[] vars = inID.Split(':');
		// Expects "group:name"; an ID without a colon throws IndexOutOfRangeException here.
		inID = vars[1];
		
		if(inID == "-1") {
			return null;
		}

		// Serialized prefabs are returned as the prefab asset itself, not instantiated and not
		// reference counted.
		foreach(GameObject prefab in prefabs) {
			if(prefab != null && prefab.name == inID) {
				return prefab;
			}
		}
		

		foreach(PrefabLoadedResource pr in prefabLoadedResources) {
			if(pr.id == inID) {
				pr.refCount++;
				
				GameObject go = (GameObject)MonoBehaviour.Instantiate(pr.loadedResource, inPosition, inRotation);
				LoadedResource lr = go.GetComponent<LoadedResource>();
				
				if(lr == null) {
					lr = go.AddComponent<LoadedResource>();
				}
				lr.prefabGroup = this;
				lr.prefabID = inID;
				return go;
			}
		}
		
		GameObject loadedResource = null;
		// Low quality devices try the low quality variant first
		if(PlatformManager.instance.qualityLevel <= PlatformQualityLevel.Low) {
			loadedResource = Resources.Load(inID + "_LQ") as GameObject;
		}
		
		if(loadedResource == null) {
			loadedResource = Resources.Load(inID) as GameObject;
		}
		
		if(loadedResource != null) {
			prefabLoadedResources.Add( new PrefabLoadedResource{id = inID, refCount = 1, loadedResource = loadedResource}); 
			GameObject go = (GameObject)MonoBehaviour.Instantiate(loadedResource, inPosition, inRotation);
			LoadedResource lr = go.GetComponent<LoadedResource>();
			if(lr == null) {
				lr = go.AddComponent<LoadedResource>();
			}
			lr.prefabGroup = this;
			lr.prefabID = inID;
			
			return go;
		}
		
		Debug.LogError("Unable to find Prefab for ID: " + inID);
		return null;
		
	}
	
}

[System.Serializable]
public class PrefabManager : MonoSingleton<PrefabManager> {
	
	public PrefabGroup[] prefabGroups;
	
	public PrefabGroup GetPrefabGroupFromID(string inID) {
		string[] vars = inID.Split(':');
		string groupID = vars[0];
		
		foreach(PrefabGroup prefabGroup in prefabGroups) {
			if(prefabGroup.groupID == groupID) {
				return prefabGroup;
			}
		}
		
		Debug.Log("ERROR: Unable to find Prefab Group for ID: " + inID);
		return null;
	}
	
	public PrefabGroup GetPrefabGroup(string inID) {
		foreach(PrefabGroup prefabGroup in prefabGroups) {
			if(prefabGroup.groupID == inID) {
				return prefabGroup;
			}
		}
		Debug.Log("ERROR: Unable to find Prefab Group for ID: " + inID);
		return null;
	}
	/// <summary>
	/// Passes the full ID on, since the group splits it again to get the prefab name.
	/// </summary>
	public GameObject GetPrefabWithID(string inID, Vector3 inPosition = new Vector3(), Quaternion inRotation = new Quaternion()) {
		PrefabGroup prefabGroup = GetPrefabGroupFromID(inID);
		return prefabGroup.GetPrefabWithID(inID, inPosition, inRotation);
		
	}
}

// Stand-in for PathologicalGames' SpawnPool: spawns an active copy of a prefab (reusing a despawned one when it has
// one); despawn deactivates the instance and parents it under the pool's group until it is spawned again.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool
	{
		public readonly string poolName;
		Transform group;
		readonly List<Transform> spawned = new List<Transform>();
		readonly Dictionary<Transform, List<Transform>> despawnedByPrefab = new Dictionary<Transform, List<Transform>>();
		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

		public SpawnPool(string poolName)
		{
			this.poolName = poolName;
		}

		Transform Group
		{
			get
			{
				if (group == null)
				{
					GameObject go = new GameObject(poolName + "Pool");
					Object.DontDestroyOnLoad(go);
					group = go.transform;
				}
				return group;
			}
		}

		public Transform Spawn(Transform prefab)
		{
			Transform inst = null;
			List<Transform> free;
			if (despawnedByPrefab.TryGetValue(prefab, out free))
			{
				while (free.Count > 0 && inst == null)
				{
					inst = free[free.Count - 1];
					free.RemoveAt(free.Count - 1);
				}
			}
			if (inst == null)
			{
				inst = ((GameObject)Object.Instantiate(prefab.gameObject)).transform;
				inst.name = prefab.name;
				inst.parent = Group;
				prefabOf[inst] = prefab;
			}
			spawned.Add(inst);
			inst.gameObject.SetActive(true);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			if (!spawned.Remove(instance))
			{
				Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool");
				return;
			}
			instance.gameObject.SetActive(false);
			instance.parent = Group;
			Transform prefab = prefabOf[instance];
			if (!despawnedByPrefab.ContainsKey(prefab))
			{
				despawnedByPrefab.Add(prefab, new List<Transform>());
			}
			despawnedByPrefab[prefab].Add(instance);
		}

		public bool IsSpawned(Transform instance)
		{
			return spawned.Contains(instance);
		}
	}
}

// Stand-in for PathologicalGames' PoolManager: named pools, made on first use, that spawn copies of a prefab and take
// them back on despawn to hand out again.
using System.Collections.Generic;
using PathologicalGames;

public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
	readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	public SpawnPool this[string poolName]
	{
		get
		{
			SpawnPool pool;
			if (!pools.TryGetValue(poolName, out pool))
			{
				pool = new SpawnPool(poolName);
				pools.Add(poolName, pool);
			}
			return pool;
		}
	}
}

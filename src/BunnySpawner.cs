/*
 * Creates a bunny from BunnySpawnProps. It looks up the item definition by def ID and takes the
 * bunny prefab from PrefabManager. It places the bunny at the tile with y negated and z at 0.35,
 * then names it. It copies guid, experience and energy onto its FSMBunny before calling Init. Test
 * spawns one bunny with fixed values.
 */
using UnityEngine;

//---------------------------------------------------------------------------------
public class BunnySpawnProps
{
	public int guid;
	public string name;
	public Vector2 tilePos;
	public string bunnyDefID;
	public int experience;
	public float energy;
}

//---------------------------------------------------------------------------------
public class BunnySpawner : MonoSingleton<BunnySpawner> {
	
	public BunnySpawner(){
	}
	
	
	
	public void Test()
	{
		BunnySpawnProps testProps = new BunnySpawnProps();
		testProps.name = "test";
		testProps.tilePos = new Vector2(9,7);
		testProps.bunnyDefID = "-1";
		testProps.experience = 250;
		testProps.energy = 5;
		BunnySpawner.instance.SpawnBunny(testProps);
	}
	
	public FSMBunny SpawnBunny(BunnySpawnProps inProps)
	{
		InventoryItemDef itemDef = ItemData.instance.GetItemDefWithDefID(inProps.bunnyDefID);
		GameObject bunny =  PrefabManager.instance.GetPrefabWithID("Bunnies:Bunny_1",Vector3.zero, Quaternion.identity);
		
		bunny.transform.position = new Vector3(inProps.tilePos.x, inProps.tilePos.y*-1, 0.35f);
		// With no name given, a random name comes from the species of the item definition.
		if(string.IsNullOrEmpty(inProps.name))
		{
			BreedSpeciesDef bsDef = BreedData.instance.GetSpeciesDefWithID(itemDef.bunnySpeciesID);
			bunny.name = bsDef.GetRandomName();
		}
		else
		{
			bunny.name = inProps.name;
		}
		
		FSMBunny fsmBunny = bunny.GetComponent<FSMBunny>();

		// The saved guid is applied only when the prefab's guid is below 1 and the props carry a
		// positive one. Otherwise the component keeps its own guid and a warning is logged.
		if(fsmBunny.guid < 1 && inProps.guid > 0)
		{
			fsmBunny.guid = inProps.guid;
		}
		else
		{
			Debug.LogWarning("BUNNY SPAWNER :: THIS SHOULD NEVER HAPPEN");
			Debug.LogWarning("BUNNY SPAWNER :: THIS SHOULD NEVER HAPPEN");
		}
		fsmBunny.itemDef = itemDef;
		fsmBunny.experience = inProps.experience;
		fsmBunny.energy = inProps.energy;
		// Every field is set before Init so that Init sees the final values.
		fsmBunny.wasReleasedFromInventory = true;
		fsmBunny.Init();
		return fsmBunny;
	}
}

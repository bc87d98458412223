/*
 * Creates the egg object from EggSpawnProps, and can unpack those props from a packed integer.
 * SpawnEgg finds the egg item definition and takes its prefab at the tile with y negated. It then
 * settles the guid, species and quest flags, and calls Init last. If the definition is missing, it
 * logs an error and returns null.
 */
using UnityEngine;

//---------------------------------------------------------------------------------
public class EggSpawnProps
{
	public int guid;
	public Vector2 tilePos;
	public bool didSetPlaceQuest;
	public bool didSetInteractQuest;
	public string breedSpeciesID;
	public	int		musicTrackID;

	//---------------------------------------------------------------------------------
	public void setFromBitState(int bitState, string speciesID)
	{
		// Unpacks the packed state: bits 8 to 15 hold the music track ID, bit 29 the place-quest
		// flag and bit 30 the interact-quest flag. For 0x20000300 this gives track 3,
		// didSetPlaceQuest true and didSetInteractQuest false.
		this.breedSpeciesID = speciesID;
		this.musicTrackID = (bitState >> 8) & 0xFF;
		this.didSetPlaceQuest = (bitState & (int) Mathf.Pow(2, 29)) > 0 ? true : false;
		this.didSetInteractQuest = (bitState & (int) Mathf.Pow(2, 30)) > 0 ? true : false;
	}
}

//---------------------------------------------------------------------------------
public class EggSpawner : MonoSingleton<EggSpawner> {
	
	public EggSpawner()
	{
	}
	
	void Start()
	{
	}
	
	public void Test()
	{
		EggSpawnProps eggSpawnProps = new EggSpawnProps();
		eggSpawnProps.guid = NetworkControl.instance.guidControl.requestGUID("normal");
		eggSpawnProps.tilePos = new Vector2(9,7);
		
		EggSpawner.instance.SpawnEgg(eggSpawnProps);
	}

	public Egg SpawnEgg(EggSpawnProps inProps)
	{
		InventoryItemDef itemDef = ItemData.instance.GetItemDefWithDefID(FurnitureDefIds.EGG_PF);
		
		if(itemDef != null)
		{
			GameObject egg = PrefabManager.instance.GetPrefabWithID(	itemDef.inGamePrefabResource, 
				(														new Vector2(inProps.tilePos.x, inProps.tilePos.y*-1)), 
				Quaternion.identity);

			egg.name = "Egg";
			
			var eggObj = egg.GetComponent<Egg>();

			// A prefab guid below 1 takes the positive guid from the props; any other case draws a
			// new guid from the network guid control.
			if(eggObj.guid < 1 && inProps.guid > 0)
			{
				eggObj.guid = inProps.guid;
			}
			else
			{
				eggObj.guid = NetworkControl.instance.guidControl.requestGUID("normal"); 
			}

			eggObj.itemDef = itemDef;
			
			// Keeps the x and y from the spawn but replaces z with the egg's own depth.
			eggObj.transform.position = new Vector3(eggObj.transform.position.x, eggObj.transform.position.y, eggObj.zDepth);
			eggObj.didSetPlaceQuest = inProps.didSetPlaceQuest;
			eggObj.didSetInteractQuest = inProps.didSetInteractQuest;
			eggObj.breedSpeciesDef = BreedData.instance.GetSpeciesDefWithID(inProps.breedSpeciesID);
			// An unknown species ID falls back to the fixed species ID 4706, so the egg still gets
			// a species definition when that ID resolves.
			if(eggObj.breedSpeciesDef == null)
			{
				Debug.LogError("NULL Egg breed species with ID: " + inProps.breedSpeciesID + ", spitting out dust bunny instead!");
				eggObj.breedSpeciesDef = BreedData.instance.GetSpeciesDefWithID("4706");
			}
			eggObj.musicTrackID = inProps.musicTrackID;
			eggObj.wasReleasedFromInventory = true;
			// Init runs after every field is filled, so it sees the species, quest flags and music
			// track.
			eggObj.Init();
			
			return eggObj;
		}
		else
		{
			Debug.LogError("Egg Spawner cannot find egg itemdef");
		}
		
		return null;
	}
}

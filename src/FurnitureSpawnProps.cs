/*
 * Creates furniture objects from FurnitureSpawnProps; GemDigSpawner is one caller. SpawnFurniture
 * looks the definition up by furnitureDefID, takes its prefab at the tile with y negated, and
 * names the object after the definition's in-game name. It copies guid, rotation, quest flags and
 * gem count onto the Furniture component before calling Init. A missing definition logs an error
 * and returns null.
 */
using UnityEngine;

//---------------------------------------------------------------------------------
public class FurnitureSpawnProps
{
	/// <summary>
	/// Zero or below means no saved guid, so SpawnFurniture draws a new one.
	/// </summary>
	public int guid = 0;
	public Vector2 tilePos;
	public float gameRotation;
	public Quaternion rotation;
	public bool didSetPlaceQuest;
	public bool didSetInteractQuest;
	public int currentGems;
	public string furnitureDefID;
}

//---------------------------------------------------------------------------------
public class FurnitureSpawner : MonoSingleton<FurnitureSpawner>
{
	public FurnitureSpawner()
	{
	}
	
	void Start()
	{
	}
	public Furniture SpawnFurniture(FurnitureSpawnProps inProps)
	{
		InventoryItemDef itemDef = ItemData.instance.GetItemDefWithDefID(inProps.furnitureDefID);
		
		if(itemDef != null)
		{
			GameObject furniture = PrefabManager.instance.GetPrefabWithID(	itemDef.inGamePrefabResource, 
			                                                  				new Vector2(inProps.tilePos.x, inProps.tilePos.y*-1), 
			                                                  				Quaternion.identity);
			furniture.name = itemDef.inGameName;
			
			var furnitureComponent = furniture.GetComponent<Furniture>();

			// A positive saved guid is kept only when the prefab has none of its own; every other
			// case requests a fresh guid.
			if(furnitureComponent.guid < 1 && inProps.guid > 0)
			{
				furnitureComponent.guid = inProps.guid;
			}
			else
			{
				furnitureComponent.guid = NetworkControl.instance.guidControl.requestGUID("normal");
			}
			
			furnitureComponent.itemDef = itemDef;
            // Keeps x and y from the spawn and takes z from the component's depth.
            furnitureComponent.transform.position = new Vector3(furnitureComponent.transform.position.x, furnitureComponent.transform.position.y, furnitureComponent.zDepth);
			// The transform gets the quaternion, while gameRotation is kept as a separate float on
			// the component.
			furnitureComponent.transform.rotation = inProps.rotation;
			furnitureComponent.gameRotation = inProps.gameRotation;
			furnitureComponent.didSetPlaceQuest = inProps.didSetPlaceQuest;
			furnitureComponent.didSetInteractQuest = inProps.didSetInteractQuest;
			furnitureComponent.currentGems = inProps.currentGems;
			furnitureComponent.wasReleasedFromInventory = true;
			furnitureComponent.Init();
			return furnitureComponent;
		}
		else
		{
            Debug.LogError("Furniture Spawner cannot find furniture itemdef with gameID: " + inProps.furnitureDefID);
		}
		
		return null;
	}
}

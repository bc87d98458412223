using UnityEngine;
using BVModels;

/// <summary>
/// Saves the furniture placed in the den: where it stands, how it is turned and what it holds.
/// </summary>
public class FurnitureDataControl
{
	public static readonly FurnitureDataControl instance = new FurnitureDataControl();

	public ListDataManager<Furniture, FurnitureState> dataManager = new ListDataManager<Furniture, FurnitureState>(furniture => furniture.guid, write);

	private static void write(Furniture furniture, FurnitureState state)
	{
		state.guid = furniture.guid;
		state.furnitureDefID = furniture.itemDef != null ? furniture.itemDef.defID : string.Empty;
		state.tileX = furniture.transform.position.x;
		state.tileY = -furniture.transform.position.y;
		state.gameRotation = furniture.gameRotation;
		Quaternion rotation = furniture.transform.rotation;
		state.rotationX = rotation.x;
		state.rotationY = rotation.y;
		state.rotationZ = rotation.z;
		state.rotationW = rotation.w;
		state.didSetPlaceQuest = furniture.didSetPlaceQuest;
		state.didSetInteractQuest = furniture.didSetInteractQuest;
		state.currentGems = (int)furniture.currentGems;
	}

	/// <summary>
	/// A piece just placed in the den is saved from now on.
	/// </summary>
	public void autoSave(Furniture furniture)
	{
		dataManager.addChild(furniture);
	}

	public void bind(GameState gameState)
	{
		dataManager.bind(gameState.furnitureList);
	}

	public void restore()
	{
		System.Collections.Generic.List<FurnitureState> states = new System.Collections.Generic.List<FurnitureState>(dataManager.voItems.serializableItems.Values);
		dataManager.voItems.serializableItems.Clear();
		foreach (FurnitureState state in states)
		{
			FurnitureSpawnProps props = new FurnitureSpawnProps();
			props.guid = state.guid;
			props.furnitureDefID = state.furnitureDefID;
			props.tilePos = new Vector2(state.tileX, state.tileY);
			props.gameRotation = state.gameRotation;
			bool noRotation = state.rotationX == 0f && state.rotationY == 0f && state.rotationZ == 0f && state.rotationW == 0f;
			props.rotation = noRotation ? Quaternion.identity : new Quaternion(state.rotationX, state.rotationY, state.rotationZ, state.rotationW);
			props.didSetPlaceQuest = state.didSetPlaceQuest;
			props.didSetInteractQuest = state.didSetInteractQuest;
			props.currentGems = state.currentGems;
			Furniture furniture = FurnitureSpawner.instance.SpawnFurniture(props);
			// Init has put it in the zone's furniture group and counted it.
			if (furniture != null)
			{
				dataManager.addChild(furniture);
			}
		}
	}
}

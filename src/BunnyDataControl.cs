/*
 * Saves the bunnies in the den and brings them back. write copies a bunny's guid, def ID, name,
 * position, experience and energy into a BunnyState, and the interacting list reuses the same
 * method. restore spawns one bunny for each state in both the walking and the interacting lists.
 * It parents each bunny under the zone's bunny group and adds it to this manager, and bunnies from
 * the interacting list then look for a seat through TakeSeat.
 */
using UnityEngine;
using BVModels;

/// <summary>
/// Saves the bunnies walking in the den.
/// </summary>
public class BunnyDataControl
{
	public static readonly BunnyDataControl instance = new BunnyDataControl();

	public ListDataManager<FSMBunny, BunnyState> dataManager = new ListDataManager<FSMBunny, BunnyState>(bunny => bunny.guid, write);

	public static void write(FSMBunny bunny, BunnyState state)
	{
		state.guid = bunny.guid;
		// A bunny without an itemDef saves an empty def ID.
		state.bunnyDefID = bunny.itemDef != null ? bunny.itemDef.defID : string.Empty;
		state.name = bunny.gameObject.name;
		state.tileX = bunny.transform.position.x;
		// The world y is stored negated, and restore passes it back unchanged as tilePos.y.
		state.tileY = -bunny.transform.position.y;
		state.experience = bunny.experience;
		state.energy = bunny.energy;
	}

	public void bind(GameState gameState)
	{
		dataManager.bind(gameState.bunnyList);
	}

	/// <summary>
	/// Spawns the saved bunnies; those that were on furniture take a free seat of the piece they were on again.
	/// </summary>
	public void restore(GameState gameState)
	{
		System.Collections.Generic.List<BunnyState> states = new System.Collections.Generic.List<BunnyState>(gameState.bunnyList.serializableItems.Values);
		System.Collections.Generic.List<BunnyState> interacting = new System.Collections.Generic.List<BunnyState>(gameState.bunnyInteractingList.serializableItems.Values);
		states.AddRange(interacting);
		gameState.bunnyList.serializableItems.Clear();
		gameState.bunnyInteractingList.serializableItems.Clear();
		foreach (BunnyState state in states)
		{
			BunnySpawnProps props = new BunnySpawnProps();
			props.guid = state.guid;
			props.name = state.name;
			props.tilePos = new Vector2(state.tileX, state.tileY);
			props.bunnyDefID = state.bunnyDefID;
			props.experience = state.experience;
			props.energy = state.energy;
			FSMBunny bunny = BunnySpawner.instance.SpawnBunny(props);
			if (bunny != null)
			{
				bunny.transform.parent = Zone.instance.bunniesGroup;
				dataManager.addChild(bunny);
				// Only states taken from the interacting list go on to take a seat.
				if (interacting.Contains(state))
				{
					TakeSeat(bunny);
				}
			}
		}
	}

	private static void TakeSeat(FSMBunny inBunny)
	{
		Vector3 position = inBunny.transform.position;
		foreach (Transform t in Zone.instance.furnitureGroup)
		{
			Furniture furniture = t.GetComponent<Furniture>();
			// Pieces without interact nodes have no seat to offer and are skipped.
			if (furniture == null || furniture.interactNodes.Length == 0)
			{
				continue;
			}
			Bounds bounds = furniture.boxCollider.bounds;
			int nodeID = furniture.GetFreeNodeID(position);
			// The first piece whose collider bounds hold the bunny's x and y and that returns a
			// node ID of 0 or more wins; with none, the bunny stays unseated.
			if (position.x >= bounds.min.x && position.x <= bounds.max.x && position.y >= bounds.min.y && position.y <= bounds.max.y && nodeID >= 0)
			{
				inBunny.StartFurnitureInteract(furniture, nodeID);
				return;
			}
		}
	}
}

/*
 * Keeps the zone's plant patches in the save through one ListDataManager keyed by patch guid. bind
 * points the manager at the loaded GameState's plantPatchList, and restore must run after it: it
 * takes the saved states, empties the list, matches each patch under plantPatchesGroup by worldID,
 * rebuilds its plant or overgrowth and re-adds it. On each saveData the manager also picks up
 * patches found under the group and copies their fields in through write.
 */
using System.Collections.Generic;
using UnityEngine;
using BVModels;

/// <summary>
/// Saves every plant patch of the zone (found by its worldID) with what grows in it.
/// </summary>
public class PlantPatchDataControl
{
	public static readonly PlantPatchDataControl instance = new PlantPatchDataControl();

	public ListDataManager<PlantPatch, PlantPatchState> dataManager = new ListDataManager<PlantPatch, PlantPatchState>(
		patch => patch.guid, write, findLivePatches);

	private static IEnumerable<PlantPatch> findLivePatches()
	{
		List<PlantPatch> patches = new List<PlantPatch>();
		if (Zone.instance != null && Zone.instance.plantPatchesGroup != null)
		{
			foreach (Transform t in Zone.instance.plantPatchesGroup)
			{
				PlantPatch patch = t.GetComponent<PlantPatch>();
				// A patch with guid below 1 is not picked up here; it enters the list only through
				// addChild, as restore does.
				if (patch != null && patch.guid >= 1)
				{
					patches.Add(patch);
				}
			}
		}
		return patches;
	}

	private static void write(PlantPatch patch, PlantPatchState state)
	{
		state.guid = patch.guid;
		state.worldID = patch.worldID;
		state.state = (int)patch.state;
		// A patch without a plant def saves an empty id, which restore takes as nothing planted.
		state.plantDefId = patch.plantDef != null ? patch.plantDef.defID : string.Empty;
		state.reservedFoodGuid = patch.reservedFoodGuid;
		state.timeSincePlanted = patch.timeSincePlanted;
		state.growthTime = patch.growthTime;
		state.pickTime = patch.pickTime;
		state.bonusTime = patch.bonusTime;
	}

	public void bind(GameState gameState)
	{
		// A null list becomes an empty one, and the live patches are forgotten.
		dataManager.bind(gameState.plantPatchList);
	}

	/// <summary>
	/// Inits the zone's patches and puts the saved plants back into them, matched by worldID; a
	/// patch with nothing saved starts overgrown unless the player's level unlocks it.
	/// </summary>
	public void restore()
	{
		// The states are copied before the clear, because each patch re-added below writes a fresh
		// state; states matching no patch in the zone are dropped.
		List<PlantPatchState> states = new List<PlantPatchState>(dataManager.voItems.serializableItems.Values);
		dataManager.voItems.serializableItems.Clear();
		foreach (PlantPatch patch in findAllPatches())
		{
			// Matched by worldID: a saved state with worldID 3 and guid 12 gives the patch at
			// worldID 3 the guid 12, so it keeps its save key.
			PlantPatchState state = states.Find(s => s.worldID == patch.worldID);
			if (state != null)
			{
				patch.guid = state.guid;
			}
			patch.Init();
			// A patch never saved or saved overgrown starts clear where the player's level unlocks it, else overgrown.
			LevelDef levelDef = (PlayerData.instance.levelDefs != null && PlayerData.instance.level < PlayerData.instance.levelDefs.Length) ? PlayerData.instance.levelDefs[PlayerData.instance.level] : null;
			// With no level def loaded for the current level, unlocked stays false and an unsaved
			// patch starts overgrown.
			bool unlocked = levelDef != null && System.Array.IndexOf(levelDef.patchesUnlocked, patch.worldID) >= 0;
			// A saved FallingSeeds state is kept here but matches neither branch below, so the
			// patch ends Clear.
			PlantPatchCurrentState savedState = (state == null || state.state == (int)PlantPatchCurrentState.Overgrown) ? (unlocked ? PlantPatchCurrentState.Clear : PlantPatchCurrentState.Overgrown) : (PlantPatchCurrentState)state.state;
			if (state != null && !string.IsNullOrEmpty(state.plantDefId) && (savedState == PlantPatchCurrentState.GrowingPlant || savedState == PlantPatchCurrentState.FullGrownPlant || savedState == PlantPatchCurrentState.PaidPlant))
			{
				patch.PlantSeed(state.plantDefId, state.reservedFoodGuid, state.timeSincePlanted, state.growthTime, state.pickTime, state.bonusTime);
				if (savedState == PlantPatchCurrentState.PaidPlant)
				{
					// A paid plant is first replanted with its saved timings, then set to
					// PaidPlant.
					patch.SetState(PlantPatchCurrentState.PaidPlant);
				}
			}
			else if (savedState == PlantPatchCurrentState.Overgrown)
			{
				patch.CreateOvergrowth();
			}
			else
			{
				patch.SetState(PlantPatchCurrentState.Clear);
			}
			// Writes the patch's current state under its guid into the cleared list.
			dataManager.addChild(patch);
		}
	}

	private static List<PlantPatch> findAllPatches()
	{
		List<PlantPatch> patches = new List<PlantPatch>();
		if (Zone.instance != null && Zone.instance.plantPatchesGroup != null)
		{
			foreach (Transform t in Zone.instance.plantPatchesGroup)
			{
				PlantPatch patch = t.GetComponent<PlantPatch>();
				if (patch != null)
				{
					patches.Add(patch);
				}
			}
		}
		return patches;
	}
}

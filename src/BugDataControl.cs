/*
 * Keeps the den's crawling bugs in the save: write copies a bug's guid, pattern ID and world x and
 * y into its BugState, and restore spawns one bug per saved state through BugSpawner with those
 * same values.
 */
using UnityEngine;
using BVModels;

/// <summary>
/// Saves the bugs crawling in the den until they are caught.
/// </summary>
public class BugDataControl
{
	public static readonly BugDataControl instance = new BugDataControl();

	public ListDataManager<FSMBug, BugState> dataManager = new ListDataManager<FSMBug, BugState>(bug => bug.guid, write);

	private static void write(FSMBug bug, BugState state)
	{
		state.guid = bug.guid;
		state.patternID = bug.patternID;
		state.x = bug.transform.position.x;
		state.y = bug.transform.position.y;
	}

	public void bind(GameState gameState)
	{
		dataManager.bind(gameState.bugList);
	}

	public void restore()
	{
		// The states are copied out before the saved list is cleared, so the loop still has them
		// while the list itself is left empty.
		System.Collections.Generic.List<BugState> states = new System.Collections.Generic.List<BugState>(dataManager.voItems.serializableItems.Values);
		dataManager.voItems.serializableItems.Clear();
		foreach (BugState state in states)
		{
			BugSpawnProps props = new BugSpawnProps();
			props.guid = state.guid;
			props.patternID = state.patternID;
			props.position = new Vector2(state.x, state.y);
			BugSpawner.instance.spawnBug(props);
		}
	}
}

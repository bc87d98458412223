/*
 * Binds the loaded GameState to the data manager and writes its saved tile states back into the
 * zone; bind must run before restoreZone, which reads the bound state.
 */
using BVModels;

public class GameStateDataControl
{
	public static readonly GameStateDataControl instance = new GameStateDataControl();

	public GameStateDataManager dataManager = new GameStateDataManager();

	public void bind(GameState gameState)
	{
		dataManager.voItems = gameState;
		// CountData gets its own list of the saved counts, which saveData later writes back by
		// index.
		CountData.instance.countStates = new System.Collections.Generic.List<CountState>(gameState.countStateList.serializableItems.Values);
	}

	/// <summary>
	/// Digs the saved tunnels and paints the saved rooms back into the zone.
	/// </summary>
	public void restoreZone()
	{
		Zone zone = Zone.instance;
		foreach (ZoneGridState state in dataManager.voItems.zoneList.serializableItems.Values)
		{
			ZoneGridElement tile = zone.GetTile(state.x, state.y);
			// Saved tiles that fall outside the current grid are skipped.
			if (tile == null)
			{
				continue;
			}
			tile.floorId = state.floorId;
			tile.pipeId = state.pipeId;
			tile.wallPaperId = state.wallPaperId;
			// SetDigState runs only when the saved dig state differs from the tile's current one.
			if ((int)tile.digState != state.digState)
			{
				zone.SetDigState(tile, (DigStateEnum)state.digState);
			}
			zone.UpdateTileDecoration(tile);
		}
	}
}

/*
 * Fills the bound GameState before a save: the camera position and zoom (only when the camera and
 * its parent exist), the counts keyed 0 upward in list order, and one state per zone tile.
 */
using UnityEngine;
using BVModels;

/// <summary>
/// The den-wide part of the save: the underground camera and the counts.
/// </summary>
public class GameStateDataManager : DataManagerBase
{
	public GameState voItems = new GameState();

	public override void saveData()
	{
		Camera_Underground cam = MonoSingletonNoCreate<Camera_Underground>.instance;
		if (cam != null && cam.parentTransform != null)
		{
			GameCameraState gameCamera = new GameCameraState();
			gameCamera.position = new PositionState();
			gameCamera.position.x = cam.parentTransform.position.x;
			gameCamera.position.y = cam.parentTransform.position.y;
			gameCamera.position.z = cam.parentTransform.position.z;
			gameCamera.zoom = cam.zoomDistance;
			voItems.gameCamera = gameCamera;
		}
		// Cleared first, so counts dropped since the last save leave no entries under old keys.
		voItems.countStateList.serializableItems.Clear();
		int i = 0;
		foreach (CountState countState in CountData.instance.countStates)
		{
			voItems.countStateList.serializableItems[i++] = countState;
		}
		Zone zone = Zone.instance;
		if (zone != null)
		{
			// Cleared only when a zone exists; without a zone, the tile states already held are
			// kept.
			voItems.zoneList.serializableItems.Clear();
			for (int x = 0; x < zone.gridSizeX; x++)
			{
				for (int y = 0; y < zone.gridSizeY; y++)
				{
					ZoneGridElement tile = zone.GetTile(x, y);
					ZoneGridState state = new ZoneGridState();
					state.x = x;
					state.y = y;
					state.digState = (int)tile.digState;
					state.floorId = tile.floorId;
					state.pipeId = tile.pipeId;
					state.wallPaperId = tile.wallPaperId;
					// The key is row-major: on a grid 10 wide, the tile at x=3, y=2 gets 2*10+3 =
					// 23.
					voItems.zoneList.serializableItems[y * zone.gridSizeX + x] = state;
				}
			}
		}
	}
}

/*
 * Assigns idle bunnies to dig or fill tiles, one assignment per search. Each TTUpdate tick outside
 * Dig and Fill modes gathers the unclaimed tiles that have an open neighbor, and the bunnies that
 * are idle or falling. A background task started with Loom.RunAsync then runs an A* search from
 * every bunny to the open neighbors of every tile. It keeps the single shortest path and queues
 * the assignment back to the main thread. threadActive stops a new search from starting while one
 * is running, and cancelDigging lets the queued assignment be dropped. init must be called to
 * register the tick; OnDestroy unregisters it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BunnyControl : MonoSingleton<BunnyControl>
{

	/// <summary>
	/// Makes init register TTUpdate only once, however often it is called.
	/// </summary>
	private bool _initted;
	
	public Transform bunniesGroup;
	/// <summary>
	/// Cleared when a search starts and again when it ends. Setting it in between makes the queued
	/// assignment skip the bunny and the tile.
	/// </summary>
	public bool cancelDigging;
	
	public int cPlantPatchProcessID;
	public int cBunnyProcessID;
	public int cTileProcessID;
	
	private Zone zone;

	List<ZoneGridElement> closestPath = null;
	Transform closestBunny = null;
	
	/// <summary>
	/// Candidate tiles for this pass; openTilePathList gets one empty entry per candidate, kept in
	/// step with it.
	/// </summary>
	private List<ZoneGridElement> openTileList = new List<ZoneGridElement>();
	private List<List<PathToBunny>> openTilePathList = new List<List<PathToBunny>>();
	private List<PathToBunny> pathList = new List<PathToBunny>();
	
	private List<PlantPatch> plantPatchList;
	
	/// <summary>
	/// Set by the background task and reset only on the main thread, after the search's queued
	/// work.
	/// </summary>
	private bool threadActive = false;
	
	public void Start()
	{
		zone = Zone.instance;
		
		plantPatchList = new List<PlantPatch>();
		
		foreach (Transform t in zone.plantPatchesGroup)
		{
			PlantPatch pp = t.GetComponent<PlantPatch>();
			plantPatchList.Add(pp);
		}
		
		// Advances the patch index by one and wraps it. From 0 with three patches it becomes 1;
		// with one patch, 1 > 0 wraps it back to 0.
		cPlantPatchProcessID++;
		if (cPlantPatchProcessID > plantPatchList.Count - 1) cPlantPatchProcessID = 0;
	}
	
	public void init()
	{
		if (!_initted)
	 	{
			IntervalControl.registerFrameCallBack(new Action<float>(TTUpdate), 2, true);
			_initted = true;
		}
	}
	
	public void OnDestroy()
	{
		// A new Action over the same method and target is equal to the registered one under
		// delegate equality.
		IntervalControl.removeFrameCallBack(new Action<float>(TTUpdate));
	}
	
	private void TTUpdate(float deltaTime)
	{
		//bunny digs furrows
		if (zone.interactMode != InteractMode.Dig && zone.interactMode != InteractMode.Fill)
		{
			List<ZoneGridElement> tempTileList;
			// Dig tiles take priority. Fill tiles are used only when no dig tiles exist, and with
			// neither the pass ends here.
			if (Zone.instance.digTiles.Count > 0) tempTileList = Zone.instance.digTiles;
			else if (Zone.instance.fillTiles.Count > 0) tempTileList = Zone.instance.fillTiles;
			else return;						
			// Rebuilt every pass, so candidates reflect the tiles' current isBeingWorkedOn flags.
			openTileList.Clear();			
			openTilePathList.Clear();
			pathList.Clear();
			foreach (ZoneGridElement tile in tempTileList)
			{
				if (!tile.isBeingWorkedOn)
				{					
					// The four orthogonal neighbors. A null from GetTile counts as blocked, the
					// same as an A* obstacle.
					ZoneGridElement[] neighbors = new ZoneGridElement[4];
					neighbors[0] = zone.GetTile((int)tile.position.x + 1, (int)tile.position.y);
					neighbors[1] = zone.GetTile((int)tile.position.x - 1, (int)tile.position.y);
					neighbors[2] = zone.GetTile((int)tile.position.x, (int)tile.position.y + 1);
					neighbors[3] = zone.GetTile((int)tile.position.x, (int)tile.position.y - 1);
					
					bool allNeighborsBlocked = true;
					for (int i = 0; i < 4; i++)
					{
						if (neighbors[i] != null && !neighbors[i].aStarObstacle) 
						{
							allNeighborsBlocked = false;
							break;
						}
					}
					// A tile walled in on all four sides is skipped, because no bunny could stand
					// next to it to work.
					if (!allNeighborsBlocked)
					{
						openTileList.Add(tile);
						openTilePathList.Add(new List<PathToBunny>());
					}
				}
			}			
			
			
			//find closest bunny that is in an idle state
			List<FSMBunny> bunnyFSMs = new List<FSMBunny>();
			List<Vector2> bunnyPositions = new List<Vector2>();
			foreach (Transform t2 in bunniesGroup)
			{
				FSMBunny bunnyFSM = t2.GetComponent<FSMBunny>();
				// Eligible only with energy of at least 1, no tile already assigned, and a state
				// of "Idle Anim" or "Fall".
				if (bunnyFSM.energy >= 1 && bunnyFSM.cDigTile == null)
				{
					SimpleStateMachine stateMachine = t2.GetComponent<SimpleStateMachine>();
					if (stateMachine.GetCurrentState() == "Idle Anim" || stateMachine.GetCurrentState() == "Fall")
					{
						bunnyFSM.reachableTileList.Clear();
						bunnyFSMs.Add(bunnyFSM);
						// The grid row is the negated world y, truncated by the later int cast. A
						// bunny at y = -3.7 searches from row 3.
						bunnyPositions.Add(new Vector2(t2.position.x, t2.position.y * -1f));
					}
				}
			}
			
			PlayerData pd = PlayerData.instance;									
			
			if (!threadActive) // watch out for multiple threads
			{
				// A copy, so the main thread's Clear of openTileList on the next pass cannot
				// change the list the background task is iterating.
				List<ZoneGridElement> openTileSnapshot = new List<ZoneGridElement>(openTileList);
				Loom.RunAsync(() =>
				{
					threadActive = true;
					cancelDigging = false;
					
					// This local hides the field of the same name. It holds the best result over
					// all tiles and all bunnies.
					PathToBunny closestPath = null;
					
					//find closest path for each open tile
					for (int nOpenTile = 0; nOpenTile < openTileSnapshot.Count; nOpenTile++)
					{
						ZoneGridElement openTile = openTileSnapshot[nOpenTile];
						
						for (int nBunnyFSM = 0; nBunnyFSM < bunnyFSMs.Count; nBunnyFSM++)
						{
							FSMBunny bunnyFSM = bunnyFSMs[nBunnyFSM];
							
							//find a path to a neighboring tile
							bool trueNeighborFound = false;
							
							ZoneGridElement[] neighbors = new ZoneGridElement[4];
							neighbors[0] = zone.GetTile((int)openTile.position.x + 1, (int)openTile.position.y);
							neighbors[1] = zone.GetTile((int)openTile.position.x - 1, (int)openTile.position.y);
							neighbors[2] = zone.GetTile((int)openTile.position.x, (int)openTile.position.y + 1);
							neighbors[3] = zone.GetTile((int)openTile.position.x, (int)openTile.position.y - 1);
							
							// A path found to an x-neighbor (i2 0 or 1) ends this bunny's scan of
							// the tile. A path to a y-neighbor lets the remaining neighbors still
							// be tried.
							for (int i2 = 0; i2 < 4 && !trueNeighborFound; i2++)
							{
								if (neighbors[i2] != null && !neighbors[i2].aStarObstacle) 
								{
									int plantPatch = (int)neighbors[i2].position.y / 8;
									
									ZoneGridElement openNeighbor = neighbors[i2];
									if (openNeighbor == null) continue;
									
									if (nBunnyFSM >= bunnyPositions.Count) continue;
									
									// An empty list means no route from the bunny's cell to this
									// neighbor.
									List<ZoneGridElement> path = zone.AStarSearch((int)bunnyPositions[nBunnyFSM].x, (int)bunnyPositions[nBunnyFSM].y, (int)openNeighbor.position.x, (int)openNeighbor.position.y, 0);
									
									if (path.Count > 0) 
									{									
										// The shortest path by element count wins, and ties keep
										// the first one found. A 5-step path beats a 7-step path,
										// and a later 5-step path does not replace it.
										if (closestPath == null || closestPath.path.Count > path.Count)
										{
											closestPath = new PathToBunny() {path = path, tile = openTile, bunnyFSM = bunnyFSM};
										}										
										if (i2 < 2) trueNeighborFound = true;
									}
								}
							}	
						}
					}

					if (closestPath != null)
					{
						// The assignment changes components and state, so it runs on the main
						// thread. cancelDigging is checked at that moment, not when the search
						// ended.
						Loom.QueueOnMainThread(() =>
						{
							if (!cancelDigging)
							{
								closestPath.bunnyFSM.cDigTile = closestPath.tile;
								closestPath.bunnyFSM.goalPath = closestPath.path;
								SimpleStateMachine bunnyStateMachine = closestPath.bunnyFSM.GetComponent<SimpleStateMachine>();
								bunnyStateMachine.SetState("Move To Point");
								// Claims the tile so later passes leave it out of the candidates.
								closestPath.tile.isBeingWorkedOn = true;
								closestPath = null;
							}
						});
					}
					// Reopens the gate from the main thread, so a later TTUpdate can start the
					// next search.
					Loom.QueueOnMainThread(() =>
					{
						threadActive = false;
						cancelDigging = false;
					});
				});
			}
			// Counts passes through this branch, including passes where no search started.
			cBunnyProcessID++;			
			
		}
		//end bunny digs furrows				
	}

	/// <summary>
	/// One candidate result: the tile to work on, the chosen bunny, and the A* path to a neighbor
	/// of that tile. path.Count is what decides between candidates.
	/// </summary>
	private class PathToBunny
	{
		public ZoneGridElement tile;
		public FSMBunny bunnyFSM;
		public float distance;
		public List<ZoneGridElement> path;
	}
}

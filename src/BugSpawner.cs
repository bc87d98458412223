/*
 * Spawns bug objects into the zone grid on a timer, and rebuilds saved bugs from stored
 * properties. init runs its setup once and registers TTUpdate with IntervalControl on a two-second
 * interval; OnDestroy removes that registration. TTUpdate counts the timer down and calls the
 * random spawnBug overload, which picks a tile and instantiates the bug prefab. Both spawnBug
 * overloads parent bugs under the zone's bug group and raise totalSpawnedBugs, which stops timed
 * spawning once it reaches maxSpawnedBugs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//---------------------------------------------------------------------------------
public class BugSpawnProps
{
	public int guid;
	public int patternID;
	public Vector2 position;
}

//---------------------------------------------------------------------------------
public class BugSpawner : MonoBehaviour 
{
	private Zone zone;
	public static BugSpawner instance;
	private float timerSpawn;
	[HideInInspector]
	public int totalSpawnedBugs;
	private bool _initted = false;

	public float spawnEvery = 200;
	public int maxSpawnedBugs = 10;
	/// <summary>
	/// Filled in init with one entry per pattern definition, weighted by that definition's
	/// frequency.
	/// </summary>
	private List<ProportionValue<BugPatternDef>> spawnProportion = new List<ProportionValue<BugPatternDef>>();
	public void Awake(){
		instance = this;
	}
	
	public void Start(){
	}
	
	/// <summary>
	/// Setup runs only on the first call, but the callback runs on every call.
	/// </summary>
	public void init(Action callBack){
		if(_initted == false){
			_initted = true;
			zone = Zone.instance;
			timerSpawn = spawnEvery;
			foreach(BugPatternDef bugPatternDef in BugData.instance.patternDefs){
				spawnProportion.Add(ProportionValue.Create(bugPatternDef.frequency, bugPatternDef));
			}
			IntervalControl.registerTimeCallBack(this.TTUpdate, 2f, true);
		}
		callBack();
	}


	void OnDestroy()
	{
		IntervalControl.removeTimeCallBack(this.TTUpdate);
	}




	//---------------------------------------------------------------------------------
	void TTUpdate(float deltaTime)
	{	
		if(this._initted == true && TutorialManager.instance.IsEntireTutorialCompleted() == true)
		{
			// Scaling by the day cycle multiplier speeds the countdown up with game time; with a
			// multiplier of 2, each tick subtracts twice its deltaTime.
			this.timerSpawn -= deltaTime * DayCycleManager.instance.timeMultiplier;
			if(this.timerSpawn <= 0 && this.totalSpawnedBugs < this.maxSpawnedBugs)
			{
				// A failed attempt leaves the timer at or below zero, so the next tick tries again
				// at a new random tile.
				if(this.spawnBug() == true)
				{
					this.timerSpawn = this.spawnEvery;
				}
			}
		}
	}

	public bool spawnBug(){
		int spawnX = (int)(UnityEngine.Random.value*zone.gridSizeX);
		// Rows start at 2 and leave the bottom rows out; with gridSizeY 20, spawnY lands from 2 up
		// to 16.
		int spawnY = (int)(UnityEngine.Random.value*(zone.gridSizeY-6))+2;
		
        // Only a blank tile that holds no bug accepts a spawn; otherwise nothing is created and
        // false is returned.
        if(zone.GetDigStateForTile(spawnX, spawnY) == (int)DigStateEnum.Blank && zone.GetTile(spawnX, spawnY).bugCount == 0){
			GameObject bug = GameObject.Instantiate(BugData.instance.bugPrefab) as GameObject;
			FSMBug bugFSM = bug.transform.GetComponent<FSMBug>();
			bugFSM.Init();
			// Tile rows map to negative world y, so row 5 sits at y = -5.
			bug.transform.position = new Vector3(spawnX,-spawnY,0);
			bug.transform.parent = zone.bugGroup;
			
			totalSpawnedBugs++;

			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Rebuilds a bug from saved properties. The pattern ID is set before Init and the guid is
	/// passed to it. The position is used as given, not negated, and no tile or cap check is made.
	/// </summary>
	public void spawnBug(BugSpawnProps bugSpawnProps){
		GameObject bug = GameObject.Instantiate(BugData.instance.bugPrefab) as GameObject;
		FSMBug bugFSM = bug.transform.GetComponent<FSMBug>();
		bugFSM.patternID = bugSpawnProps.patternID;
		bugFSM.Init(bugSpawnProps.guid);
		bug.transform.position = new Vector3(bugSpawnProps.position.x,bugSpawnProps.position.y,0);
		bug.transform.parent = zone.bugGroup;
		totalSpawnedBugs++;
	}
}

/*
 * Places collectible gems in the zone. A bonus pass at startup scatters a random number of gems on
 * dug tiles, and other code can call the single-tile methods. On its first call, init reads the
 * zone and runs the bonus pass only when gemSpawnBonus is set and the main tutorial is done, then
 * calls the callback. SpawnGem instantiates one prefab from gems by index and parents it under
 * gemGroup.
 */
using UnityEngine;
using System;

//---------------------------------------------------------------------------------
public class GemSpawner : MonoSingleton<GemSpawner>
{
	private Zone zone;
	public GameObject[] gems;
	public Transform gemGroup;
	private float timer;
	private bool _initted = false;
	public bool gemSpawnBonus = false;
	
	private int _randomGemsSpawned = 0;
	private int _randomGemsLimit = 0;

	public GemSpawner()
	{
	}

	public void init(System.Action callBack)
	{
		// The callback runs only on the first call; later calls do nothing at all.
		if(this._initted == false)
		{
			this._initted = true;
			this.zone = Zone.instance;

			if(this.gemSpawnBonus && TutorialManager.instance.IsMainTutorialCompleted() == true)
			{
				// Range on ints excludes the upper bound, so the limit is between 2 and 14.
				this._randomGemsLimit = UnityEngine.Random.Range(2, 15);
				// Repeats whole-grid passes until the limit is reached; a grid with no dug tiles
				// skips this loop.
				bool anyDugTile = this.hasDugTile();
				while(anyDugTile && _randomGemsSpawned < _randomGemsLimit)
				{
					this.loopGridForRandomGemPlacement();
				}
			}

			callBack();
		}
	}
	
	/// <summary>
	/// Scans column by column and returns true at the first tile whose dig state is not Blank.
	/// </summary>
	private bool hasDugTile()
	{
		for(int i = 0; i < this.zone.gridSizeX; i++)
		{
			for(int j = 0; j < this.zone.gridSizeY; j++)
			{
				if(this.zone.GetDigStateForTile(i, j) != (int)DigStateEnum.Blank)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// One pass visits tiles column by column and gives each non-Blank tile a chance at a gem. It
	/// stops once _randomGemsSpawned reaches the limit, which is checked before each column and
	/// each tile.
	/// </summary>
	private void loopGridForRandomGemPlacement()
	{
		for(int i = 0; i < this.zone.gridSizeX; i++)
		{
            if (_randomGemsSpawned < _randomGemsLimit)
            {
                for (int j = 0; j < this.zone.gridSizeY; j++)
                {
                    if (this.zone.GetDigStateForTile(i, j) != (int)DigStateEnum.Blank)
                    {
                        if (_randomGemsSpawned < _randomGemsLimit)
                        {
                            this.SpawnRandomGemRarely(new Vector2(i, j));
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                break;
            }
		}
	}
	
	//---------------------------------------------------------------------------------
	public void SpawnRandomGemRarely(Vector2 inPos)
	{
		// Range(0,10) yields 0 to 9, so a gem appears on about one tile in ten. Only this method
		// counts toward the bonus limit.
		if(UnityEngine.Random.Range(0,10) == 5)
		{
			_randomGemsSpawned++;
			this.SpawnGem(inPos, UnityEngine.Random.Range(0, this.gems.Length));
		}
	}
	
	//---------------------------------------------------------------------------------
	public void SpawnRandomGemOften(Vector2 inPos)
	{
		// Range(0,3) yields 0 to 2, so about one call in three places a gem, and it does not count
		// toward the limit.
		if(UnityEngine.Random.Range(0,3) == 2)
		{
			this.SpawnGem (inPos, UnityEngine.Random.Range(0, this.gems.Length));
		}
	}
	
	//---------------------------------------------------------------------------------
	public void SpawnGem(Vector2 inPos, int inGemID, int guid = -1)
	{
		GameObject gem = GameObject.Instantiate(this.gems[inGemID]) as GameObject;
		var gemCollectable = gem.transform.GetComponent<Collectible>();
		gemCollectable.Init(guid);
		// Storing the index records which prefab in gems made this collectible.
		gemCollectable.gameObjIdx = inGemID;

		// The tile row becomes negative world y, and z is a fixed depth of 0.15 for gems.
		gem.transform.position = new Vector3(inPos.x, (inPos.y*-1), 0.15f);
		gem.transform.parent = this.gemGroup;
	}
}

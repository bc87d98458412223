/*
 * Places furniture items at random spots inside set regions, one per GemDigItem, through
 * FurnitureSpawner. Each item gives a start tile, an x and y range and a layer. InitGems turns
 * these into a tile position and spawns the item with a newly requested guid.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//---------------------------------------------------------------------------------
[Serializable]
public class GemDigItem
{
	public string furnitureDefID;
	public int layer;
	public int startX;
	public int startY;
	public int xRange;
	public int yRange;
}

//---------------------------------------------------------------------------------
[Serializable]
public class GemDigSpawner : MonoSingleton<GemDigSpawner>
{
	public List<GemDigItem> gemDigItems = new List<GemDigItem>();
	
	public GemDigSpawner()
	{
	}
	
	public void InitGems()
	{
		foreach(GemDigItem gemDigItem in this.gemDigItems)
		{
			// The rounded roll lands between 0 and xRange, so x falls between startX + 0.5 and
			// startX + xRange + 0.5.
			float x = Mathf.Round(UnityEngine.Random.value * gemDigItem.xRange) + gemDigItem.startX + 0.5f;
			// Each layer adds 8 rows, one row is taken off, and 0.5 centres the value on the tile.
			// With startY 3, layer 2 and a zero roll, y = 3 + 16 - 1 + 0.5 = 18.5, which
			// FurnitureSpawner places at world y -18.5.
			float y = Mathf.Round(UnityEngine.Random.value * gemDigItem.yRange) + gemDigItem.startY + (gemDigItem.layer * 8) - 1 + 0.5f;
			
			FurnitureSpawner fs = MonoSingleton<FurnitureSpawner>.instance;
			FurnitureSpawnProps fsp = new FurnitureSpawnProps();
			fsp.guid = NetworkControl.instance.guidControl.requestGUID("normal");
			fsp.tilePos = new Vector2(x, y);
			fsp.gameRotation = 0f;
			fsp.rotation = Quaternion.identity;
			fsp.furnitureDefID = gemDigItem.furnitureDefID;
			fs.SpawnFurniture(fsp);
		}
	}
}

using System;
using UnityEngine;

/// <summary>
/// Serializable lets Unity show and save these plain classes inside inspector fields and arrays.
/// </summary>
[System.Serializable]
public class PatternEntry
{
	public Vector2 pos;
	public DigStateEnum digState;
}

[System.Serializable]
public class FurnitureSpawn
{
	public Vector2 tilePos;
	public string furnitureID;
}

[System.Serializable]
public class BunnySpawn
{
	public Vector2 tilePos;
	public string name;
	public string bunnyID;
}

[System.Serializable]
public class TileType
{
	public string name;

	public PatternEntry[] patternEntries;

	public GameObject prefab;
	public GameObject prefabLQ;

	public GameObject prettyPrefab;
	public GameObject prettyPrefabLQ;

	public ZoneTile zoneTile;
	public ZoneTile zoneTilePretty;

	public float zRot;
	public ZoneTileDirection direction;


	public bool needDiagonal = false;

	public bool aStarObstacle = false;

	// are there any buildings that block line of sight?
	public TileCollisionType collisionType = TileCollisionType.none;
	public bool createsCollision = false;

	// Array to store any bounding boxes.
	public ZoneTileDirection[] collisions;

	// what kind of room tile is this? (environment or structure)
	public TileRoomType roomType = TileRoomType.environment;

}

[System.Serializable]
public class ZoneLayer
{
	public string name;
	public Texture tex;
	public Material mat;
	public Renderer leftRenderer;
	public Renderer rightRenderer;
}

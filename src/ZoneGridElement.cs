using UnityEngine;

/// <summary>
/// One tile of the zone grid. position is (column, row); rows grow downward, so the tile's world
/// position is (column, -row).
/// </summary>
public class ZoneGridElement
{
	public Vector2 position;

	public DigStateEnum digState = DigStateEnum.Blank;

	public TileCollisionType collisionType = TileCollisionType.none;

	public TileRoomType roomType = TileRoomType.environment;

	public bool aStarObstacle = true;

	public bool allowFilling = true;

	public int furnitureCount;

	public int bugCount;

	public bool isBeingWorkedOn;

	public bool tag_Dig;

	public bool tag_Fill;

	public GameObject tileObject;

	public GameObject tileObjectPretty;

	public string floorId = string.Empty;

	public string pipeId = string.Empty;

	public string wallPaperId = string.Empty;

	// A* bookkeeping, valid while aStarSearchID matches the zone's current search.
	public float aStarEstimatedTotalCost;

	public float aStarCostSoFar;

	public ZoneGridElement aStarParent;

	public int aStarSearchID;

	public ZoneGridElement(int inX, int inY)
	{
		position = new Vector2(inX, inY);
	}
}

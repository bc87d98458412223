using UnityEngine;

/// <summary>
/// Marks the art of one zone tile (a TileType's zoneTile and zoneTilePretty).
/// </summary>
public class ZoneTile : MonoBehaviour
{
}

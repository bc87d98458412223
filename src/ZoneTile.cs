using UnityEngine;

/// <summary>
/// Marks the art of one zone tile (a TileType's zoneTile and zoneTilePretty): the wall, floor and
/// pipe renderers a room's decorations are put on.
/// </summary>
public class ZoneTile : MonoBehaviour
{
	public Renderer wall;

	public Renderer floor;

	public Renderer pipe;
}

/// <summary>
/// The collision kind a tile takes from its matched tile type; none by default.
/// </summary>
public enum TileCollisionType
{
	none,
	Tunnel
}

/// <summary>
/// A tile's room kind; painting spreads only across dug neighbours of the same kind.
/// </summary>
public enum TileRoomType
{
	environment,
	structure
}

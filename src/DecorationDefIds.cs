/// <summary>
/// Named decoration IDs, stored as strings like the DefID column.
/// </summary>
public class DecorationDefIds
{
	public const string WALL_BRICK_RED = "27";

	public const string FLOOR_SHAG_GREEN = "60";

	public const string PIPE_WOOD_BARREL = "68";
}

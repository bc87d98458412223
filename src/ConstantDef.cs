/// <summary>
/// Keys shared with the game server.
/// </summary>
public class ConstantDef
{
	// Key of the player's id in a decoded social identity.
	public const string BV_ID = "bvId";
}

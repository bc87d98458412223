/// <summary>
/// One-time things the player has done; each is a bit of PlayerData's saved flags.
/// </summary>
public enum PlayerFlag
{
	CollectedBug = 0,
	LikedFacebook = 1,
}

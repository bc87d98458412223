/// <summary>
/// Named string IDs for gift definitions, stored as text values.
/// </summary>
public class GiftDefIds
{
	public const string MINI_TRAMP = "717";
	
	public const string LIKE_TT_ON_FB = "720";
	
	public const string SHARE_SCREENSHOT_ON_FB = "721";
}

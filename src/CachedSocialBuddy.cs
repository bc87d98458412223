/// <summary>
/// A buddy kept from the last buddy list fetch, so the list can be shown again without asking the
/// social network.
/// </summary>
public class CachedSocialBuddy
{
	public string socialId = string.Empty;
	public string alias = string.Empty;

	public CachedSocialBuddy()
	{
	}

	public CachedSocialBuddy(string inSocialId, string inAlias)
	{
		socialId = inSocialId;
		alias = inAlias;
	}
}

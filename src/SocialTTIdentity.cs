using System.Collections.Generic;

/// <summary>
/// Reads the identity the gateway keeps for a social account (the "stST" of a doesSocialAccountExist
/// reply): a JSON object of strings, e.g. {"bvId":"p42","alias":"Ann"}. Null when it is not one.
/// </summary>
public class SocialTTIdentity
{
	public static Dictionary<string, string> DeProcess(string data)
	{
		Dictionary<string, object> values = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
		if (values == null)
		{
			return null;
		}
		Dictionary<string, string> identity = new Dictionary<string, string>();
		foreach (KeyValuePair<string, object> pair in values)
		{
			identity[pair.Key] = (pair.Value == null) ? string.Empty : pair.Value.ToString();
		}
		return identity;
	}
}

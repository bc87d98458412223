/// <summary>
/// Reads a value the gateway sends as a JSON literal, e.g. the new player id of an unlink reply
/// ("\"p42\"" or 42 gives "p42" or "42"). Text that is not JSON is taken as it is.
/// </summary>
public class ServerData
{
	public static string DeProcess(string data)
	{
		if (string.IsNullOrEmpty(data))
		{
			return string.Empty;
		}
		object value = MiniJSON.Json.Deserialize(data);
		return value == null ? data : value.ToString();
	}
}

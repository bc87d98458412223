/// <summary>
/// Kind of item an inventory metrics line is about, logged by name.
/// </summary>
public enum LogInvItemType
{
	Bunny,
	Food,
	Furniture
}

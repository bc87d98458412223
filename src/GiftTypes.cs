/// <summary>
/// Kinds of gift one player sends another.
/// </summary>
public enum GiftTypes
{
	Star
}

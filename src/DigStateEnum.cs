/// <summary>
/// Blank is solid earth (0), Rough is dug out.
/// </summary>
public enum DigStateEnum
{
	Blank,
	Rough
}

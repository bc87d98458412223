/// <summary>
/// Whether a registered query guards entering a state or leaving it.
/// </summary>
public enum SimpleStateQueryType
{
	Enter,
	Exit
}

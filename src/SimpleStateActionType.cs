/// <summary>
/// When a registered action runs: on entering a state, on leaving it, or every frame in it.
/// </summary>
public enum SimpleStateActionType
{
	Enter,
	Exit,
	Update
}

/// <summary>
/// Platform the game runs on; three kinds.
/// </summary>
public enum PlatformType
{
	iOS,
	Android,
	Web
}

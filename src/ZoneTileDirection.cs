/// <summary>
/// The four axis-aligned directions used for zone grid tiles.
/// </summary>
public enum ZoneTileDirection
{
	Up,
	Down,
	Left,
	Right
}

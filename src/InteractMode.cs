/// <summary>
/// What a tap on the zone does: select (Normal), tag tiles for digging or filling, or paint a room.
/// </summary>
public enum InteractMode
{
	Normal,
	Dig,
	Fill,
	Paint
}

/// <summary>
/// The kind of target a Touchable declares; None unless it is set.
/// </summary>
public enum TouchableType
{
	None,
	Furniture,
	PlantPatch,
	SeedPacket
}

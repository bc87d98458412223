/// <summary>
/// Kind of an item definition; ItemData keeps one list per kind.
/// </summary>
public enum InventoryType
{
	Bunny,
	Furniture,
	Decoration,
	Plant,
	SeedPacket,
	StarStore
}

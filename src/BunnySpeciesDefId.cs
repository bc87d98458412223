/// <summary>
/// One named string ID for a bunny species definition.
/// </summary>
public class BunnySpeciesDefId
{
	public const string CACTUS = "147";
}

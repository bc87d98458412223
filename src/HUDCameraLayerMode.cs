/// <summary>
/// Layer modes for the HUD camera: splash, normal and bunny card.
/// </summary>
public enum HUDCameraLayerMode
{
	Splash,
	Normal,
	BunnyCard
}

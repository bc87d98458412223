/// <summary>
/// Android devices with their own settings in PlatformManager.androidDeviceList; Unknown when none
/// matches.
/// </summary>
public enum PlatformAndroidDeviceType
{
	Unknown
}

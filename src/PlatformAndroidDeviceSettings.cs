/*
 * Inspector-editable record tying a device model and graphics device name to a device type, tablet
 * flag and quality level.
 */
using System;

[Serializable]
public class PlatformAndroidDeviceSettings
{
	public string deviceModel = string.Empty;

	public string graphicsDeviceName = string.Empty;

	public PlatformAndroidDeviceType deviceType;

	public bool isTablet;

	public PlatformQualityLevel qualityLevel;
}

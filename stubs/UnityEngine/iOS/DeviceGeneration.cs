// Stand-in for Unity's UnityEngine.iOS.DeviceGeneration: the iOS device models the game names.
namespace UnityEngine.iOS
{
	public enum DeviceGeneration
	{
		Unknown = 0,
		iPhone = 1,
		iPhone3G = 2,
		iPhone3GS = 3,
		iPodTouch1Gen = 4,
		iPodTouch2Gen = 5,
		iPodTouch3Gen = 6,
		iPad1Gen = 7,
		iPhone4 = 8,
		iPodTouch4Gen = 9,
		iPad2Gen = 10,
		iPhone4S = 11,
		iPad3Gen = 12,
		iPhone5 = 13,
		iPodTouch5Gen = 14,
		iPadMini1Gen = 15,
		iPad4Gen = 16
	}
}

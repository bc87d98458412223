/*
 * Detects the running device once at singleton start-up and publishes the result as public fields:
 * platform type, quality level, tablet and retina flags and a reference resolution.
 * InitFromSingleton matches the Android hardware against androidDeviceList and stores the matched
 * settings, then derives quality and resolution from them, so those settings must be found before
 * either setter runs. Prefab loading reads qualityLevel to pick low quality assets, and
 * WorldToHUDPoint maps world positions from the underground camera onto the HUD camera.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;

public class PlatformManager : MonoSingletonNoCreate<PlatformManager> {

	public PlatformType platformType;
	public UnityEngine.iOS.DeviceGeneration currentIOSDevice;
	public PlatformAndroidDeviceType currentAndroidDevice;
	[System.NonSerialized]
	public PlatformAndroidDeviceSettings currentAndroidDeviceSettings;
	[System.NonSerialized]
	public string deviceModel;
	[System.NonSerialized]
	public string operatingSystem;
	[System.NonSerialized]
	public string processorType;
	public PlatformQualityLevel qualityLevel;
	public bool isTablet;
	public bool isRetina;
	/// <summary>
	/// Searched in list order and the first matching entry wins; an entry whose deviceModel or
	/// graphicsDeviceName is empty matches any value for that field, so a broad entry placed ahead
	/// of a specific one hides it.
	/// </summary>
	public List<PlatformAndroidDeviceSettings> androidDeviceList = new List<PlatformAndroidDeviceSettings>();

	[System.NonSerialized]
	public Vector2 resolution = new Vector2(1024, 768);
	
	public override void InitFromSingleton() {
		// Platform is set to Android unconditionally, so only the Android branches of the quality
		// and resolution setters run from here.
		platformType = PlatformType.Android;
		currentAndroidDevice = GetCurrentAndroidDevice();
		DLog ("Found android device type " + currentAndroidDevice);
		// Null when the type is Unknown or no entry of that type matches this hardware; the
		// Android setters then fall back to their defaults.
		currentAndroidDeviceSettings = GetSettingsForAndroidDeviceType(currentAndroidDevice);
		
		deviceModel = SystemInfo.deviceModel;
		operatingSystem = SystemInfo.operatingSystem;
		processorType = SystemInfo.processorType;
		
		SetQualityLevel();
		SetResolution();
	}
	
	private void SetQualityLevel() {
		switch(platformType) {
			case PlatformType.iOS:
				SetiOSQualityLevel();
				break;
			
			case PlatformType.Android:
				SetAndroidQualityLevel();
				break;
			
			case PlatformType.Web:
				qualityLevel = PlatformQualityLevel.Ultra;
				break;
		}

		if(Application.isPlaying) {
			DLog("^^^^^^^ Woot! ^^^^^^^");
			DLog("Quality Level: " + qualityLevel.ToString() + " Set for Device: " + deviceModel);
		}

	}
	
	private PlatformAndroidDeviceType GetCurrentAndroidDevice() {
		deviceModel = SystemInfo.deviceModel;
		
		PlatformAndroidDeviceType deviceType = PlatformAndroidDeviceType.Unknown;
		
		foreach(PlatformAndroidDeviceSettings deviceSettings in androidDeviceList) {
			if(MatchesThisDevice(deviceSettings)) {
				deviceType = deviceSettings.deviceType;
				break;
			}
		}
		return deviceType;
	}
	
	private bool MatchesThisDevice(PlatformAndroidDeviceSettings deviceSettings) {
		// Each field acts as a wildcard when empty. Example: an entry with an empty deviceModel
		// and graphicsDeviceName "X" matches any device whose GPU reports "X".
		return (string.IsNullOrEmpty(deviceSettings.deviceModel) || deviceSettings.deviceModel == deviceModel)
			&& (string.IsNullOrEmpty(deviceSettings.graphicsDeviceName) || deviceSettings.graphicsDeviceName == SystemInfo.graphicsDeviceName);
	}
	
	private PlatformAndroidDeviceSettings GetSettingsForAndroidDeviceType(PlatformAndroidDeviceType inDeviceType) {
		if(inDeviceType == PlatformAndroidDeviceType.Unknown) {
			return null;
		}
		
		// Rescans instead of reusing the first match because several entries may share a
		// deviceType; only one that also matches this hardware is returned.
		foreach(PlatformAndroidDeviceSettings deviceSettings in androidDeviceList) {
			if(deviceSettings.deviceType == inDeviceType && MatchesThisDevice(deviceSettings)) {
				return deviceSettings;
			}
		}
		
		DLog("Unable to find device settings for android device type " + inDeviceType);
		
		return null;
	}
	
	private void SetAndroidQualityLevel() {
		qualityLevel = PlatformQualityLevel.Low;
		
		if(currentAndroidDeviceSettings != null) {
			qualityLevel = currentAndroidDeviceSettings.qualityLevel;
		}
	}
	
	private void SetiOSQualityLevel() {
		if(currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPad1Gen || currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPhone3GS || currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPodTouch3Gen || 
			currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPodTouch4Gen || currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPhone || currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPhone3G ||
				currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPodTouch1Gen || currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPodTouch2Gen ||
					(currentIOSDevice == UnityEngine.iOS.DeviceGeneration.Unknown && Screen.width == 960)) {
			// Devices known to be low end, or unknown devices with that screen width
			qualityLevel = PlatformQualityLevel.Low;
		} else if(currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPhone4 || currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPad2Gen || currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPhone4S) {
			qualityLevel = PlatformQualityLevel.Medium;
		} else if(currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPad3Gen) {
			qualityLevel = PlatformQualityLevel.High;
		} else if(currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPhone5 || currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPad4Gen) {
			qualityLevel = PlatformQualityLevel.Ultra;
		} else {
			// Every generation not listed above, including Unknown at any width other than 960,
			// gets High.
			qualityLevel = PlatformQualityLevel.High;
		}
	}

	private void SetResolution() {
		switch(platformType) {
		case PlatformType.iOS:
			SetiOSResolution();
			break;
		case PlatformType.Android:
			SetAndroidResolution();
			break;
		case PlatformType.Web:
			SetWebResolution();
			break;
		}
		if(Application.isPlaying) {
			DLog("Using resolution: " + resolution + " isTablet: " + isTablet + " isRetina: " + isRetina);
		}
	}
	
	private void SetiOSResolution() {
		bool hardCoded = false;
		float lowEndMod = 2;
		string deviceGen = currentIOSDevice.ToString();
		// A case-insensitive "ipad" prefix on the generation name or model, or a screen width of
		// 1024, 2048 or 2730, selects the 1024x768 tablet layout. This branch leaves isRetina as
		// it was before.
		if(deviceGen.ToLower().StartsWith("ipad") || SystemInfo.deviceModel.ToLower().StartsWith("ipad") || Screen.width == 1024 || Screen.width == 2048 || Screen.width == 2730) {
			Vector2 iPadFrameSize = new Vector2(1024, 768);
			resolution = new Vector2(iPadFrameSize.x, iPadFrameSize.y);
			isTablet = true;
		} else {
			// iPhone Screen Width/Height 
			Vector2 iPhoneFrameSize = new Vector2(480, 320);
			if (currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPhone3G || currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPhone3GS) {
				iPhoneFrameSize = new Vector2(480, 320);
				isRetina = false;
			} else {
				if (currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPhone5 || currentIOSDevice == UnityEngine.iOS.DeviceGeneration.iPodTouch5Gen) {  
					iPhoneFrameSize = new Vector2(1136, 640);
					isRetina = true;
				} else {
					iPhoneFrameSize = new Vector2(960, 640);
					isRetina = true;
				}
			}
			resolution = new Vector2(iPhoneFrameSize.x, iPhoneFrameSize.y);
			// hardCoded is always false, so the frame is doubled and then halved again on retina
			// devices. Example: iPhone5 gives 1136x640, doubled to 2272x1280, divided by 2 back to
			// 1136x640; an iPhone3GS is not retina and ends at 960x640.
			if(!hardCoded) {
				resolution *= 2;
			}
			isTablet = false;
		}
		
		if(isRetina) {  
			DLog("Resolution Mod: " + lowEndMod);
			resolution /= lowEndMod;
		}
	}
	
	/// <summary>
	/// Reads the editor game view size by reflection on a non-public static method of
	/// UnityEditor.GameView, so it needs the UnityEditor assembly to be loadable.
	/// </summary>
	public static Vector2 GetMainGameViewSize() {
		System.Type gameViewType = System.Type.GetType("UnityEditor.GameView,UnityEditor");
		System.Reflection.MethodInfo GetSizeOfMainGameView = gameViewType.GetMethod("GetSizeOfMainGameView",System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		return (Vector2)GetSizeOfMainGameView.Invoke(null,null);
	}
	
	private void SetAndroidResolution() {
		resolution = new Vector2(Screen.width, Screen.height);
		
		// A 540x960 portrait report is swapped to landscape so the height-based scaling below
		// works on the short side.
		if(resolution.x == 540 && resolution.y == 960) {
			resolution.x = 960;
			resolution.y = 540;
		}
		Debug.Log("&&&&&&&&&&& Resolution: " + resolution);
		isTablet = false;
		if(currentAndroidDeviceSettings != null) {
			isTablet = currentAndroidDeviceSettings.isTablet;
		} else {
			// Without matched settings, display metrics are read from the current activity's
			// default display through JNI.
			AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaClass displayMetricsClass = new AndroidJavaClass("android.util.DisplayMetrics");
			AndroidJavaObject displayMetricsObject = new AndroidJavaObject("android.util.DisplayMetrics");
			AndroidJavaObject context = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject displayObject = context.Call<AndroidJavaObject>("getWindowManager");
			AndroidJavaObject defaultDisplay = displayObject.Call<AndroidJavaObject>("getDefaultDisplay");
			defaultDisplay.Call("getMetrics", displayMetricsObject);
			float displayDensity = displayMetricsObject.Get<float>("density");
			int dpi = displayMetricsObject.Get<int>("densityDpi");
			int height = displayMetricsObject.Get<int>("heightPixels");
			int width = displayMetricsObject.Get<int>("widthPixels");
			float density =  displayMetricsObject.Get<float>("scaledDensity");
			float widthDPI = displayMetricsObject.Get<float>("xdpi");
			float heightDPI = displayMetricsObject.Get<float>("ydpi");
			
			// Diagonal size in inches from pixels over dpi on each axis. Example: 1920 px at 320
			// xdpi is 6 in and 1200 px at 320 ydpi is 3.75 in, giving sqrt(36 + 14.06), about 7.08
			// in, which is at or above the 6.5 threshold.
			float widthInches = width / widthDPI;
			float heightInches = height / heightDPI;
			
			float pysicalSize = (widthInches * widthInches) + (heightInches * heightInches);
			
			pysicalSize = Mathf.Sqrt(pysicalSize);
			
			isTablet = pysicalSize >= 6.5;
			isRetina = displayDensity >= 1.5;
			DLog ("Screen Size: " + pysicalSize + " Density: " + displayDensity);
			isTablet = true;
		}
		// Scales so the height becomes 768, shrinks by 0.8, and on retina screens grows by 1.25,
		// which cancels the shrink. Example: 960x540 times 768/540 is about 1365x768, times 0.8 is
		// about 1092x614, and retina brings it back to about 1365x768.
		resolution *= 768 / resolution.y;
		resolution *= 0.80f;
		
		if(isRetina) {
			resolution *=  1.25f;
		}
	}
	
	private void SetWebResolution() {
		// Web uses the actual screen size and always counts as a tablet.
		resolution = new Vector2(Screen.width,Screen.height);
		isTablet = true;
	}
	
	/*
	Convert world position to a point in HUD camera space.
	*/
	public Vector2 WorldToHUDPoint(Vector3 inWorldPoint, Vector2 inPixelOffset = new Vector2()) {
		// Projects the world point to pixels through the underground camera, applies the pixel
		// offset, then unprojects through the HUD camera. Assigning the screen point to a Vector2
		// drops its depth, so the HUD camera unprojects at z 0.
		Camera undergroundCamera = Camera_Underground.instance.cam;
		
		if(undergroundCamera == null) {
			// A missing underground camera yields the origin instead of a projected point.
			return Vector3.zero;
		}
		
		Vector2 pixelPos = undergroundCamera.WorldToScreenPoint(inWorldPoint);
		pixelPos += inPixelOffset;
		
		return HUDCamera.instance.myCam.ScreenToWorldPoint(pixelPos);
	}

	public static bool isBelowMinSpec {
		get {
			return false;
		}
	}
}

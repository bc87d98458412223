/*
 * Configures the orthographic HUD camera: which layers it draws and how its view maps to screen
 * pixels.
 */
using System;
using UnityEngine;

[Serializable]
public class HUDCamera : MonoSingletonNoCreate<HUDCamera>
{
	public Camera myCam;

	private void Awake()
	{
		// Draws only the splash layer until another mode is set.
		SetLayerMode(HUDCameraLayerMode.Splash);
	}

	public void SetLayerMode(HUDCameraLayerMode inLayerMode)
	{
		switch (inLayerMode)
		{
		case HUDCameraLayerMode.Splash:
			myCam.cullingMask = 1 << LayerMask.NameToLayer("HUDSplash");
			break;
		case HUDCameraLayerMode.Normal:
			myCam.cullingMask = 1 << LayerMask.NameToLayer("HUD") | 1 << LayerMask.NameToLayer("HUDHideInViewport") | 1 << LayerMask.NameToLayer("DenVisit");
			break;
		case HUDCameraLayerMode.BunnyCard:
			myCam.cullingMask = 1 << LayerMask.NameToLayer("HUD") | 1 << LayerMask.NameToLayer("DenVisit");
			break;
		}
	}

	public override void InitFromSingleton()
	{
		UpdateRes();
		// Clearing only depth lets the HUD draw on top of what other cameras rendered.
		myCam.clearFlags = CameraClearFlags.Depth;
	}

	public void UpdateRes()
	{
		SetRes(MonoSingletonNoCreate<PlatformManager>.instance.resolution);
	}

	public void SetRes(Vector2 inRes)
	{
		// An orthographic size of half the height gives one world unit per pixel; e.g. 1024×768
		// gives size 384 and position (1512, 384). With a matching aspect, the view spans x
		// 1000–2024 and y 0–768.
		myCam.orthographicSize = inRes.y / 2f;
		myCam.transform.position = new Vector3(1000f + inRes.x / 2f, inRes.y / 2f, myCam.transform.position.z);
	}
}

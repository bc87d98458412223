/*
 * On start, sets the splash camera's orthographic size to half the platform's vertical resolution,
 * if both references exist.
 */
using UnityEngine;

public class SplashCameraControl : MonoSingleton < SplashCameraControl >
{
	public GameObject splashCamera;

	void Start () {
		if(  MonoSingletonNoCreate<PlatformManager>.instance != null && splashCamera != null)
		{
			splashCamera.GetComponent<Camera>().orthographicSize = MonoSingletonNoCreate<PlatformManager>.instance.resolution.y / 2;
		}
	}
}

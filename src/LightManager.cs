/*
 * Finds the scene's LightManager with FindObjectOfType on first access and caches it. If none
 * exists, it logs a message, returns null and searches again on the next access.
 */
using System;
using UnityEngine;

public class LightManager : MonoBehaviour
{
	private static LightManager _instance;

	public Light[] lights;

	public static LightManager instance
	{
		get
		{
			if (LightManager._instance == null)
			{
				LightManager lightManager = (LightManager)UnityEngine.Object.FindObjectOfType(typeof(LightManager));
				if (lightManager == null)
				{
					Debug.Log("No light manager found!");
					return null;
				}
				LightManager._instance = lightManager;
			}
			return LightManager._instance;
		}
	}
}

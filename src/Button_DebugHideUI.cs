using UnityEngine;

/// <summary>
/// Prefab utility to hide the UI for debugging purposes.  Hides the HUD, Gestures, Popups, etc
/// </summary>
public class Button_DebugHideUI : Touchable
{
	private bool inited = false;
	private int oldCullingMask = 0;
	
	public void Start()
	{
		if ( !inited )
		{
			// Registering on the HUD layer places this button above the base HUD's touch handling.
			TouchRegister( "HUD" );	// we need to gain priority - be above the base HUD
			
			inited = true;
		}
	}
	
	public override bool TouchRelease()
	{
		// The first tap saves the HUD camera mask and sets it to 0, which hides everything; the
		// next tap restores the saved mask.
		if (MonoSingletonNoCreate< HUDCamera >.instance.camera.cullingMask != 0)
		{
			oldCullingMask = MonoSingletonNoCreate< HUDCamera >.instance.camera.cullingMask;
			MonoSingletonNoCreate< HUDCamera >.instance.camera.cullingMask = 0;
		}
		else
		{
			MonoSingletonNoCreate< HUDCamera >.instance.camera.cullingMask = oldCullingMask;
		}
		
		return true;
	}
}

/*
 * A gem in the den that a tap collects: Init registers it for world-camera touches, and a touch
 * release adds gemValue gems, plays the sound and the optional effect, then unregisters and
 * destroys it.
 */
using UnityEngine;

/// <summary>
/// A gem lying in the den; a tap collects its gems and removes it.
/// </summary>
public class Collectible : Touchable
{
	[HideInInspector]
	public int guid = -1;

	[HideInInspector]
	public int gameObjIdx;

	public int gemValue = 1;

	public string fxCollect = string.Empty;

	public void Init(int inGuid = -1)
	{
		// A passed guid of 1 or more is kept; otherwise a guid still below 1 is given a new one.
		if (inGuid >= 1)
		{
			guid = inGuid;
		}
		else if (guid < 1)
		{
			guid = MonoSingletonNoCreate<NetworkControl>.instance.guidControl.requestGUID("normal");
		}

		touchUsingHUDCamera = false;
		TouchRegister("Collectible");
		gameObject.layer = 14;
	}

	public override bool TouchRelease()
	{
		AudioManager.PlaySound("Gem Splash");
		PlayerData.instance.AddGemsWithText(gemValue, transform.position, true, 0.5f);
		if (fxCollect != string.Empty)
		{
			MonoSingleton<FXManager>.instance.CreateDroppedEffect(fxCollect, 0f, 2f, 2f, transform.position, Quaternion.identity);
		}
		TouchUnregisterAndDestroy();
		return true;
	}
}

/*
 * World touchable that opens the Shop popup when the tutorial allows it.
 */
using UnityEngine;

public class StoreButton : Touchable
{
	private bool inited;

	public void Start()
	{
		if (!inited)
		{
			TouchRegister("WorldUI");
			gameObject.layer = 14;
			inited = true;
		}
	}

	public override bool TouchRelease()
	{
		if (MonoSingleton<TutorialManager>.instance.allowOpenStore)
		{
			HUDManager.instance.ShowPopup("Shop", false, false);
		}
		// Reports the touch as handled even when the store stays closed.
		return true;
	}
}

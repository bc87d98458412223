/*
 * Touchable that pans the world camera to target when released.
 */
using UnityEngine;

public class HarvestNotifyButton : Touchable
{
	private bool inited;

	public Transform target;

	public Transform rotateGroup;

	public exSprite icon;

	public Vector3 iconStartPos;

	private void Awake()
	{
		// The icon's starting local position, captured on Awake.
		iconStartPos = new Vector3(icon.transform.localPosition.x, icon.transform.localPosition.y, icon.transform.localPosition.z);
	}

	public void Start()
	{
		if (!inited)
		{
			// Registered only once, on the HUDLower touch group.
			TouchRegister("HUDLower");
			gameObject.layer = 14;
			inited = true;
		}
	}

	public override bool TouchRelease()
	{
		// Eased pan at speed 5 that respects the view limits, keeps the current zoom depth and
		// returns control when done.
		MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(new Vector3(target.position.x, target.position.y, -MonoSingletonNoCreate<Camera_Underground>.instance.zoomDistance), false, true, 5f, true);
		return true;
	}
}

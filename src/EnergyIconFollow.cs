/*
 * Shows an energy gain or loss icon that tracks followTransform on the HUD. Each Show method
 * activates the object, switches on exactly one of the two icons and registers TTUpdate as a frame
 * callback. Hide deactivates the object and removes the callback.
 */
using UnityEngine;

public class EnergyIconFollow : MonoBehaviour
{
	public Transform followTransform;

	public GameObject energyGain;

	public GameObject energyLose;

	public Vector3 offset;

	public void ShowEnergyGain()
	{
		gameObject.SetActiveRecursively(true);
		energyGain.SetActiveRecursively(true);
		energyLose.SetActiveRecursively(false);
		IntervalControl.registerFrameCallBack(TTUpdate, 1, true);
	}

	public void ShowEnergyLose()
	{
		gameObject.SetActiveRecursively(true);
		energyLose.SetActiveRecursively(true);
		energyGain.SetActiveRecursively(false);
		IntervalControl.registerFrameCallBack(TTUpdate, 1, true);
	}

	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
		IntervalControl.removeFrameCallBack(TTUpdate);
	}

	private void TTUpdate(float deltaTime)
	{
		// Nothing moves until the target and both cameras exist. Then the icon is placed at the
		// target's HUD point plus offset.
		if (followTransform == null || MonoSingletonNoCreate<HUDCamera>.instance.camera == null || MonoSingletonNoCreate<Camera_Underground>.instance.cam == null)
		{
			return;
		}
		transform.position = MonoSingletonNoCreate<PlatformManager>.instance.WorldToHUDPoint(followTransform.position, offset);
	}
}

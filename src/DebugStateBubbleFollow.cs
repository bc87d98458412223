/*
 * Debug label that shows the current state name of a SimpleStateMachine on followTransform and
 * keeps itself at that object's HUD position. Show activates it and registers TTUpdate as a frame
 * callback. Hide removes the callback and deactivates it.
 */
using UnityEngine;

public class DebugStateBubbleFollow : MonoBehaviour
{
	public Transform followTransform;

	public Vector3 offset;

	public float hideTime = 2f;

	public float hideTimer;

	public TextMesh labelState;

	public void Show()
	{
		gameObject.SetActiveRecursively(true);
		hideTimer = hideTime;
		IntervalControl.registerFrameCallBack(TTUpdate, 1, true);
	}

	public void Hide()
	{
		IntervalControl.removeFrameCallBack(TTUpdate);
		gameObject.SetActiveRecursively(false);
	}

	private void TTUpdate(float deltaTime)
	{
		// Skips frames until the target and both cameras exist.
		if (followTransform == null || MonoSingletonNoCreate<HUDCamera>.instance.camera == null || MonoSingletonNoCreate<Camera_Underground>.instance.cam == null)
		{
			return;
		}
		SimpleStateMachine component = followTransform.GetComponent<SimpleStateMachine>();
		// With no current state, the label reads NULL and the position is not updated that frame.
		if (component.currentState == null)
		{
			labelState.text = "NULL";
			return;
		}
		labelState.text = component.currentState.name;
		transform.position = MonoSingletonNoCreate<PlatformManager>.instance.WorldToHUDPoint(followTransform.position, offset);
	}
}

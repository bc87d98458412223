/*
 * Level-up marker that, once shown, follows a world transform on the HUD each frame and hides
 * itself after hideTime seconds.
 */
using UnityEngine;

public class LevelUpFollow : MonoBehaviour
{
	public Transform followTransform;
	public Vector3 offset;
	public float hideTime = 10;
	public float hideTimer;
	public TextMesh labelLevelNum;

	public void Show()
	{
		gameObject.SetActiveRecursively(true);
		transform.ResetAndPlayAllAnimations();
		// Resetting the countdown means showing it again while visible extends the display.
		hideTimer = hideTime;
	}

	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	void Update()
	{
		// Until the target and both cameras exist, the marker neither moves nor counts down.
		if (followTransform == null || MonoSingletonNoCreate<HUDCamera>.instance.camera == null || MonoSingletonNoCreate<Camera_Underground>.instance.cam == null)
		{
			return;
		}
		//get the 3d position
        transform.position =  MonoSingletonNoCreate<PlatformManager>.instance.WorldToHUDPoint(followTransform.position, offset);
		hideTimer -= Time.deltaTime;
		if (hideTimer <= 0)
		{
			Hide();
		}
	}
}

using UnityEngine;

/// <summary>
/// Keeps a HUD object at a distance from the screen edges it snaps to, for any resolution.
/// </summary>
public class SnapToScreenEdge : MonoBehaviour
{
	public bool snapLeft;
	public bool snapRight;
	public bool snapTop;
	public bool snapBottom;
	public Vector2 offset;

	public void UpdatePos()
	{
		Vector2 resolution = MonoSingletonNoCreate<PlatformManager>.instance.resolution;
		Vector3 pos = transform.position;
		if (snapLeft) pos.x = offset.x;
		if (snapRight) pos.x = resolution.x - offset.x;
		if (snapBottom) pos.y = offset.y;
		if (snapTop) pos.y = resolution.y - offset.y;
		transform.position = pos;
	}
}

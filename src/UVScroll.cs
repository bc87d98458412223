/*
 * Scrolls the main texture offset of each material on this renderer and passes the current
 * day-cycle percent to each one. Update waits until IntervalControl is ready, then sizes the
 * offset array once and registers TTUpdate. From then on TTUpdate moves the offsets, and OnDestroy
 * unregisters the callback unless the application is closing.
 */
using UnityEngine;

public class UVScroll : MonoBehaviour
{
	public Vector2 UVSpeed = new Vector2(0f, -0.2f);
	public Vector2 DeltaSpeedPerMaterial = new Vector2(1f, 1f);

	private Vector2[] UVPositions;

	private bool _addedToIntervalControl = false;

	private void Start()
	{
	}

	private void OnDestroy()
	{
		if (!DataStateControl.applicationClosing) {
			IntervalControl.removeFrameCallBack(TTUpdate);
		}
	}

	// Update is called once per frame
	private void Update()
	{
		if(!_addedToIntervalControl && IntervalControl.isInitted)
		{
			// The array must exist before registering, because TTUpdate indexes it by material.
			UVPositions = new Vector2[renderer.materials.Length];
			for(var i = 0; i < renderer.materials.Length; i++)
			{
				UVPositions[i].x = 0;
				UVPositions[i].y = 0;
			}

			_addedToIntervalControl = true;

			IntervalControl.registerFrameCallBack(TTUpdate, 2, true);
		}
	}

	private void TTUpdate(float deltaTime) 
	{
		var temp = new Vector2(UVSpeed.x, UVSpeed.y);
		temp *= deltaTime;
		for(var i = 0; i < renderer.materials.Length; i++)
		{
			UVPositions[i] += temp;
			renderer.materials[i].mainTextureOffset = UVPositions[i];
			renderer.materials[i].SetFloat("_DayCycle", MonoSingleton<DayCycleManager>.instance.currentDayPercent);
			// Speed compounds per material: with UVSpeed.y -0.2 and DeltaSpeedPerMaterial.y 0.5,
			// material 0 moves -0.2×dt and material 1 moves -0.1×dt.
			temp.x *= DeltaSpeedPerMaterial.x;
			temp.y *= DeltaSpeedPerMaterial.y;
		}
	}
}

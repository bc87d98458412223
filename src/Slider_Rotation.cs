using UnityEngine;

/// <summary>
/// Turns the selected furniture around its y axis, a full turn over the slider.
/// </summary>
public class Slider_Rotation : Slider_Base
{
	protected override float ReadValue()
	{
		if (Zone.instance == null || Zone.instance.selectedFurniture == null)
		{
			return 0f;
		}
		return Zone.instance.selectedFurniture.transform.localEulerAngles.y / 360f;
	}

	protected override void ApplyValue()
	{
		if (Zone.instance != null && Zone.instance.selectedFurniture != null)
		{
			Transform furniture = Zone.instance.selectedFurniture.transform;
			furniture.localEulerAngles = new Vector3(furniture.localEulerAngles.x, value * 360f, furniture.localEulerAngles.z);
		}
	}
}

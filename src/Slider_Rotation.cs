using UnityEngine;

/// <summary>
/// Turns the selected furniture around its y axis, from 0 to its gameRotationMax over the slider;
/// the furniture keeps (and saves) the turn as its gameRotation.
/// </summary>
public class Slider_Rotation : Slider_Base
{
	protected override float ReadValue()
	{
		if (Zone.instance == null || Zone.instance.selectedFurniture == null)
		{
			return 0f;
		}
		Furniture furniture = Zone.instance.selectedFurniture.GetComponent<Furniture>();
		return furniture.gameRotation / furniture.gameRotationMax;
	}

	protected override void ApplyValue()
	{
		if (Zone.instance != null && Zone.instance.selectedFurniture != null)
		{
			Furniture furniture = Zone.instance.selectedFurniture.GetComponent<Furniture>();
			furniture.gameRotation = value * furniture.gameRotationMax;
			furniture.transform.rotation = Quaternion.Euler(0f, furniture.gameRotation, 0f);
		}
	}
}

using System;
using UnityEngine;

/// <summary>
/// A part of a furniture mesh, found by name, that spins by speed degrees a second, always or only
/// while bunnies use the furniture.
/// </summary>
[Serializable]
public class FurnitureInteractRotator
{
	public string objName = string.Empty;
	public Vector3 speed;
	public bool rotateOnlyWhenInteract = false;

	[NonSerialized]
	public Transform trans;
}

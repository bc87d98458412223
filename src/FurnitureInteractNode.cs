using System;
using UnityEngine;

/// <summary>
/// A seat on a piece of furniture: where a bunny sits, the animations it may play there, and whether
/// the furniture needs it taken before it works.
/// </summary>
[Serializable]
public class FurnitureInteractNode
{
	public Transform interactNode;
	public bool requiredForInteract = false;
	public FurnitureInteractNodeAnim[] anims = new FurnitureInteractNodeAnim[0];

	[NonSerialized]
	public bool isActive = false;
	[NonSerialized]
	public FSMBunny currentInteractingBunny;
}

using System;
using UnityEngine;

/// <summary>
/// One way a bunny plays on a seat: the clip it loops, and the furniture mesh nodes (found by name)
/// it rides on and turns with.
/// </summary>
[Serializable]
public class FurnitureInteractNodeAnim
{
	public string staticAnim = "idle";
	public string animNodeName = string.Empty;
	public string rotatorNodeName = string.Empty;

	[NonSerialized]
	public Transform animNode;
	[NonSerialized]
	public Transform rotatorNode;
}

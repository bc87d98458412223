/*
 * Serializable holder so Unity can store and edit plant spot transforms.
 */
using System;
using UnityEngine;

[Serializable]
public class PlantPatchSpot
{
	public Transform[] plantSpots;
	
	public PlantPatchSpot()
	{
	}
}

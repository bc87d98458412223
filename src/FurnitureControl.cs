using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps every piece of furniture in the den and runs it each frame: starts and ends its interaction
/// when bunnies take or leave its seats, fills mines, turns rotators and movers, and claims the
/// tiles it stands on when it moves.
/// </summary>
public class FurnitureControl : MonoSingletonNoCreate<FurnitureControl>
{
	private List<Furniture> furnitureList = new List<Furniture>();

	public void RegisterFurnitureObj(Furniture inFurniture)
	{
		if (!furnitureList.Contains(inFurniture))
		{
			furnitureList.Add(inFurniture);
		}
	}

	public void UnregisterFurnitureObj(Furniture inFurniture)
	{
		furnitureList.Remove(inFurniture);
	}

	private void Update()
	{
		// A copy, since a furniture may be sold or destroyed while it runs.
		foreach (Furniture furniture in furnitureList.ToArray())
		{
			if (furniture == null)
			{
				furnitureList.Remove(furniture);
				continue;
			}

			bool interacting = furniture.IsInteracting();
			if (interacting != furniture.isInteracting)
			{
				furniture.isInteracting = interacting;
				if (interacting)
				{
					furniture.InteractStart();
				}
				else
				{
					furniture.InteractEnd();
				}
			}

			if (furniture.isAMine)
			{
				furniture.UpdateMineAlways();
				if (furniture.isOnCamera)
				{
					furniture.UpdateMineOnCamera();
				}
			}

			if (furniture.mover)
			{
				furniture.UpdateMoverUnity5();
			}

			furniture.UpdateRotator();

			// The tiles and the shadow follow the furniture only when it has moved and is let go.
			if (!furniture.isBeingDragged && furniture.trans.position != furniture.lastPos)
			{
				furniture.lastPos = furniture.trans.position;
				furniture.colliderBounds = furniture.boxCollider.bounds;
				furniture.UpdateTiles();
				if (furniture.shadowObject != null)
				{
					furniture.UpdateShadow();
				}
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// A world object that can be dragged: furniture, plants, seed packets, pets. Touched in the
/// player's own den it selects itself in the zone.
/// </summary>
public class DragObject : Touchable
{
	[HideInInspector]
	public int guid = -1;

	[HideInInspector]
	public Zone zone;

	[HideInInspector]
	public InventoryItemDef itemDef;

	[HideInInspector]
	public bool wasReleasedFromInventory;

	public virtual void Init(int inGuid = -1)
	{
		zone = Zone.instance;
		touchUsingHUDCamera = false;

		// Objects in a visited den can't be touched.
		if (UserControl.IsMyDen)
		{
			EnableTouch();
		}
		else
		{
			DisableTouch();
		}
	}

	public override void Start()
	{
		if (zone == null)
		{
			zone = Zone.instance;
		}
	}

	public virtual void EnableTouch()
	{
		TouchRegister("World");
		gameObject.layer = 14;
	}

	public virtual void DisableTouch()
	{
		TouchUnregister();
	}

	public override bool TouchRelease()
	{
		Zone.instance.SelectTouchable(this);
		return true;
	}

	public override void TouchDragStart()
	{
		isBeingDragged = true;
		if (Zone.instance.selectedTouchable == this)
		{
			Zone.instance.SelectTouchable(null);
		}
	}

	public override void TouchDragRelease(Vector2 inPos)
	{
		isBeingDragged = false;
	}

	/// <summary>
	/// Puts the item back in the player's inventory under its guid and removes it from the world.
	/// </summary>
	public virtual void ReturnToInventory(bool inWasError = false)
	{
		if (Zone.instance != null && Zone.instance.selectedTouchable == this)
		{
			Zone.instance.SelectTouchable(null);
		}

		TouchUnregister();
		PlayerData.instance.AddInventoryItemWithDefID(itemDef.defID, true, guid);
		Destroy(gameObject);
	}
}

// The garden's popups (3_Core HUD): ModeBar_Seed lists seed packets, ModeBar_Food the food (Plant)
// items (opened by the food button), each bar reading its option by the name HUDManager passes it;
// Object_PlantPatch acts on a patch.
using UnityEngine;

public static partial class Scenes
{
	static void GardenPopups(HUDManager hudManager)
	{
		InventoryModeBar(hudManager, "ModeBar_Seed", "SeedPacket", "4513", InventoryType.SeedPacket);
		InventoryModeBar(hudManager, "ModeBar_Food", "Plant", "4216", InventoryType.Plant);
		// The right-hand HUD button that opens the food bar.
		TapButton(hudManager.rightButtons.foodBtn, "Show:ModeBar_Food", 400f, 300f).targetResponder = hudManager;
		hudManager.rightButtons.foodBtn.closesParent = false;
		// A selected patch's popup: pick it, or finish growing now for stars.
		Popup_PlantPatch_Edit patchEdit = (Popup_PlantPatch_Edit)hudManager.popupList.Find(p => p.name == "Object_PlantPatch").popupPrefab;
		TapButton(patchEdit.buttonPickPull, "Pick", 0f, -100f).closesParent = false;
		TapButton(patchEdit.buttonFinishNow, "FinishNowConfirmation", 0f, -180f).closesParent = false;
		patchEdit.iconLoader.gameObject.AddComponent<Renderer>();
		if (!Game.showParts.Contains(ShowGarden)) Game.showParts.Add(ShowGarden);
	}

	/// <summary>For `show`: the size of each patch's growing plants, each pet's energy and experience, and the food in the inventory.</summary>
	static void ShowGarden(System.Text.StringBuilder sb)
	{
		if (Zone.instance == null || PlayerData.instance == null) return;
		foreach (Transform t in Zone.instance.plantPatchesGroup)
		{
			PlantPatch patch = t.GetComponent<PlantPatch>();
			if (patch == null || (patch.state != PlantPatchCurrentState.GrowingPlant && patch.state != PlantPatchCurrentState.FullGrownPlant)) continue;
			Transform spot = patch.plantSpotArray[patch.plantDef.plantGrowingAmount - 1].plantSpots[0];
			if (spot.childCount > 0) sb.Append("den: plants of patch ").Append(patch.worldID).Append(" at scale ").Append(spot.GetChild(0).localScale.x.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)).Append('\n');
		}
		foreach (Transform t in Zone.instance.bunniesGroup)
		{
			FSMBunny bunny = t.GetComponent<FSMBunny>();
			if (bunny != null) sb.Append("den: pet ").Append(bunny.name).Append(" energy ").Append(bunny.energy).Append(" experience ").Append(bunny.experience).Append('\n');
		}
		int food = 0;
		foreach (InventoryItem item in PlayerData.instance.inventoryItemList)
			if (item.itemDef.itemType == InventoryType.Plant) food += item.ownedNumber;
		sb.Append("inventory: ").Append(food).Append(" food\n");
	}

	static void InventoryModeBar(HUDManager hudManager, string popupName, string option, string title, InventoryType type)
	{
		HUDPopupItem item = hudManager.popupList.Find(p => p.name == popupName);
		item.option = option;
		Popup_ModeBar_Inventory bar = (Popup_ModeBar_Inventory)item.popupPrefab;
		bar.options = new[] { new Popup_ModeBar_Option { name = option, title = title, inventoryType = type } };
		// The prefab's parts: the bar slides in; the scroller at its middle with its touch box behind the buttons, the item button dragged off the bar with its icon's quad, the arrow hidden until the bar points it.
		bar.movesIn = true;
		bar.scroller.transform.localPosition = Vector3.zero;
		bar.scroller.gameObject.AddComponent<BoxCollider>().center = new Vector3(0f, 0f, 5f);
		Button_Inventory button = bar.buttonTemplate.GetComponent<Button_Inventory>();
		button.draggable = true;
		if (button.iconQuad.GetComponent<Renderer>() == null) button.iconQuad.AddComponent<Renderer>();
		bar.arrow.gameObject.SetActive(false);
	}
}

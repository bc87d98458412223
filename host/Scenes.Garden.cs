// The garden's popups (3_Core HUD): ModeBar_Seed lists seed packets, ModeBar_Food the food (Plant)
// items (opened by the food button), each name the one inventory bar reading its option by the name
// HUDManager passes it; Object_PlantPatch acts on a patch.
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

	/// <summary>The inventory bar: one Popup_ModeBar_Inventory (the game keeps one instance), shown under each popup name with that
	/// name's option; the first name's popup becomes the bar, ModeBar_Inventory, and the others' blanks go. The option lists the items of type.</summary>
	static Popup_ModeBar_Option InventoryModeBar(HUDManager hudManager, string popupName, string option, string title, InventoryType type)
	{
		HUDPopupItem item = hudManager.popupList.Find(p => p.name == popupName);
		item.option = option;
		HUDPopupItem shared = hudManager.popupList.Find(p => p.popupPrefab.name == "ModeBar_Inventory");
		if (shared != null)
		{
			Object.DestroyImmediate(item.popupPrefab.gameObject);
			item.popupPrefab = shared.popupPrefab;
		}
		Popup_ModeBar_Inventory bar = (Popup_ModeBar_Inventory)item.popupPrefab;
		Popup_ModeBar_Option barOption = new Popup_ModeBar_Option { name = option, title = title, inventoryType = type };
		System.Array.Resize(ref bar.options, bar.options.Length + 1);
		bar.options[bar.options.Length - 1] = barOption;
		if (shared != null) return barOption;
		bar.name = "ModeBar_Inventory";
		// The prefab's parts: the bar slides in, and out before it goes inactive (its item buttons back in their pool as they are); the scroller at its middle with its touch box behind the buttons, the item button dragged off the bar with its icon's quad, the arrow hidden until the bar points it, the close button above the list.
		bar.movesIn = true;
		bar.deactivatesOnClose = false;
		bar.scroller.transform.localPosition = Vector3.zero;
		bar.scroller.gameObject.AddComponent<BoxCollider>().center = new Vector3(0f, 0f, 5f);
		Button_Inventory button = bar.buttonTemplate.GetComponent<Button_Inventory>();
		button.draggable = true;
		if (button.iconQuad.GetComponent<Renderer>() == null) button.iconQuad.AddComponent<Renderer>();
		// The item button's price, level, growth time and energy parts in their groups, shown and hidden with them.
		foreach (Component part in new Component[] { button.labelPrice, button.iconPriceGems, button.iconPriceStars }) part.transform.parent = button.groupPrice.transform;
		button.labelLevel.transform.parent = button.groupLevel.transform;
		button.labelTime.transform.parent = button.groupTime.transform;
		foreach (Component part in new Component[] { button.labelEnergy, button.iconEnergy, button.spriteEnergyBG }) part.transform.parent = button.groupPlant.transform;
		// The status icons are the den's pets list's (its own button): this one has none, so its level group shows as its item asks.
		foreach (GameObject icon in new[] { button.iconHungry, button.iconResting, button.iconMining, button.iconDanceFloor, button.iconFurniture }) Object.DestroyImmediate(icon);
		button.iconHungry = button.iconResting = button.iconMining = button.iconDanceFloor = button.iconFurniture = null;
		bar.arrow.gameObject.SetActive(false);
		TapButton(bar.buttonClose, "Close", 0f, 120f);
		return barOption;
	}
}

// The store's prefab parts (3_Core HUD): the left bar's shop button, the section menu and its sections,
// a section's list, the item popup with its buy animations, the yes/no and OK dialogs' buttons, the bank alert's hide button and
// the bank button's bonus badge; each button apart from the others of its popup.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Wires the store prefabs by passing each button to TapButton with the action it sends and its
	/// local x and y; buttons that send "Hide" or "Close", and the section buttons, keep the
	/// default closesParent.
	/// </summary>
	static void StorePopups(HUDManager hudManager)
	{
		// The HUD manager is the responder, so it is the one that gets "Show:Shop"; closesParent
		// false means the tap doesn't also try to close a parent popup.
		TapButton(hudManager.leftButtons.shopBtn, "Show:Shop", 60f, 300f).targetResponder = hudManager;
		hudManager.leftButtons.shopBtn.closesParent = false;

		Popup_Store_Category category = (Popup_Store_Category)hudManager.popupList.Find(p => p.name == "ShopCategory").popupPrefab;
		Popup_Store_Categories shop = (Popup_Store_Categories)hudManager.popupList.Find(p => p.name == "Shop").popupPrefab;
		// The section menu is given the section popup here.
		shop.popupCategory = category;
		TapButton(shop.bunniesButton, "Bunnies", 0f, 300f);
		TapButton(shop.foodButton, "Food", 0f, 200f);
		TapButton(shop.furnishingButton, "Furnishing", 0f, 100f);
		TapButton(shop.starsButton, "Stars", 0f, 0f);
		TapButton(shop.closeButton, "Hide", 0f, -100f);

		// Five sections, each an ID, a label id and the inventory type it lists; Stars alone turns
		// showBuySell off.
		category.categories.Add(new CategoryType { ID = "Bunnies", labelName = LocalizationDefIds.C_STORE_CATEGORY_BUNNIES, inventoryType = InventoryType.Bunny });
		category.categories.Add(new CategoryType { ID = "Seeds", labelName = LocalizationDefIds.C_STORE_CATEGORY_SEEDS, inventoryType = InventoryType.SeedPacket });
		category.categories.Add(new CategoryType { ID = "Furnishing", labelName = LocalizationDefIds.C_STORE_CATEGORY_FURNITURE_TITLE, inventoryType = InventoryType.Furniture });
		category.categories.Add(new CategoryType { ID = "Food", labelName = LocalizationDefIds.C_STORE_CATEGORY_FOOD, inventoryType = InventoryType.Plant });
		category.categories.Add(new CategoryType { ID = "Stars", labelName = "4196", inventoryType = InventoryType.StarStore, showBuySell = false });
		category.scroller.isVertical = true;
		category.scroller.transform.localPosition = new Vector3(0f, 220f, 0f);
		// Rows are 100 apart; the row template's box below is 90 high, so neighbouring boxes leave
		// a 10-unit gap.
		category.scroller.buttonSize = 100f;
		TapButton(category.buttonBuy, "Buy", -300f, 330f);
		TapButton(category.buttonSell, "Sell", -100f, 330f);
		TapButton(category.buttonBack, "Back", 100f, 330f);
		TapButton(category.buttonClose, "Hide", 300f, 330f);
		// Buy and Sell set closesParent to false, so the section popup stays open when they are
		// tapped.
		foreach (Button button in new[] { category.buttonBuy, category.buttonSell }) button.closesParent = false;
		Button_Store storeButton = category.buttonTemplate.GetComponent<Button_Store>();
		// The row template's bonus icon gets its button, and the button is its own responder for
		// the "Select" it sends on release.
		storeButton.bonusAmountIcon.buttonStore = storeButton;
		storeButton.releaseAction = "Select";
		storeButton.targetResponder = storeButton;
		foreach (Component part in new Component[] { storeButton.iconQuad.transform, storeButton.labelPrice, storeButton.labelLevelLock })
			part.gameObject.AddComponent<Renderer>();
		foreach (GameObject icon in new[] { storeButton.iconGem, storeButton.iconStar, storeButton.iconCash }) icon.AddComponent<exSprite>();
		storeButton.GetComponent<BoxCollider>().size = new Vector3(400f, 90f, 10f);

		Popup_Store_Buy_Item buyItem = (Popup_Store_Buy_Item)hudManager.popupList.Find(p => p.name == "Store_Buy_Item").popupPrefab;
		// The item popup is given the section popup here.
		buyItem.popupStoreCategory = category;
		buyItem.iconQuad.AddComponent<Renderer>();
		TapButton(buyItem.buttonBuy, "Buy", 0f, -200f).closesParent = false;
		TapButton(buyItem.buttonColorChange, "ColorSwitch", 300f, -200f).closesParent = false;
		TapButton(buyItem.buttonClose, "Close", 300f, 200f);
		buyItem.animPrice.AddComponent<Animation>();
		buyItem.animQuantity.AddComponent<Animation>();
		// The clip's name and its key are both "buy_starburst", so playing the animation by that
		// name finds a 1-second clip.
		buyItem.animStarburst.AddComponent<Animation>().AddClip(new AnimationClip { name = "buy_starburst", length = 1f }, "buy_starburst");

		// The bank's alert: its hide button closes it.
		Popup_Description alert = (Popup_Description)hudManager.GetPopupPrefabWithName("Generic_Dialog");
		TapButton(alert.hideButton.AddComponent<Button>(), "Hide", 0f, -250f);

		Popup_YesNo_Dialog yesNo = (Popup_YesNo_Dialog)hudManager.popupList.Find(p => p.name == "YesNo_Dialog").popupPrefab;
		// The Yes and No buttons are only added when the dialog has no child named buttonYes, so
		// it never gets a second pair.
		if (yesNo.transform.Find("buttonYes") == null)
		{
			TapButton(Placeholders.Blank<Button>(yesNo.gameObject, "buttonYes"), "Yes", -150f, -150f).closesParent = false;
			TapButton(Placeholders.Blank<Button>(yesNo.gameObject, "buttonNo"), "No", 150f, -150f).closesParent = false;
		}
		foreach (string name in new[] { "OK_Dialog", "Tutorial_Dialog" })
		{
			Popup_OK_Dialog ok = (Popup_OK_Dialog)hudManager.popupList.Find(p => p.name == name).popupPrefab;
			// TapButton gives a button its BoxCollider, so a button that already has one is left
			// as it is and isn't wired twice.
			if (ok.buttonOK.GetComponent<BoxCollider>() == null) TapButton(ok.buttonOK, "Close", 0f, -150f).closesParent = false;
		}
	}
}

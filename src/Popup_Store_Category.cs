using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One store section: a Button_Store for each item of its kind in the store, or in sell mode for
/// each item the player owns. "Buy" and "Sell" switch the mode, "Back" returns to the sections.
/// </summary>
public class Popup_Store_Category : Popup
{
	public Rubberband_Scroller scroller;
	public GameObject buttonTemplate;
	public Button buttonBack;
	public Button buttonClose;
	public Button buttonBuy;
	public Button buttonSell;
	public GameObject backgroundBuySell;
	public bool forceStartPosition = false;
	public bool sellMode = false;
	public List<CategoryType> categories = new List<CategoryType>();

	private CategoryType currentCategory;

	/// <summary>The section's analytics URI, "/store/" and the name the sections track it under (e.g. /store/furnishing).</summary>
	public string analyticsURI
	{
		get { return "/store/" + Popup_Store_Categories.getCategoryAnalytic(currentCategory.ID); }
	}

	public void SetCategoryWithID(string inID)
	{
		currentCategory = null;
		foreach (CategoryType category in categories)
		{
			if (category.ID == inID)
			{
				currentCategory = category;
			}
		}
		if (currentCategory == null)
		{
			Debug.LogError("No store category with ID: " + inID);
		}
		sellMode = false;
	}

	public override void Show()
	{
		base.Show();
		if (currentCategory != null)
		{
			UpdateTitle(LocalizationData.GetString(currentCategory.labelName));
			if (backgroundBuySell != null) backgroundBuySell.SetActive(currentCategory.showBuySell);
		}
		RefreshButtons();
	}

	public void RefreshButtons()
	{
		foreach (Transform old in scroller.buttonsGroup)
		{
			old.gameObject.SetActive(false);
			Destroy(old.gameObject);
		}
		if (currentCategory == null)
		{
			return;
		}
		if (forceStartPosition || !sellMode)
		{
			scroller.ResetScrolling();
		}
		if (sellMode)
		{
			foreach (InventoryItem item in PlayerData.instance.inventoryItemList)
			{
				if (item.itemDef != null && item.itemDef.itemType == currentCategory.inventoryType && item.ownedNumber > 0)
				{
					AddButton(item.itemDef, item);
				}
			}
		}
		else
		{
			foreach (InventoryItemDef itemDef in GetDefs(currentCategory.inventoryType))
			{
				if (itemDef.storeInStore)
				{
					AddButton(itemDef, null);
				}
			}
		}
		scroller.RearrangeButtons();
	}

	private InventoryItemDef[] GetDefs(InventoryType inType)
	{
		ItemData itemData = MonoSingleton<ItemData>.instance;
		switch (inType)
		{
		case InventoryType.Bunny: return itemData.bunnyDefs;
		case InventoryType.Furniture: return itemData.furnitureDefs;
		case InventoryType.Decoration: return itemData.decorationDefs;
		case InventoryType.Plant: return itemData.veggieDefs;
		case InventoryType.SeedPacket: return itemData.seedDefs;
		default: return itemData.starStoreDefs;
		}
	}

	// Buttons sort by level, then by name.
	private void AddButton(InventoryItemDef itemDef, InventoryItem sellItem)
	{
		GameObject buttonObject = (GameObject)Instantiate(buttonTemplate);
		buttonObject.SetActive(true);
		buttonObject.name = itemDef.storeRequiredLevelToBuy.ToString("000") + "_" + itemDef.defName;
		buttonObject.transform.parent = scroller.buttonsGroup;
		Button_Store button = buttonObject.GetComponent<Button_Store>();
		button.itemDef = itemDef;
		button.sellItem = sellItem;
		button.sellMode = sellMode;
		button.scroller = scroller;
		button.UpdateUI();
	}

	/// <summary>Closing the store gives the touches, the underground camera and the world music back, as the sections' Hide does.</summary>
	public override void Hide()
	{
		MonoSingletonNoCreate<InputManager>.instance.SetActiveTouchLayerSetWithName("Normal");
		MonoSingletonNoCreate<Camera_Underground>.instance.camera.enabled = true;
		MonoSingletonNoCreate<AudioManager>.instance.SetWorldMusic();
		base.Hide();
	}

	public override void ButtonRelease(string inAction)
	{
		switch (inAction)
		{
		case "Buy":
			sellMode = false;
			RefreshButtons();
			break;
		case "Sell":
			sellMode = true;
			RefreshButtons();
			break;
		case "RefreshAfterSell":
			RefreshButtons();
			break;
		case "Back":
			InstantHide();
			HUDManager.instance.ShowPopup("Shop", false, false);
			break;
		}
		base.ButtonRelease(inAction);
	}
}

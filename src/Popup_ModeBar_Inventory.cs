/*
 * Shows a scrolling bar of inventory buttons for one chosen mode option: seed packets,
 * decorations, bunnies, or owned items of another type. Show picks the option whose name equals
 * managerOption, then sets the interact mode, screen positions and sort order, and calls
 * RefreshButtons. RefreshButtons rebuilds the scroller's children. It detaches the current
 * buttons, reuses any whose itemDef matches, spawns the rest from the "Button_Inventory" pool and
 * despawns leftovers. A static instance lets other code refresh the bar. DragHide and DragShow
 * slide it away and back during drags, and a furniture tutorial arrow and a three-tap hint popup
 * hang off the same state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Popup_ModeBar_Inventory : Popup
{
	/// <summary>
	/// Candidate configurations; Show selects the one whose name matches managerOption and stores
	/// it in usesOption.
	/// </summary>
	public Popup_ModeBar_Option[] options;

	/// <summary>
	/// Set only by Show. RefreshButtons returns early while it is null, but the other methods read
	/// it directly, so they need Show to have run first.
	/// </summary>
	private Popup_ModeBar_Option usesOption;

	public GameObject groupEmptyButton;

	public GameObject buttonTemplate;

	public Button buttonClose;

	public exSpriteBorder scrollerBG;

	public Rubberband_Scroller scroller;

	public TutorialArrow arrow;

	/// <summary>
	/// Set when ShowArrowIfShouldBeActive points the arrow and cleared by Hide and Exit_Popup.
	/// DragHide hides the arrow without clearing this flag, so DragShowComplete can bring it back.
	/// </summary>
	private bool shouldArrowBeActive;

	/// <summary>
	/// Counts button taps since the last reset; OnButtonTapped shows a hint at 3, and Show resets
	/// it to 0.
	/// </summary>
	private int consecButtonTouchReleaseCount;

	/// <summary>
	/// Scratch list used only during RefreshButtons: it holds the buttons detached from the
	/// scroller, AddButtonWithItemDef removes the ones it reuses, and whatever remains is
	/// despawned.
	/// </summary>
	private List<Transform> cButtons = new List<Transform>();

	/// <summary>
	/// Assigned in Awake and cleared in OnDestroy; both static helpers do nothing while it is null.
	/// </summary>
	public static Popup_ModeBar_Inventory instance = null;

	/// <summary>
	/// Calls UpdateUI on every button currently under the scroller's buttonsGroup; each child is
	/// expected to carry a Button_Inventory.
	/// </summary>
	public static void UpdateButtonUIs()
	{
		if (instance == null)
		{
			return;
		}
		foreach (Transform button in instance.scroller.buttonsGroup)
		{
			Button_Inventory component = button.GetComponent<Button_Inventory>();
			component.UpdateUI();
		}
	}

	/// <summary>
	/// Static entry point so other code can rebuild the list without holding a reference;
	/// inUpdateUIs is passed straight to RefreshButtons.
	/// </summary>
	public static void RefreshButtonsPlease(bool inUpdateUIs = true)
	{
		if (instance == null)
		{
			return;
		}
		instance.RefreshButtons(inUpdateUIs);
	}

	private void Awake()
	{
		instance = this;
		// The layout scales with screen width. With resolution.x 1024 the bubble is (1024-140)*2 =
		// 1768 wide. The close button sits at 1768/4-10 = 432, the scroller background is 1700
		// wide, and the collider is 1700/2-4 = 846 wide.
		spriteBubble.width = (MonoSingletonNoCreate<PlatformManager>.instance.resolution.x - 140f) * 2f;
		buttonClose.transform.localPosition = new Vector3(spriteBubble.width / 2f / 2f - 10f, buttonClose.transform.localPosition.y, buttonClose.transform.localPosition.z);
		scrollerBG.width = spriteBubble.width - 68f;
		BoxCollider boxCollider = (BoxCollider)scroller.GetComponent<Collider>();
		boxCollider.size = new Vector3(scrollerBG.width / 2f - 4f, boxCollider.size.y, boxCollider.size.z);
	}

	public override void OnDestroy()
	{
		// While the application is closing, neither the static instance nor the base cleanup is
		// touched.
		if (!DataStateControl.applicationClosing)
		{
			instance = null;
			base.OnDestroy();
		}
	}

	public override void Init_Popup()
	{
	}

	/// <summary>
	/// Runs after a drag ends. It rebuilds the buttons without per-button UI updates, then either
	/// hides the bar (nothing to show) or tweens it back to showPosition. DragShowComplete runs
	/// when the tween finishes.
	/// </summary>
	public void DragShow()
	{
		RefreshButtons(false);
		// For seed packets the bar is hidden when no plant patch is in state Clear; noClearPatch starts
		// true and only a patch in state Clear clears it.
		bool noClearPatch = false;
		if (usesOption.inventoryType == InventoryType.SeedPacket)
		{
			noClearPatch = true;
			foreach (Transform item in Zone.instance.plantPatchesGroup)
			{
				PlantPatch component = item.GetComponent<PlantPatch>();
				if (component.state == PlantPatchCurrentState.Clear)
				{
					noClearPatch = false;
					break;
				}
			}
		}
		if (scroller.buttonsGroup.childCount == 0 || noClearPatch)
		{
			// A drilldown bar pops one analytics modal extra. isDrilldown is then cleared before
			// Hide, which pops again if the popup is still shown.
			if (isDrilldown)
			{
				AnalyticsControl.popModal();
			}
			AnalyticsControl.popModal();
			isDrilldown = false;
			Hide();
		}
		else
		{
			// iTween calls DragShowComplete on this gameObject when the 0.5 s move ends, which is
			// when the tutorial arrow may reappear.
			iTween.MoveTo(gameObject, iTween.Hash("x", showPosition.x, "y", showPosition.y, "time", 0.5f, "oncomplete", "DragShowComplete", "oncompletetarget", gameObject));
		}
	}

	public void DragShowComplete()
	{
		if (shouldArrowBeActive)
		{
			ShowArrowIfShouldBeActive();
		}
	}

	/// <summary>
	/// The arrow is only deactivated here, not unflagged, so it can return once the bar slides
	/// back.
	/// </summary>
	public void DragHide()
	{
		if (shouldArrowBeActive)
		{
			arrow.gameObject.SetActiveRecursively(false);
		}
		iTween.MoveTo(gameObject, iTween.Hash("x", hidePosition.x, "y", hidePosition.y, "time", 0.5f));
	}

	/// <summary>
	/// The order matters: usesOption must be chosen before positions and sort order are read from
	/// it. base.Show runs before RefreshButtons, which returns early while shown is false.
	/// </summary>
	public override void Show()
	{
		Init();
		ResetConsecButtonTapCounter();
		// If no option name matches, usesOption keeps whatever an earlier Show selected.
		foreach (Popup_ModeBar_Option option in options)
		{
			if (option.name == managerOption)
			{
				usesOption = option;
				Zone.instance.SetInteractMode(option.interactMode);
				break;
			}
		}
		isDrilldown = usesOption.isDrilldown;
		// Positions are authored for a 768-high screen and shifted by the difference. For example,
		// resolution.y 640 moves both y values down by 128, and 1024 moves them up by 256.
		showPosition.y = usesOption.showPosition.y - (768f - MonoSingletonNoCreate<PlatformManager>.instance.resolution.y);
		hidePosition.y = usesOption.hidePosition.y - (768f - MonoSingletonNoCreate<PlatformManager>.instance.resolution.y);
		// The bar starts at hidePosition before base.Show runs.
		transform.position = new Vector3(hidePosition.x, hidePosition.y, transform.position.z);
		if (usesOption.inventoryType == InventoryType.Decoration)
		{
			// Each decoration type gets a fixed default paint item in the zone; other decoration
			// types leave paintItemDef unchanged.
			switch (usesOption.decorationType)
			{
			case DecorationType.Wallpaper:
				Zone.instance.paintItemDef = MonoSingleton<ItemData>.instance.GetItemDefWithDefID(DecorationDefIds.WALL_BRICK_RED);
				break;
			case DecorationType.Floor:
				Zone.instance.paintItemDef = MonoSingleton<ItemData>.instance.GetItemDefWithDefID(DecorationDefIds.FLOOR_SHAG_GREEN);
				break;
			case DecorationType.Pipe:
				Zone.instance.paintItemDef = MonoSingleton<ItemData>.instance.GetItemDefWithDefID(DecorationDefIds.PIPE_WOOD_BARREL);
				break;
			}
		}
		// The store-catalog types sort ascending; AddButtonWithItemDef gives their buttons names
		// that start with level and cost keys.
		if (usesOption.inventoryType == InventoryType.Decoration || usesOption.inventoryType == InventoryType.SeedPacket)
		{
			scroller.sortAscending = true;
		}
		else
		{
			scroller.sortAscending = false;
		}
		base.Show();
		scroller.ResetScrolling();
		RefreshButtons();
		ShowArrowIfShouldBeActive();
	}

	/// <summary>
	/// The arrow applies only to the furniture bar while the mini-tramp placement quest is
	/// incomplete. In that case the close button is hidden even if the arrow ends up not shown.
	/// </summary>
	private void ShowArrowIfShouldBeActive()
	{
		if (usesOption.inventoryType != InventoryType.Furniture || MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_PLACE_MINI_TRAMP))
		{
			return;
		}
		buttonClose.gameObject.SetActive(false);
		bool ownsFurniture = false;
		foreach (InventoryItem item in PlayerData.instance.inventoryItemList)
		{
			if (item.itemDef.itemType == InventoryType.Furniture)
			{
				ownsFurniture = true;
				break;
			}
		}
		// The arrow needs owned furniture and 1 or 2 buttons. With 2 buttons it follows child
		// index 1, the last one.
		if (ownsFurniture && scroller.buttonsGroup.childCount > 0 && scroller.buttonsGroup.childCount < 3)
		{
			shouldArrowBeActive = true;
			Transform child = scroller.buttonsGroup.GetChild(scroller.buttonsGroup.childCount - 1);
			// Setup is skipped when the arrow already follows that child and is active, so
			// repeated calls don't reset its skin or text.
			if (arrow.follow2DTransform != child || !arrow.gameObject.activeSelf)
			{
				arrow.SetRedSkin();
				arrow.direction = ZoneTileDirection.Left;
				arrow.offset = new Vector3(115f, 0f);
				arrow.follow2DTransform = child;
				arrow.follow3DTransform = null;
				arrow.SetText(LocalizationData.GetString("4398"));
				arrow.gameObject.SetActiveRecursively(true);
			}
		}
	}

	public override void Hide()
	{
		// The analytics modal is popped only if the popup was actually showing.
		if (shown)
		{
			AnalyticsControl.popModal();
		}
		if (shouldArrowBeActive)
		{
			shouldArrowBeActive = false;
			arrow.gameObject.SetActiveRecursively(false);
		}
		// On low quality, assets are unloaded every time the bar hides.
		if (MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel == PlatformQualityLevel.Low)
		{
			Resources.UnloadUnusedAssets();
		}
		base.Hide();
	}

	/// <summary>
	/// Rebuilds the button list for usesOption in place. It reuses existing button objects for
	/// matching item defs so that unchanged buttons are not respawned, then updates visibility of
	/// the close button and the empty-state group.
	/// </summary>
	public void RefreshButtons(bool inUpdateUIs = true)
	{
		if (!shown || usesOption == null)
		{
			return;
		}
		titleLabel.text = LocalizationData.GetString(usesOption.title);
		cButtons.Clear();
		foreach (Transform item in scroller.buttonsGroup)
		{
			cButtons.Add(item);
		}
		// Every button is detached first, so only the ones AddButtonWithItemDef re-parents end up
		// under buttonsGroup.
		foreach (Transform cButton in cButtons)
		{
			cButton.parent = null;
		}
		if (usesOption.inventoryType == InventoryType.SeedPacket)
		{
			// Until both seed-planting tutorials are complete, only seeds buyable at level 1 or
			// below that are in the store are listed; afterwards every seed def is listed. Catalog
			// buttons have no inventoryItem and show ownedNumber 1.
			if (!MonoSingleton<TutorialManager>.instance.IsSeedPlantingTutorialComplete() || !MonoSingleton<TutorialManager>.instance.IsSeedPlanting2TutorialComplete())
			{
				foreach (InventoryItemDef seedDef in MonoSingleton<ItemData>.instance.seedDefs)
				{
					if (seedDef.storeRequiredLevelToBuy <= 1 && seedDef.storeInStore)
					{
						Button_Inventory button_Inventory = AddButtonWithItemDef(seedDef);
						button_Inventory.inventoryItem = null;
						button_Inventory.ownedNumber = 1;
					}
				}
			}
			else
			{
				foreach (InventoryItemDef seedDef2 in MonoSingleton<ItemData>.instance.seedDefs)
				{
					Button_Inventory button_Inventory2 = AddButtonWithItemDef(seedDef2);
					button_Inventory2.inventoryItem = null;
					button_Inventory2.ownedNumber = 1;
				}
			}
		}
		else if (usesOption.inventoryType == InventoryType.Decoration)
		{
			foreach (InventoryItemDef decorationDef in MonoSingleton<ItemData>.instance.decorationDefs)
			{
				if (decorationDef.itemType == InventoryType.Decoration && decorationDef.decorationType == usesOption.decorationType && decorationDef.storeInStore)
				{
					Button_Inventory button_Inventory3 = AddButtonWithItemDef(decorationDef);
					button_Inventory3.inventoryItem = null;
					button_Inventory3.ownedNumber = 1;
				}
			}
		}
		else if (usesOption.inventoryType == InventoryType.Bunny)
		{
			// Bunnies show their real owned count from the inventory item.
			foreach (InventoryItem inventoryItem in PlayerData.instance.inventoryItemList)
			{
				if (inventoryItem.itemDef.itemType == InventoryType.Bunny)
				{
					Button_Inventory button_Inventory4 = AddButtonWithItemDef(inventoryItem.itemDef, inventoryItem.guid);
					button_Inventory4.inventoryItem = inventoryItem;
					button_Inventory4.ownedNumber = inventoryItem.ownedNumber;
				}
			}
		}
		else
		{
			// Other owned types get one button per inventory item, each showing ownedNumber 1.
			foreach (InventoryItem inventoryItem2 in PlayerData.instance.inventoryItemList)
			{
				if (inventoryItem2.itemDef.itemType == usesOption.inventoryType)
				{
					Button_Inventory button_Inventory5 = AddButtonWithItemDef(inventoryItem2.itemDef, inventoryItem2.guid);
					button_Inventory5.inventoryItem = inventoryItem2;
					button_Inventory5.ownedNumber = 1;
				}
			}
		}
		// Anything still in cButtons was not reused by this rebuild and goes back to the pool.
		for (int i = 0; i < cButtons.Count; i++)
		{
			Transform cButton = cButtons[i];
			Button_Inventory component = cButton.GetComponent<Button_Inventory>();
			if (component != null)
			{
				component.TouchUnregisterAndDespawn("Button_Inventory");
				component.ReleaseMemory();
			}
			else
			{
				Debug.LogError(cButton.name + " has no Button_Inventory component");
			}
		}
		if (inUpdateUIs)
		{
			UpdateButtonUIs();
		}
		// Layout runs after the membership change so positions reflect the new set.
		scroller.RearrangeButtons();
		if (usesOption.inventoryType == InventoryType.SeedPacket)
		{
			// For seed packets the tutorial manager decides whether the bar can be closed.
			buttonClose.gameObject.active = MonoSingleton<TutorialManager>.instance.CanCloseSeedPacketInventory();
		}
		else
		{
			buttonClose.gameObject.active = true;
		}
		if (scroller.buttonsGroup.childCount == 0)
		{
			groupEmptyButton.active = true;
		}
		else
		{
			groupEmptyButton.active = false;
		}
	}

	/// <summary>
	/// Returns a button for inItemDef attached to the scroller. It first looks for a detached
	/// button with the same itemDef and removes it from cButtons so it is reused only once;
	/// otherwise it spawns a new one. With two inventory items sharing one def, the second takes
	/// another leftover or a fresh spawn.
	/// </summary>
	private Button_Inventory AddButtonWithItemDef(InventoryItemDef inItemDef, int guid = -1)
	{
		GameObject gameObject = null;
		Button_Inventory button_Inventory = null;
		foreach (Transform cButton in cButtons)
		{
			Button_Inventory component = cButton.GetComponent<Button_Inventory>();
			if (component.itemDef == inItemDef)
			{
				gameObject = cButton.gameObject;
				button_Inventory = component;
				// The break right after Remove stops the foreach, so the modified list is not
				// enumerated further.
				cButtons.Remove(cButton);
				break;
			}
		}
		if (gameObject == null)
		{
			gameObject = PoolManager.Pools["Button_Inventory"].Spawn(buttonTemplate.transform).gameObject;
			if (inItemDef.itemType == InventoryType.SeedPacket || inItemDef.itemType == InventoryType.Decoration)
			{
				// Store-type names encode sort keys. Required level 8 at player level 5 with
				// storeCost 250 and no star cost gives "008_0000250_Name". At player level 10 the
				// prefix is "000", and a star cost of 15 makes the cost key "1000015".
				int sortLevel = ((PlayerData.instance.level >= inItemDef.storeRequiredLevelToBuy) ? 0 : inItemDef.storeRequiredLevelToBuy);
				string levelKey = string.Format("{0:000}", sortLevel);
				string costKey = ((inItemDef.storeStarCost <= 0) ? "0" : "1") + string.Format("{0:000000}", Mathf.Max(inItemDef.storeCost, inItemDef.storeStarCost));
				gameObject.name = levelKey + "_" + costKey + "_" + inItemDef.name;
			}
			else
			{
				// Owned items are named by guid, for example guid 42 gives "42_Name". The default
				// guid -1 leaves just the def name.
				string text = string.Empty;
				if (guid >= 0)
				{
					text = guid + "_";
				}
				text += inItemDef.name;
				gameObject.name = text;
			}
			button_Inventory = gameObject.GetComponent<Button_Inventory>();
			button_Inventory.SetIconScale(usesOption.iconScale);
			button_Inventory.SetIconOffset(usesOption.iconOffset);
			button_Inventory.itemDef = inItemDef;
			// ownedNumber starts at 0; every caller in RefreshButtons overwrites it.
			button_Inventory.ownedNumber = 0;
		}
		// A reused button keeps the name given when it was spawned.
		gameObject.transform.parent = scroller.buttonsGroup;
		return button_Inventory;
	}

	public override void ButtonRelease(string inAction)
	{
		switch (inAction)
		{
		case "Store":
			// "Store" does nothing unless the option names a store category. Otherwise the bar
			// closes instantly, the category popup opens, and analytics swaps the current modal
			// for the store and category entries.
			if (usesOption.emptyStoreCategory != string.Empty)
			{
				if (isDrilldown)
				{
					AnalyticsControl.popModal();
					isDrilldown = false;
				}
				InstantHide();
				Popup_Store_Category popup_Store_Category = (Popup_Store_Category)HUDManager.instance.GetPopupPrefabWithName("ShopCategory");
				popup_Store_Category.SetCategoryWithID(usesOption.emptyStoreCategory);
				popup_Store_Category.Show();
				AnalyticsControl.popModal();
				AnalyticsControl.pushModal();
				AnalyticsControl.trackModal("/store", false);
				AnalyticsControl.pushModal();
				AnalyticsControl.trackModal("/store#" + Popup_Store_Categories.getCategoryAnalytic(usesOption.emptyStoreCategory), false);
			}
			break;
		case "Close":
			// A drilldown bar leaves the modal pop to other paths.
			if (!isDrilldown)
			{
				AnalyticsControl.popModal();
			}
			break;
		}
		base.ButtonRelease(inAction);
	}

	public override void Exit_Popup()
	{
		// Children are copied to a list first so the despawn loop does not enumerate buttonsGroup
		// while buttons leave it.
		List<Transform> list = new List<Transform>();
		foreach (Transform button in scroller.buttonsGroup)
		{
			list.Add(button);
		}
		foreach (Transform item in list)
		{
			Button_Inventory component = item.GetComponent<Button_Inventory>();
			if (component != null)
			{
				component.TouchUnregisterAndDespawn("Button_Inventory");
				component.ReleaseMemory();
			}
			else
			{
				Debug.LogError(item.name + " has no Button_Inventory component");
			}
		}
		if (shouldArrowBeActive)
		{
			shouldArrowBeActive = false;
			arrow.gameObject.SetActiveRecursively(false);
		}
		base.Exit_Popup();
		// The zone interact mode returns to Normal after the base exit runs.
		Zone.instance.SetInteractMode(InteractMode.Normal);
	}

	/// <summary>
	/// Decoration taps are never counted. On the third counted tap a NoMoney-type popup with a
	/// type-specific hint is queued and the counter resets. For a type without a hint the counter
	/// keeps rising with no popup.
	/// </summary>
	public void OnButtonTapped()
	{
		if (usesOption.inventoryType == InventoryType.Decoration)
		{
			return;
		}
		consecButtonTouchReleaseCount++;
		if (consecButtonTouchReleaseCount >= 3)
		{
			string inText = string.Empty;

			string inTitle = string.Empty;

			switch (usesOption.inventoryType)
			{
			case InventoryType.SeedPacket:
				inText = LocalizationData.GetString("4479");
				inTitle = LocalizationData.GetString("4326");
				break;
			case InventoryType.Bunny:
				inText = LocalizationData.GetString("4480");
				inTitle = LocalizationData.GetString("4326");
				break;
			case InventoryType.Furniture:
				inText = LocalizationData.GetString("4481");
				inTitle = LocalizationData.GetString("4326");
				break;
			case InventoryType.Plant:
				inText = LocalizationData.GetString("4482");
				inTitle = LocalizationData.GetString("4326");
				break;
			}
			if (inText != string.Empty)
			{
				MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(new SequentialPopupItem
				{
					seqType = SequentialPopupType.NoMoney,
					dialogText = inText,
					titleText = inTitle
				}, false);
				ResetConsecButtonTapCounter();
			}
		}
	}

	public void ResetConsecButtonTapCounter()
	{
		consecButtonTouchReleaseCount = 0;
	}
}

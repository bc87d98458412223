using System;
using System.Collections.Generic;
using UnityEngine;
using BVModels;

/// <summary>
/// The player being played: gems, stars, experience and level, star gifts, flags and inventory.
/// Loaded from and saved into the save file's PlayerDataObj.
/// </summary>
public class PlayerData : MonoSingleton<PlayerData>
{
	public int gems = 0;
	public int stars = 0;
	public int experience = 0;
	public int level = 1;
	public int starGifts = 0;
	public long playerFlags = 0;
	public string newsVersionSeen = string.Empty;
	public int maxFurniture = 100;

	public List<InventoryItem> inventoryItemList = new List<InventoryItem>();
	public List<PlantPatch> plantPatches = new List<PlantPatch>();

	/// <summary>
	/// Indexed by level number; entry 0 stays null.
	/// </summary>
	public LevelDef[] levelDefs;
	public DigLayerDef[] digLayerDefs;
	public TextMesh[] digLayerLabels;

	// A purchase the player could not afford, offered again once a top-up covers it.
	private Action _retryWhenAffordable;
	private int _retryGems;
	private int _retryStars;

	public int maxBunnies
	{
		get { return (levelDefs != null && level < levelDefs.Length && levelDefs[level] != null) ? levelDefs[level].bunnyCount : 0; }
	}

	public void LoadCharts()
	{
		List<LevelDef> levels = CSVReader<LevelDef>.LoadCSV("LevelChart", ItemData.GetChartText("LevelChart"));
		int maxLevel = 0;
		foreach (LevelDef def in levels)
		{
			maxLevel = Mathf.Max(maxLevel, def.level);
		}
		levelDefs = new LevelDef[maxLevel + 1];
		foreach (LevelDef def in levels)
		{
			levelDefs[def.level] = def;
		}
		string digLayerChart = ItemData.GetChartText("DigLayerChart");
		// Each dig layer row writes its label by layer ID; layers without a label in the scene get
		// an empty slot.
		int rows = digLayerChart.Split('\n').Length;
		if (digLayerLabels == null || digLayerLabels.Length < rows)
		{
			Array.Resize(ref digLayerLabels, rows);
		}
		digLayerDefs = CSVReader<DigLayerDef>.LoadCSV("DigLayerChart", digLayerChart).ToArray();
	}

	/// <summary>
	/// Takes the saved player; a null one starts a new player at level 1.
	/// </summary>
	public void LoadFromSave(PlayerDataObj saved)
	{
		if (levelDefs == null)
		{
			LoadCharts();
		}
		if (saved == null)
		{
			saved = new PlayerDataObj();
		}
		gems = saved.gems;
		stars = saved.stars;
		experience = saved.experience;
		level = Mathf.Max(1, saved.level);
		starGifts = saved.starGifts;
		playerFlags = saved.playerFlags;
		newsVersionSeen = saved.newsVersionSeen;
		inventoryItemList = new List<InventoryItem>();
		foreach (InventoryItemObj obj in saved.inventory.serializableItems)
		{
			InventoryItem item = new InventoryItem();
			item.itemDef = ItemData.instance.GetItemDefWithDefID(obj.defID);
			if (item.itemDef == null)
			{
				Debug.LogWarning("PlayerData: no item def for saved inventory item " + obj.defID);
				continue;
			}
			item.ownedNumber = obj.ownedNumber;
			item.bunnyName = obj.bunnyName;
			item.bunnyEnergy = obj.bunnyEnergy;
			item.bunnyExperience = obj.bunnyExperience;
			item.Init(obj.guid);
			inventoryItemList.Add(item);
		}
		RefreshPlantPatches();
	}

	public void SaveToModel(PlayerDataObj saved)
	{
		saved.gems = gems;
		saved.stars = stars;
		saved.experience = experience;
		saved.level = level;
		saved.starGifts = starGifts;
		saved.playerFlags = playerFlags;
		saved.newsVersionSeen = newsVersionSeen;
		saved.inventory.serializableItems.Clear();
		foreach (InventoryItem item in inventoryItemList)
		{
			InventoryItemObj obj = new InventoryItemObj();
			obj.defID = item.itemDef.defID;
			obj.guid = item.guid;
			obj.ownedNumber = item.ownedNumber;
			obj.bunnyName = item.bunnyName;
			obj.bunnyEnergy = item.bunnyEnergy;
			obj.bunnyExperience = item.bunnyExperience;
			saved.inventory.serializableItems.Add(obj);
		}
	}

	/// <summary>
	/// The plant patches of the zone that the current level has unlocked.
	/// </summary>
	public void RefreshPlantPatches()
	{
		plantPatches = new List<PlantPatch>();
		if (Zone.instance == null || Zone.instance.plantPatchesGroup == null || levelDefs == null || level >= levelDefs.Length || levelDefs[level] == null)
		{
			return;
		}
		foreach (Transform t in Zone.instance.plantPatchesGroup)
		{
			PlantPatch patch = t.GetComponent<PlantPatch>();
			if (patch != null && Array.IndexOf(levelDefs[level].patchesUnlocked, patch.worldID) >= 0)
			{
				plantPatches.Add(patch);
			}
		}
	}

	public void UpdatePlayerUI()
	{
		if (HUD_TopBar.instance != null)
		{
			HUD_TopBar.instance.UpdatePlayerUI();
		}
	}

	public void AddGems(int inGems, bool useCounter = false, float counterDelay = 0f)
	{
		gems += inGems;
		if (useCounter && HUD_TopBar.instance != null)
		{
			HUD_TopBar.instance.setGemCounter(inGems, counterDelay);
		}
		UpdatePlayerUI();
		CheckRetryWhenAffordable();
	}

	public void AddGemsWithText(int inGems, Vector3 position, bool useCounter = false, float counterDelay = 0f)
	{
		ShowFloatingText("+" + inGems, position);
		AddGems(inGems, useCounter, counterDelay);
	}

	public void SubtractGemsWithText(int inGems, Vector3 position)
	{
		ShowFloatingText("-" + inGems, position);
		gems -= inGems;
		UpdatePlayerUI();
	}

	public void AddStars(int inStars, bool useCounter = false, float counterDelay = 0f)
	{
		stars += inStars;
		if (useCounter && HUD_TopBar.instance != null)
		{
			HUD_TopBar.instance.setStarCounter(inStars, counterDelay);
		}
		UpdatePlayerUI();
		CheckRetryWhenAffordable();
	}

	public void SubtractStars(int inStars)
	{
		stars -= inStars;
		UpdatePlayerUI();
	}

	public void AddStarGifts(int inStarGifts)
	{
		starGifts += inStarGifts;
		UpdatePlayerUI();
	}

	/// <summary>
	/// Total experience a player needs to reach inLevel.
	/// </summary>
	public int GetExperienceNeededForLevel(int inLevel)
	{
		if (levelDefs == null || inLevel >= levelDefs.Length || levelDefs[inLevel] == null)
		{
			return experience;
		}
		return levelDefs[inLevel].requiredExperience;
	}

	/// <summary>
	/// Adds experience and recomputes the level from it: up every level it reaches, each new level
	/// queuing its level-up popup when showLevelUp is set, or down below a level it no longer reaches.
	/// </summary>
	public void AddExperience(int inExperience, bool showLevelUp)
	{
		experience += inExperience;
		while (levelDefs != null && level > 1 && level < levelDefs.Length && levelDefs[level] != null && experience < levelDefs[level].requiredExperience)
		{
			level--;
			Debug.Log("PlayerData: level down to " + level);
			RefreshPlantPatches();
		}
		while (levelDefs != null && level + 1 < levelDefs.Length && levelDefs[level + 1] != null && experience >= levelDefs[level + 1].requiredExperience)
		{
			level++;
			Debug.Log("PlayerData: level up to " + level);
			if (showLevelUp)
			{
				MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(new SequentialPopupItem { seqType = SequentialPopupType.LevelUp, value = level });
			}
			RefreshPlantPatches();
			// The patches the new level unlocks open now, as they do at the den's load.
			foreach (PlantPatch patch in plantPatches) patch.RemoveOvergrowth();
		}
		UpdatePlayerUI();
	}

	public void AddExperienceWithText(int inExperience, Vector3 position)
	{
		ShowFloatingText("+" + inExperience + " XP", position);
		AddExperience(inExperience, true);
	}

	private void ShowFloatingText(string text, Vector3 position)
	{
		GameObject prefab = Resources.Load("FloatingText") as GameObject;
		if (prefab == null)
		{
			return;
		}
		GameObject inst = (GameObject)Instantiate(prefab, position, Quaternion.identity);
		FloatingText floatingText = inst.GetComponent<FloatingText>();
		if (floatingText != null && floatingText.spriteFont != null)
		{
			floatingText.spriteFont.text = text;
		}
	}

	public InventoryItem GetInventoryItem(string inDefID)
	{
		foreach (InventoryItem item in inventoryItemList)
		{
			if (item.itemDef != null && item.itemDef.defID == inDefID)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Plants stack in one entry with a count; everything else is one entry each.
	/// </summary>
	public InventoryItem AddInventoryItemWithDefID(string inDefID, bool updateUI, int inGuid = -1)
	{
		InventoryItemDef itemDef = ItemData.instance.GetItemDefWithDefID(inDefID);
		if (itemDef == null)
		{
			Debug.LogError("PlayerData: cannot find item def " + inDefID);
			return null;
		}
		InventoryItem item = null;
		if (itemDef.itemType == InventoryType.Plant)
		{
			item = GetInventoryItem(inDefID);
		}
		if (item != null)
		{
			item.ownedNumber++;
		}
		else
		{
			item = new InventoryItem();
			item.itemDef = itemDef;
			item.ownedNumber = 1;
			item.Init(inGuid);
			inventoryItemList.Add(item);
		}
		if (updateUI)
		{
			Popup_ModeBar_Inventory.UpdateButtonUIs();
		}
		return item;
	}

	public void RemoveInventoryItem(InventoryItem inItem, bool updateUI)
	{
		if (inItem == null)
		{
			return;
		}
		if (inItem.ownedNumber > 1)
		{
			inItem.ownedNumber--;
		}
		else
		{
			inventoryItemList.Remove(inItem);
		}
		if (updateUI)
		{
			Popup_ModeBar_Inventory.UpdateButtonUIs();
		}
	}

	public void GiveAllInventory()
	{
		foreach (InventoryItemDef[] defs in new InventoryItemDef[][] { ItemData.instance.furnitureDefs, ItemData.instance.decorationDefs, ItemData.instance.veggieDefs, ItemData.instance.seedDefs })
		{
			foreach (InventoryItemDef def in defs)
			{
				AddInventoryItemWithDefID(def.defID, false);
			}
		}
		Popup_ModeBar_Inventory.UpdateButtonUIs();
	}

	/// <summary>
	/// One star for every started minute of time left.
	/// </summary>
	public int CalculateStarCost(double timeLeft)
	{
		return Mathf.Max(1, (int)Math.Ceiling(timeLeft / 60.0));
	}

	/// <summary>
	/// Whether the gems and stars cover the item's price plus the extra amounts. When they don't
	/// and showPopup is set the player is told, and onAffordable runs once a top-up covers it.
	/// </summary>
	public bool CanAfford(InventoryItemDef itemDef, bool showPopup, int extraGems = 0, int extraStars = 0, Action onAffordable = null)
	{
		int needGems = extraGems + (itemDef != null ? GetGemCost(itemDef) : 0);
		int needStars = extraStars + (itemDef != null ? GetStarCost(itemDef) : 0);
		if (gems >= needGems && stars >= needStars)
		{
			return true;
		}
		if (showPopup)
		{
			_retryWhenAffordable = onAffordable;
			_retryGems = needGems;
			_retryStars = needStars;
			MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(new SequentialPopupItem
			{
				seqType = SequentialPopupType.NoMoney,
				dialogText = LocalizationData.GetString(LocalizationDefIds.C_ERROR_CANT_AFFORD),
				titleText = LocalizationData.GetString(LocalizationDefIds.C_HELP_TITLE)
			});
		}
		return false;
	}

	/// <summary>
	/// The price the store shows: an item on sale (saleStatus 2) costs its saleCost in place of its
	/// star price, or of its gem price when it has none.
	/// </summary>
	private int GetGemCost(InventoryItemDef itemDef)
	{
		return (itemDef.saleStatus == (int)eSaleStatus.SALE && itemDef.storeStarCost <= 0) ? itemDef.saleCost : itemDef.storeCost;
	}

	private int GetStarCost(InventoryItemDef itemDef)
	{
		return (itemDef.saleStatus == (int)eSaleStatus.SALE && itemDef.storeStarCost > 0) ? itemDef.saleCost : itemDef.storeStarCost;
	}

	private void CheckRetryWhenAffordable()
	{
		if (_retryWhenAffordable != null && gems >= _retryGems && stars >= _retryStars)
		{
			Action retry = _retryWhenAffordable;
			_retryWhenAffordable = null;
			retry();
		}
	}

	/// <summary>
	/// Star store items are bought with real money; anything else is paid in gems and stars and
	/// goes to the inventory.
	/// </summary>
	public void BuyItem(InventoryItemDef itemDef, Action<bool> onPurchaseComplete)
	{
		if (itemDef.itemType == InventoryType.StarStore)
		{
			MonoSingleton<UnibillControl>.instance.PurchaseProduct(itemDef.starAppleID, onPurchaseComplete);
			return;
		}
		if (!CanAfford(itemDef, true))
		{
			if (onPurchaseComplete != null)
			{
				onPurchaseComplete(false);
			}
			return;
		}
		int gemCost = GetGemCost(itemDef);
		int starCost = GetStarCost(itemDef);
		gems -= gemCost;
		stars -= starCost;
		LogCurrencySourceId sourceId = itemDef.itemType == InventoryType.Bunny ? LogCurrencySourceId.Bunny : itemDef.itemType == InventoryType.SeedPacket ? LogCurrencySourceId.Seed : itemDef.itemType == InventoryType.Plant ? LogCurrencySourceId.Food : LogCurrencySourceId.Furniture;
		LoggingControl.logCurrencyAction(starCost > 0 ? LogCurrencyType.Stars : LogCurrencyType.Gems, -(starCost > 0 ? starCost : gemCost), starCost > 0 ? stars : gems, LogCurrencySourceType.Store, sourceId, itemDef.defID);
		InventoryItem item = AddInventoryItemWithDefID(itemDef.defID, true);
		if (itemDef.itemType == InventoryType.Bunny)
		{
			// A bought pet is named as a spawned one is (BunnySpawner), starts with full energy, as a
			// hatched one does, and its species counts as owned in the pet collection.
			item.bunnyName = BreedData.instance.GetSpeciesDefWithID(itemDef.bunnySpeciesID).GetRandomName();
			item.bunnyEnergy = 10f;
			CountData.instance.IncrementCount(itemDef.bunnySpeciesID, CountType.BunnyOwned, 1);
		}
		MonoSingleton<QuestData>.instance.IncrementQuestWithID(itemDef.storeBuyQuest);
		UpdatePlayerUI();
		if (onPurchaseComplete != null)
		{
			onPurchaseComplete(true);
		}
	}

	public void SetPlayerFlag(PlayerFlag flag)
	{
		playerFlags |= 1L << (int)flag;
	}

	public bool IsPlayerFlagSet(PlayerFlag flag)
	{
		return (playerFlags & (1L << (int)flag)) != 0;
	}

	public bool HasPutCollectedABug()
	{
		return IsPlayerFlagSet(PlayerFlag.CollectedBug);
	}
}

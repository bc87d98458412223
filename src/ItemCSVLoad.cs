/*
 * Turns one chart row into a new definition registered with ItemData. The common columns (names,
 * costs, level, store flags) are filled for every kind, then a single branch fills the
 * kind-specific fields. Other kinds, such as Furniture, get only the common columns.
 */
using System;
using UnityEngine;

/// <summary>
/// Loads one row of the plant, seed or star store chart; the ItemType column names the kind and
/// only that kind's columns are read.
/// </summary>
[Serializable]
public class ItemCSVLoad : CSVReaderItemBase
{
	public override void LoadEntry()
	{
		// Enum.Parse needs an exact member name; an unknown ItemType throws and no definition is
		// added.
		InventoryType itemType = (InventoryType)Enum.Parse(typeof(InventoryType), LoadString("ItemType"));
		InventoryItemDef itemDef = MonoSingleton<ItemData>.instance.AddNewItemDef(itemType);
		itemDef.collapsed = true;
		itemDef.defName = LoadString("DefName");
		itemDef.name = itemDef.defName;
		itemDef.defID = LoadString("DefID");
		// Display texts hold the localized string, not the reference key.
		itemDef.inGameName = LocalizationData.instance.Get(LoadString("InGameNameLRef"));
		itemDef.description = LocalizationData.instance.Get(LoadString("DescriptionLRef"));
		itemDef.iconName = LoadString("IconName");
		// Some columns are named differently from their fields: GemCost fills storeCost,
		// SellGemValue fills storeSellValue, and Level fills the level required to buy.
		itemDef.storeCost = LoadInt("GemCost");
		itemDef.storeStarCost = LoadInt("StarCost");
		itemDef.saleStatus = LoadInt("SaleStatus");
		itemDef.storeSellValue = LoadInt("SellGemValue");
		itemDef.storeRequiredLevelToBuy = LoadInt("Level");
		itemDef.storeInStore = LoadBool("InStore");

		if (itemType == InventoryType.Plant)
		{
			itemDef.plantGrowthTime = LoadInt("GrowthTime");
			itemDef.plantPickTime = LoadInt("PickTime");
			itemDef.plantBonusTime = LoadInt("BonusTime");
			itemDef.plantGrowingAmount = LoadInt("GrowingAmount");
			itemDef.plantGrowingResource = LoadString("GrowingResource");
			// Dragged from the food bar as the grown plant.
			itemDef.inGamePrefabResource = itemDef.plantGrowingResource;
			itemDef.plantPatchName = LocalizationData.instance.Get(LoadString("PatchNameLRef"));
			itemDef.plantPickExperience = LoadInt("PickExperience");
			itemDef.plantGiveEnergy = LoadInt("GiveEnergy");
			itemDef.plantGiveExperience = LoadInt("GiveExperience");
			itemDef.plantPickQuest = LoadString("PickQuestRef");
			itemDef.plantSellQuest = LoadString("SellQuestRef");
			itemDef.plantFeedQuest = LoadString("FeedQuestRef");
			// Loaded from Resources by the path in ChewFXPrefab; a missing asset, or one that is
			// not a GameObject, leaves null through the as cast.
			itemDef.plantChewFXPrefab = Resources.Load(LoadString("ChewFXPrefab")) as GameObject;
			itemDef.plantStartTransformState.scale = LoadFloat("StartScale");
			itemDef.plantEndTransformState.scale = LoadFloat("EndScale");
		}
		else if (itemType == InventoryType.SeedPacket)
		{
			itemDef.seedPacketPlantID = LoadString("PlantIDRef");
			// Dragged from the seed bar as the seed packet.
			itemDef.inGamePrefabResource = "Plants:SeedPacket";
			itemDef.seedPlantQuest = LoadString("PlantQuestRef");
		}
		else if (itemType == InventoryType.StarStore)
		{
			itemDef.starAppleID = LoadString("AppleID");
			itemDef.starGiveGems = LoadInt("GiveGems");
			itemDef.starGiveStars = LoadInt("GiveStars");
			itemDef.starRealMoneyCost = LoadFloat("RealMoneyCost");
			// Formatted with two decimals in the current culture's number format, so a cost of 5
			// becomes "5.00".
			itemDef.starRealMoneyCurrencyCodePlusCost = itemDef.starRealMoneyCost.ToString("0.00");
		}
	}
}

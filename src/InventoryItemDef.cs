/*
 * Plain serializable record with no behaviour of its own: ItemData keeps these in one array per
 * kind and finds them by defID, by starAppleID for star store offers, and by bunnySpeciesID with
 * bunnyColorID for bunnies.
 */
using System;
using UnityEngine;

/// <summary>
/// Definition of one item the player can own: a bunny, furniture, decoration, plant, seed packet
/// or star store offer. Each kind fills its own group of fields; "-1" in a quest or ID field means
/// none.
/// </summary>
[Serializable]
public class InventoryItemDef
{
	public bool collapsed;
	/// <summary>
	/// Set by ItemData.AddNewItemDef to the kind whose array the def is appended to, so it always
	/// matches that array.
	/// </summary>
	public InventoryType itemType;
	public string name = string.Empty;
	public string defName = "-1";
	/// <summary>
	/// Key of ItemData.GetItemDefWithDefID, which scans bunnies, furniture, decorations, plants,
	/// seeds, then star store, so when two kinds share an ID the earlier kind's def is returned and
	/// cached.
	/// </summary>
	public string defID = "-1";
	public string inGameName = string.Empty;
	public string description = string.Empty;
	public string iconName = string.Empty;
	public string iconNameSil = string.Empty;
	public exAtlas iconAtlas;
	public string inGamePrefabResource = string.Empty;
	public GameObject inGamePrefab;

	// store
	public int storeCost;
	public int storeStarCost;
	public int storeSellValue;
	public int storeRequiredLevelToBuy;
	public bool storeInStore;
	public bool storeCanOnlyBuyOnce;
	public string storeBuyQuest = "-1";
	public string storeGroupName = "-1";
	public int saleStatus;
	public int saleCost;

	// bunny
	public string bunnySpeciesID = "-1";
	/// <summary>
	/// Matched together with bunnySpeciesID; when no def of the species has this colour, the
	/// species' first def in bunnyDefs is used instead.
	/// </summary>
	public int bunnyColorID;

	// furniture
	public string furnitureSetName = "-1";
	/// <summary>
	/// The value "-1" makes ItemData.GetFurnitureColorDefWithID return null without logging an
	/// error; any other unknown ID returns null and logs one.
	/// </summary>
	public string furnitureColorID = "-1";
	public FurnitureColorDef furnitureColorDef;
	public string furnitureAudioDrop = "-1";
	public string furnitureInteractionType = "-1";
	public float furnitureEnergyUsedPerMinute;
	public float furnitureEnergyGainedPerMinute;
	public int furnitureGemsGainedPerMinute;
	public int furnitureGemsMax;
	public string furniturePlaceQuest = "-1";
	public string furnitureInteractQuest = "-1";

	// decoration
	public DecorationType decorationType;
	public Material decorationMat;
	public Material decorationMat2;
	public string decorationQuest = "-1";

	// plant (times in seconds)
	public int plantGrowthTime;
	public int plantPickTime;
	public int plantBonusTime;
	public int plantGrowingAmount;
	public string plantGrowingResource = string.Empty;
	public string plantPatchName = string.Empty;
	public int plantPickExperience;
	public int plantGiveEnergy;
	public int plantGiveExperience;
	public string plantPickQuest = "-1";
	public string plantSellQuest = "-1";
	public string plantFeedQuest = "-1";
	public GameObject plantChewFXPrefab;
	/// <summary>
	/// Both transform states start as new objects, so a def created through AddNewItemDef never
	/// holds null here.
	/// </summary>
	public PlantTransformState plantStartTransformState = new PlantTransformState();
	public PlantTransformState plantEndTransformState = new PlantTransformState();

	// seed packet
	public string seedPacketPlantID = "-1";
	public string seedPlantQuest = "-1";

	// star store
	public string starAppleID = string.Empty;
	public int starGiveGems = -1;
	public int starGiveStars = -1;
	public float starRealMoneyCost;
	public string starCurrencyCode = string.Empty;
	public string starRealMoneyCurrencyCodePlusCost = string.Empty;
}

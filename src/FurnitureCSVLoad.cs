/*
 * Builds a furniture inventory definition from one CSV row: LoadEntry registers a new Furniture
 * def with the ItemData singleton, then fills display text, store pricing, prefab, color, audio,
 * energy and gem rates, and quest references. Name and description are fetched through
 * LocalizationData from keys in the row, and the color def is looked up in ItemData by the loaded
 * color ID, so both sources are read during this call.
 */
using UnityEngine;

[System.Serializable]
public class FurnitureCSVLoad : CSVReaderItemBase
{
	public FurnitureCSVLoad ()
	{
	}

	public override void LoadEntry ()
	{
		
		InventoryItemDef furnitureDef = MonoSingleton<ItemData>.instance.AddNewItemDef (InventoryType.Furniture);
		furnitureDef.collapsed = true;
		


		// defaults
		// in game name and description
		furnitureDef.defName = LoadString ("DefName");
		furnitureDef.name = furnitureDef.defName;
		furnitureDef.defID 				= LoadString ("DefID");
		// The row holds localization keys, not text; the text is resolved here at load time, so
		// what is stored is the text in place when this runs.
		furnitureDef.inGameName         = LocalizationData.instance.Get (LoadString ("InGameNameLRef"));
		furnitureDef.description        = LocalizationData.instance.Get (LoadString ("DescriptionLRef"));
		furnitureDef.iconName           = LoadString ("IconName");
		furnitureDef.storeGroupName     = LoadString ("ColorGroupName");

		// game stats for decoratable
		furnitureDef.storeCost            	    = LoadInt ("GemCost");
		furnitureDef.storeStarCost				= LoadInt("StarCost");
		furnitureDef.saleStatus 				= LoadInt("SaleStatus");
		furnitureDef.saleCost 					= LoadInt("OnSale");
		furnitureDef.storeSellValue       	    = LoadInt ("SellGemValue");
        // A SellGemValue of -1 means half the gem cost, truncated by integer division: a cost of
        // 15 gives 7.
        if (furnitureDef.storeSellValue == -1)
        {
            furnitureDef.storeSellValue = furnitureDef.storeCost / 2;
        }
		furnitureDef.storeRequiredLevelToBuy   = LoadInt ("Level");		
		furnitureDef.storeInStore          	= LoadBool ("InStore");
		furnitureDef.storeCanOnlyBuyOnce   	= LoadBool ("CanOnlyBuyOnce");
		furnitureDef.storeBuyQuest			    = LoadString ("BuyQuestRef");
		furnitureDef.iconAtlas               	= MonoSingleton<ItemData>.instance.atlases[1];
		// The resource path is "Furniture:" plus the column value, so "Chair" becomes
		// "Furniture:Chair".
		furnitureDef.inGamePrefabResource		= "Furniture:" + LoadString ("InGamePrefab");	
		furnitureDef.furnitureSetName        	= LoadString ("SetName");            
		furnitureDef.furnitureColorID        	= LoadString ("ColorIDRef");   
		// furnitureColorID has to be assigned on the line above first, because this lookup reads
		// it.
		furnitureDef.furnitureColorDef        	= MonoSingleton<ItemData>.instance.GetFurnitureColorDefWithID (furnitureDef.furnitureColorID);   
		furnitureDef.furnitureAudioDrop         = LoadString ("AudioDrop");
		furnitureDef.furnitureInteractionType   = LoadString ("InteractionType");
		furnitureDef.furnitureEnergyUsedPerMinute       = LoadFloat ("EnergyUsedPerMinute");
		furnitureDef.furnitureEnergyGainedPerMinute     = LoadFloat ("EnergyGainedPerMinute");
		furnitureDef.furnitureGemsGainedPerMinute       = LoadInt ("GemsGainedPerMinute");
		furnitureDef.furnitureGemsMax       			= LoadInt ("GemMax");	

		furnitureDef.furniturePlaceQuest 				= LoadString ("PlaceQuestRef");	
		furnitureDef.furnitureInteractQuest				= LoadString ("InteractQuestRef");	
		
	}
}

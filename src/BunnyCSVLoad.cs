/*
 * Turns one CSV row into a bunny inventory definition: LoadEntry registers a new Bunny item def
 * with the ItemData singleton, then fills its name, icon, store pricing and species and color
 * fields from the row's columns through the base class's LoadString, LoadInt and LoadBool readers.
 */
using UnityEngine;

[System.Serializable]
public class BunnyCSVLoad : CSVReaderItemBase
{
	public BunnyCSVLoad()
	{
	}

	public override void LoadEntry ()
	{
		
		InventoryItemDef bunny = MonoSingleton<ItemData>.instance.AddNewItemDef (InventoryType.Bunny);
		bunny.collapsed = true;
		// defaults
		bunny.defName = LoadString ("DefName");
		bunny.name         = bunny.defName;
		bunny.defID        = LoadString ("DefID");
		// The name becomes "Bunny" plus the DefID, replacing the DefName value set above; a DefID
		// of "7" gives "Bunny7".
		bunny.name         = "Bunny" + bunny.defID;

		bunny.iconName    = LoadString ("IconName");
		bunny.iconNameSil = bunny.iconName + "_sil";
		bunny.iconAtlas   = MonoSingleton<ItemData>.instance.atlases [4];
		
		bunny.inGamePrefabResource  = "Bunnies:Bunny_1";	

		// game stats for decoratable
		bunny.storeCost            	    = LoadInt ("GemCost");
		bunny.storeStarCost				= LoadInt("StarCost");
		bunny.saleStatus 				= LoadInt("SaleStatus");
		bunny.saleCost 					= LoadInt("OnSale");
		bunny.storeSellValue       	    = LoadInt ("SellGemValue");
        // A SellGemValue of -1 means half the gem cost, truncated by integer division: a cost of
        // 25 gives 12.
        if (bunny.storeSellValue == -1)
        {
            bunny.storeSellValue = bunny.storeCost / 2;
        }
		bunny.storeRequiredLevelToBuy   = LoadInt ("Level");		
		bunny.storeInStore          	= LoadBool ("InStore");
		bunny.storeCanOnlyBuyOnce   	= LoadBool ("CanOnlyBuyOnce");
		bunny.storeBuyQuest			    = LoadString ("BuyQuestRef");	



        //bunnies
        bunny.bunnySpeciesID           = LoadString ("SpeciesIDRef");
        bunny.bunnyColorID             = LoadInt ("ColorID");

        // The static BreedData.instance is looked up again by a scene search on every bunny row
        // loaded.
        BreedData.instance = (BreedData) GameObject.FindObjectOfType(typeof(BreedData));

	}
}

/*
 * Builds a decoration item definition from the current CSV row: it gets a new Decoration def from
 * ItemData, copies name, ID, cost and store fields from named columns, looks up localized text,
 * and attaches a shared icon atlas and in-game prefab. The DecorationType column then decides
 * which material columns are read: Pipe items take a visible and a hidden material, while
 * Wallpaper and Floor items take a single material.
 */
using System;
using UnityEngine;

[Serializable]
public class DecorationCSVLoad : CSVReaderItemBase
{
    public override void LoadEntry()
    {
        InventoryItemDef inventoryItemDef = MonoSingleton<ItemData>.instance.AddNewItemDef(InventoryType.Decoration);
        inventoryItemDef.collapsed = true;
        inventoryItemDef.defName = LoadString("DefName");
        // The def's name is kept the same as its DefName.
        inventoryItemDef.name = inventoryItemDef.defName;
        inventoryItemDef.defID = LoadString("DefID");
        // The LRef columns hold localization keys, and the text is resolved here at load time, so
        // it is in whichever language LocalizationData holds when this runs.
        inventoryItemDef.inGameName = LocalizationData.instance.Get(LoadString("InGameNameLRef"));
        inventoryItemDef.description = LocalizationData.instance.Get(LoadString("DescriptionLRef"));
        inventoryItemDef.iconName = LoadString("IconName");
        inventoryItemDef.storeCost = LoadInt("GemCost");
        inventoryItemDef.saleStatus = LoadInt("SaleStatus");
        inventoryItemDef.storeInStore = LoadBool("InStore");
        inventoryItemDef.storeRequiredLevelToBuy = LoadInt("Level");
        // Every decoration gets the same atlas entry and in-game prefab from ItemData, whatever
        // its type.
        inventoryItemDef.iconAtlas = MonoSingleton<ItemData>.instance.atlases[3];
        inventoryItemDef.inGamePrefab = MonoSingleton<ItemData>.instance.decorationInGamePrefab;
        inventoryItemDef.decorationQuest = LoadString("DecorateQuestRef");
        // Enum.Parse is case-sensitive and throws if the column text matches no DecorationType
        // name, which stops loading of this entry.
        inventoryItemDef.decorationType = (DecorationType)Enum.Parse(typeof(DecorationType), LoadString("DecorationType"));
        if (inventoryItemDef.decorationType == DecorationType.Pipe)
        {
            // "-1" means no material, and the field is then left as it was; otherwise the name
            // gets a "Decorations:" prefix, so "Oak" would be looked up as "Decorations:Oak".
            string materialName = LoadString("PipeMaterial");
            if (materialName != "-1")
            {
                inventoryItemDef.decorationMat = MonoSingleton<MaterialManager>.instance.GetMaterialWithID("Decorations:" + materialName);
            }
            // The hidden pipe material goes into a separate field, decorationMat2.
            materialName = LoadString("PipeMaterialHidden");
            if (materialName != "-1")
            {
                inventoryItemDef.decorationMat2 = MonoSingleton<MaterialManager>.instance.GetMaterialWithID("Decorations:" + materialName);
            }
        }
        else if (inventoryItemDef.decorationType == DecorationType.Wallpaper || inventoryItemDef.decorationType == DecorationType.Floor)
        {
            string materialName = LoadString("FloorMaterial");
            if (materialName != "-1")
            {
                inventoryItemDef.decorationMat = MonoSingleton<MaterialManager>.instance.GetMaterialWithID("Decorations:" + materialName);
            }
            // Both columns write decorationMat, so if both are set, the WallPaperMaterial value
            // replaces the FloorMaterial value.
            materialName = LoadString("WallPaperMaterial");
            if (materialName != "-1")
            {
                inventoryItemDef.decorationMat = MonoSingleton<MaterialManager>.instance.GetMaterialWithID("Decorations:" + materialName);
            }
        }
    }
}

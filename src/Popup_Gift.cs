/*
 * Shows a gift's description and icon. Show resolves giftDef's item ID to an item definition.
 * UpdateUI then loads that item's icon tinted by its furniture colour, or a stars or gems icon
 * when the gift carries no item.
 */
using UnityEngine;

public class Popup_Gift : Popup
{
	public TextureLoader iconLoader;
	public GiftDef giftDef;
	public TextMesh labelGiftDescription;
	
	private InventoryItemDef itemDef;
	
    // Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	public override void Show(){
		base.Show();
        MonoSingletonNoCreate<AudioManager>.instance.SetMusicDuckTime(4.5f);
		string itemDefID = giftDef.GetGiftID();
		// "-1" marks a gift with no item. itemDef is reset to null so that an item from a previous
		// show is not displayed.
		if (itemDefID != "-1") {
			itemDef = MonoSingleton<ItemData>.instance.GetItemDefWithDefID(itemDefID);
		}
		else {
			itemDef = null;
		}
		
		UpdateUI();
	}

	public override void UpdateUI(){
		labelGiftDescription.text = giftDef.description;
		
		if (itemDef != null) {
            if (itemDef.furnitureColorDef != null) {
                FurnitureColorDef furnitureColorDef = itemDef.furnitureColorDef;
                iconLoader.useColor = furnitureColorDef.color;
            } else {
                iconLoader.useColor = Color.white;
            }
            // Item icons use a tinted mask shader with a separate _alpha texture. Items without a
            // furniture colour are tinted white.
            iconLoader.useShader = Shader.Find("SBI Mobile/Transparent/Diffuse (Alpha) (Mask Color Tint)");
            iconLoader.SetTextureAndReload(itemDef.iconName, itemDef.iconName + "_alpha");
		} else {
            // Stars take priority when both stars and gems are set. If neither is set, no texture
            // is loaded and only the shader changes.
            if (giftDef.giveStars > 0) {
                iconLoader.SetTextureAndReload("icn_shop_item_stars", string.Empty);
            } else if (giftDef.giveGems > 0) {
                iconLoader.SetTextureAndReload("icn_shop_item_gems", string.Empty);
            }
            iconLoader.useShader = Shader.Find("ex2D/Alpha Blended");
		}
    }
}

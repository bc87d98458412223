/*
 * Paint selection entry gated by the player's level: at or above storeRequiredLevelToBuy, UpdateUI
 * shows the price; below it, UpdateUI shows a faded icon and a level label. TouchRelease plays the
 * buy sound and passes to the base release only when that same level check passes.
 */
using UnityEngine;

public class Button_PaintSelectItem : Button_RubberBandBase {

	[HideInInspector] public InventoryItemDef itemDef;
	
	public GameObject groupPrice;
	public GameObject groupLevel;
	public TextMesh labelPrice;
	public TextMesh labelLevel;

	public override bool TouchRelease(){
		if(this.itemDef.storeRequiredLevelToBuy <= PlayerData.instance.level){
			AudioManager.PlaySound("bv_buyButton");
			base.TouchRelease();
		}
		return true;
	}
	
	public override void UpdateUI(){
		if(this.itemDef == null){
			return;
		}
		
		if(this.itemDef.storeRequiredLevelToBuy <= PlayerData.instance.level){
			this.icon.color = new Color(1, 1, 1, 1);
			this.groupPrice.SetActiveRecursively(true);
			this.groupLevel.SetActiveRecursively(false);
			this.labelPrice.text = this.itemDef.storeCost.ToString();
		}else{
			// An alpha of 0.3 dims the icon of a locked item.
			this.icon.color = new Color(1, 1, 1, 0.3f);
			this.groupPrice.SetActiveRecursively(false);
			this.groupLevel.SetActiveRecursively(true);
			this.labelLevel.text =  LocalizationData.GetString("4191") + " " + this.itemDef.storeRequiredLevelToBuy;
		}
	}
	
}

/*
 * Store list entry for one InventoryItemDef, in buy mode or sell mode. UpdateUI loads the icon
 * into a material owned by this button once, guarded by iconSet, and then refreshes the name,
 * price, lock, sale, owned and energy displays. ReleaseMemory undoes that load; it runs on disable
 * and before each refresh in OnSpawned, so a pooled button reloads the icon for whatever item it
 * now holds. ButtonRelease hands the item, sell item and mode to the buy popup. UpdateUI also
 * writes display names back into itemDef.inGameName for star-store and bunny items.
 */
using UnityEngine;

public class Button_Store : Button_RubberBandBase {
	
	/// <summary>
	/// Nearly every member reads itemDef; sellItem is read for bunnies in sell mode.
	/// </summary>
	public InventoryItemDef itemDef;
	public InventoryItem sellItem;
	
	public Bonus_Amount_Icon bonusAmountIcon;
	public exSpriteBorder spriteBG;
	public GameObject groupStarBurst;
	public TextMesh labelName;
	public TextMesh bonusAmountName;
	public TextMesh bonusAmountType;
	public TextMesh labelPrice;
	public GameObject iconGem;
	public GameObject iconCash;
	public GameObject iconStar;
	public GameObject iconSale;
	public GameObject iconNew;
	public GameObject iconClearance;
	public GameObject iconBonus;
	public TextureLoader iconHabitatLoader;
	public exSprite iconInteractMoney;
	public exSprite iconInteractEnergy;
	public GameObject groupOwnedNumber;
	public TextMesh labelOwnedNumber;
	public GameObject groupEnergy;
	public TextMesh labelEnergy;
	public GameObject groupLevelLock;
	public TextMesh labelLevelLock;
	public exSprite iconLevelLock;
	/// <summary>
	/// Sell mode shows the sell value with the gem icon, skips the level lock, and lets a bunny
	/// show its own name.
	/// </summary>
	public bool sellMode;
	public GameObject iconQuad;
	
	/// <summary>
	/// When true, iconMat, iconTexture and iconMaskTexture belong to the current item and must be
	/// released before a different item is loaded.
	/// </summary>
	private bool iconSet;
	private Material iconMat;
	private Texture2D iconTexture;
	private Texture2D iconMaskTexture;
	
	public void OnSpawned(){
		// Releasing first forces the UpdateUI that follows to load the new item's icon instead of
		// keeping the previous one.
		this.ReleaseMemory();
		this.UpdateUI();
	}
	
	/// <summary>
	/// The level must be reached first. Star-priced items are then compared on stars and all others
	/// on gems against storeCost. For example, storeStarCost 0, storeCost 50 and 40 gems gives
	/// false.
	/// </summary>
	public bool CanBuy(){
		if(PlayerData.instance.level >= this.itemDef.storeRequiredLevelToBuy){
			if(this.itemDef.storeStarCost > 0){
				if(PlayerData.instance.stars >= this.itemDef.storeStarCost){
					return true;
				}
			}else{
				if(PlayerData.instance.gems >= this.itemDef.storeCost){
					return true;
				}
			}
		}
		return false;
	}
	
	
	public override void ButtonRelease(string inAction){
		
		bool okayToShow = true;
		
		// Only bunnies are held back by level; other item types open the popup regardless.
		if(this.itemDef.itemType == InventoryType.Bunny){
			if(PlayerData.instance.level < this.itemDef.storeRequiredLevelToBuy){
				okayToShow = false;
			}
		}
		
		// A non-normal sale status overrides the bunny level check, so a locked bunny that is new
		// or on sale still opens the popup.
		if(itemDef.saleStatus != (int)eSaleStatus.NORMAL){
			okayToShow = true;
		}
		
		
		if(okayToShow){
			// During the shopping tutorial, only the hearts dance floor opens the popup, and the base
			// release is skipped for all other items.
			if(itemDef.defID != FurnitureDefIds.DANCE_FLOOR_HEARTS){
				if(TutorialManager.instance.IsLearningHowToShop()){
					return;
				}
			}
			Popup_Store_Buy_Item popup = (Popup_Store_Buy_Item)HUDManager.instance.GetPopupPrefabWithName("Store_Buy_Item");
			popup.itemDef = this.itemDef;
			popup.sellItem = this.sellItem;
			popup.sellMode = this.sellMode;
			popup.levelUpMode = false;
			// The popup's analytics path starts from its current store category's URI.
			popup.analyticsURISoFar = popup.popupStoreCategory.analyticsURI;
			HUDManager.instance.ShowPopup("Store_Buy_Item", false, false);
		}
		
		// The base release also runs when okayToShow is false.
		base.ButtonRelease(inAction);
	}
	
	public override void OnDisable () {
		base.OnDisable();
		// The icon resources are freed after the base OnDisable unregisters touch.
		this.ReleaseMemory();
	}
	
	public override void ReleaseMemory(){
		if(!this.iconSet){
			return;
		}
		// Textures are unloaded only when a main texture was loaded; iconSet is reset in every
		// case.
		if(this.iconTexture != null){
			Destroy(this.iconMat);
			// The material was created with new Material in UpdateUI and has to be destroyed
			// explicitly. Clearing sharedMaterial keeps the renderer from pointing at the
			// destroyed material.
			this.iconQuad.GetComponent<Renderer>().sharedMaterial = null;
			
			if(TextureManager.instance != null){
				// Textures are unloaded by name, the same IDs that GetTextureWithID loaded them
				// by.
				TextureManager.instance.UnloadTextureWithID(this.iconTexture.name);
				if(this.iconMaskTexture != null){
					TextureManager.instance.UnloadTextureWithID(this.iconMaskTexture.name);
				}
			}
		}
		this.iconSet = false;
	}
	
	
	public override void UpdateUI () {
		// At a quality level of 0 or below, the icon quad is forced to a scale of 192.
		if(MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel <= 0){
			this.iconQuad.transform.localScale = new Vector3(192, 192, 192);
		}
		
		// The icon is built only if it is not already set and the button is active; an inactive
		// button waits for a later UpdateUI, such as the one from OnEnable.
		if(!this.iconSet && gameObject.activeInHierarchy){
			if(this.itemDef == null){
				Debug.LogError("Itemdef");
			}
		
			if(TextureManager.instance != null){

				// With silhouettes on, a bunny above the player's level uses iconNameSil. The
				// exception is when showNewSaleSilhouette is off and the bunny has a non-normal
				// sale status; then it uses the normal icon. For example, a level 5 player and a
				// bunny needing level 8 with normal sale status gives the silhouette.
				if(HUDManager.instance.useSilhouette && this.itemDef.itemType == InventoryType.Bunny){
					string iconName = this.itemDef.iconName;
					if(PlayerData.instance.level < this.itemDef.storeRequiredLevelToBuy){
						bool showIconSil = true;
						if(!HUDManager.instance.showNewSaleSilhouette){
							if(this.itemDef.saleStatus != (int)eSaleStatus.NORMAL){
								showIconSil = false;
							}
						}
						if(showIconSil){
							iconName = this.itemDef.iconNameSil;
						}
					}
					this.iconTexture = TextureManager.instance.GetTextureWithID(iconName);
				}else{
					this.iconTexture = TextureManager.instance.GetTextureWithID(this.itemDef.iconName);
				}
				// A missing texture leaves iconSet false so the next UpdateUI tries again. This
				// return also skips every label, price and badge update below for this call.
				if(this.iconTexture == null){
					this.iconSet = false;
					return;
				}
				// Every type uses the same mask shader. Furniture takes its "_alpha" texture as
				// the mask, while other types reuse their icon texture, unsilhouetted, as the
				// mask.
				this.iconMat = new Material(Shader.Find("FENSANOR Mobile/Transparent/Diffuse (Alpha) (Mask Color Tint) (Clipping)"));
				
				if(this.itemDef.itemType == InventoryType.Furniture){
					this.iconMaskTexture = TextureManager.instance.GetTextureWithID(this.itemDef.iconName + "_alpha");
				}else{
					this.iconMaskTexture = TextureManager.instance.GetTextureWithID(this.itemDef.iconName);
				}
				
			}
				
			
			this.iconMat.SetTexture("_MainTex", this.iconTexture);
			
			Color maskColor = Color.white;
			// Only furniture with a color definition is tinted; everything else is white.
			if(this.itemDef.itemType == InventoryType.Furniture){
				if(this.itemDef.furnitureColorDef != null){
					maskColor = this.itemDef.furnitureColorDef.color;
				}
			}
			
			this.iconMat.SetTexture("_MaskTex", this.iconMaskTexture);
			this.iconMat.SetColor("_Color", maskColor);
			
			
			// The material set here is this button's own instance, which is what lets
			// ReleaseMemory destroy it.
			this.iconQuad.GetComponent<Renderer>().sharedMaterial = iconMat;
			
			this.iconSet = true;
		}//end !inSet
		
		
		// Any value other than -1 counts as producing. Gem production wins, so furniture with both
		// values set shows only the money icon.
		if(this.itemDef.itemType == InventoryType.Furniture && this.itemDef.furnitureGemsGainedPerMinute != -1){
			this.iconInteractMoney.gameObject.SetActive(true);
			this.iconInteractEnergy.gameObject.SetActive(false);
		}else if(this.itemDef.itemType == InventoryType.Furniture && this.itemDef.furnitureEnergyGainedPerMinute != -1){
			this.iconInteractMoney.gameObject.SetActive(false);
			this.iconInteractEnergy.gameObject.SetActive(true);
		}else{
			this.iconInteractMoney.gameObject.SetActive(false);
			this.iconInteractEnergy.gameObject.SetActive(false);
		}
		
		
	
		
		// The display name is built from starGiveStars, or from starGiveGems when starGiveStars is
		// -1. For example, 500 stars gives "500 " followed by the localized word. It is written
		// into the shared itemDef.
		if(this.itemDef.itemType == InventoryType.StarStore){
			if(this.itemDef.starGiveStars != -1){
				this.itemDef.inGameName = this.itemDef.starGiveStars.ToString("N0") + " " + LocalizationData.GetString("4238");
			}else{
				this.itemDef.inGameName = this.itemDef.starGiveGems.ToString("N0") + " " + LocalizationData.GetString("4180");
			}
		}
		
		if(this.itemDef.itemType == InventoryType.Bunny){
			// A bunny's name is replaced with its species' store name on every refresh.
			this.itemDef.inGameName = BreedData.instance.GetSpeciesDefWithID(this.itemDef.bunnySpeciesID).storeName;
		}
			
		
		// In sell mode a bunny shows its own name, falling back to the species store name when
		// that is empty. When neither this branch nor the silhouette branch applies, labelName
		// shows the item's in-game name.
		if(this.itemDef.itemType == InventoryType.Bunny && this.sellMode){
			if(this.sellItem.bunnyName == string.Empty){
				this.labelName.text = this.itemDef.inGameName;
			}else{
				this.labelName.text = this.sellItem.bunnyName;
			}
		}else if(HUDManager.instance.useSilhouette){
			if(PlayerData.instance.level < this.itemDef.storeRequiredLevelToBuy && this.itemDef.itemType == InventoryType.Bunny){
				this.labelName.text = "??????";
				
				if(!HUDManager.instance.showNewSaleSilhouette){
					if(this.itemDef.saleStatus != (int)eSaleStatus.NORMAL){
						this.labelName.text = this.itemDef.inGameName;
					}
				}
			}else{
				this.labelName.text = this.itemDef.inGameName;
			}
		}else{
			this.labelName.text = this.itemDef.inGameName;
		}
		
		
		
		if(this.itemDef.itemType == InventoryType.Bunny){
			this.iconHabitatLoader.gameObject.SetActive(true);
			HabitatDef habitat = BreedData.instance.GetHabitatDefWithID(BreedData.instance.GetSpeciesDefWithID(this.itemDef.bunnySpeciesID).habitatID);
			this.iconHabitatLoader.SetTextureAndReload(habitat.iconName, string.Empty);
		}else{
			this.iconHabitatLoader.gameObject.SetActive(false);
		}

		
		
		
		// The level lock applies only in buy mode; it hides all currency icons and the price.
		if(PlayerData.instance.level < this.itemDef.storeRequiredLevelToBuy && !sellMode){
			this.iconGem.SetActive(false);
			this.iconStar.SetActive(false);
			this.iconCash.SetActive(false);
			this.groupLevelLock.SetActive(true);
			this.labelLevelLock.text = LocalizationData.GetString("4174") + " " + itemDef.storeRequiredLevelToBuy.ToString();
			
			// The icon and label are centered as a pair: width is icon width + 12 + label width,
			// the icon goes to -width/2 and the label to +width/2. For example, 30 + 12 + 58 = 100
			// puts them at -50 and +50.
			float fullWidth = iconLevelLock.boundingRect.width + 12 + labelLevelLock.GetComponent<Renderer>().bounds.size.x;
			
			this.iconLevelLock.transform.localPosition = new Vector3(-fullWidth/2, this.iconLevelLock.transform.localPosition.y, this.iconLevelLock.transform.localPosition.z);
			this.labelLevelLock.transform.localPosition = new Vector3(fullWidth/2, this.labelLevelLock.transform.localPosition.y, this.labelLevelLock.transform.localPosition.z);
			
			this.labelPrice.gameObject.SetActive(false);
		}else{
			this.groupLevelLock.SetActive(false);
			this.labelPrice.gameObject.SetActive(true);
			
			exSprite currencyIcon = null;
			
			if(this.itemDef.itemType == InventoryType.StarStore){
				this.iconGem.SetActive(false);
				this.iconStar.SetActive(false);
				this.iconCash.SetActive(true);
				currencyIcon = this.iconCash.GetComponent<exSprite>();
				// Star-store items show a real-money price string with the cash icon.
				this.labelPrice.text = this.itemDef.starRealMoneyCurrencyCodePlusCost;
			}else if(this.itemDef.storeStarCost > 0 && !sellMode){
				this.iconGem.SetActive(false);
				this.iconStar.SetActive(true);
				this.iconCash.SetActive(false);
				currencyIcon = this.iconStar.GetComponent<exSprite>();
				this.labelPrice.text = this.itemDef.storeStarCost.ToString("N0");
			}else{
				this.iconGem.SetActive(true);
				this.iconStar.SetActive(false);
				this.iconCash.SetActive(false);
				currencyIcon = this.iconGem.GetComponent<exSprite>();
				if(!this.sellMode){
					// A storeCost of 0 or less shows "FREE".
					this.labelPrice.text = (this.itemDef.storeCost > 0) ? this.itemDef.storeCost.ToString("N0") : "FREE";
				}else{
					int sellValue = this.itemDef.storeSellValue;
					if(this.itemDef.itemType == InventoryType.Bunny){
						// A bunny's sell value is scaled by the level derived from its experience.
						int sellBunnyLevel = FSMBunny.GetLevelFromExperienceAmt(this.sellItem.bunnyExperience);
						sellValue = FSMBunny.GetSellValueWithLevel(sellValue, sellBunnyLevel);
					}
					this.labelPrice.text = sellValue.ToString("N0");
				}
					
			}
			
			// The price is laid out as a pair only while its label is active; the chosen currency
			// object must carry an exSprite.
			if(this.labelPrice.gameObject.activeInHierarchy){
				float fullWidth = currencyIcon.boundingRect.width + 12 + this.labelPrice.GetComponent<Renderer>().bounds.size.x;
				
				currencyIcon.transform.localPosition = new Vector3(-fullWidth/2, currencyIcon.transform.localPosition.y, currencyIcon.transform.localPosition.z);
				this.labelPrice.transform.localPosition = new Vector3(fullWidth/2, this.labelPrice.transform.localPosition.y, this.labelPrice.transform.localPosition.z);
			}
		}
		
		
		// ADD OWNED COUNT
		switch(itemDef.itemType){
			// For these five types the owned count is filled from the inventory, defaulting to "0"
			// when the player has none; the group is set inactive in every branch.
			case InventoryType.Plant:
			case InventoryType.Furniture:
			case InventoryType.SeedPacket:
			case InventoryType.Decoration:
			case InventoryType.Bunny:
				this.groupOwnedNumber.SetActive(false);
				InventoryItem iItem = PlayerData.instance.GetInventoryItem(itemDef.defID);
				if(iItem != null){
					this.labelOwnedNumber.text = iItem.ownedNumber.ToString();
				}else{
					this.labelOwnedNumber.text = "0";
				}
				break;
			default:
				this.groupOwnedNumber.SetActive(false);
				break;
		}
		
		
		
		// SALES UPDATE
		if(itemDef.saleStatus == (int)eSaleStatus.NORMAL){
			// default
			this.iconSale.SetActive(false);
			this.iconNew.SetActive(false);
			this.iconClearance.SetActive(false);
		}else if(itemDef.saleStatus == (int)eSaleStatus.NEW){
			// NEW!
			this.iconSale.SetActive(false);
			this.iconNew.SetActive(true);
			this.iconClearance.SetActive(false);
		}else if(itemDef.saleStatus == (int)eSaleStatus.SALE){
			// SALE!
			this.iconSale.SetActive(true);
			this.iconNew.SetActive(false);
			this.iconClearance.SetActive(false);
			// In buy mode the sale price replaces the price text set above; sell mode keeps the
			// sell value.
			if(!sellMode){
				this.labelPrice.text = this.itemDef.saleCost.ToString("N0");
			}
		}else if(itemDef.saleStatus == 3){
			// clearance
			this.iconSale.SetActive(false);
			this.iconNew.SetActive(false);
			this.iconClearance.SetActive(true);
		}
		
		
		// The energy badge appears only for plants.
		switch(itemDef.itemType){
			case InventoryType.Plant:
				this.groupEnergy.SetActive(true);
				this.labelEnergy.text = itemDef.plantGiveEnergy.ToString();
				break;
			default:
				this.groupEnergy.SetActive(false);
				break;
				
		}
		
		
		// The bonus icon is refreshed last, after all other display state is set.
		this.bonusAmountIcon.BonusAmountUI();
		
	}
	
	
	
	
}

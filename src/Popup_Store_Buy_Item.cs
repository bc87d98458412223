/*
 * Popup that shows one item definition for buying or, in sell mode, for selling one owned item.
 * Show releases any previous icon material, refreshes the widgets through UpdateUI and freezes the
 * purchase animations on their first frame. UpdateUI recounts owned copies from the inventory and
 * the zone, builds the icon material once, and sets labels, price icons and buttons by item type.
 * Update animates the bubble width toward the shown or hidden width each frame and slides the buy
 * group, info group and close button to match. ButtonRelease sends Buy through CanBuy and
 * PlayerData.BuyItem, or in sell mode queues a confirmation whose "Yes" case completes the sale;
 * ownedNumber, set by UpdateUI and read by CanBuy, is the state they share.
 */
using UnityEngine;

public class Popup_Store_Buy_Item: Popup {
	/// <summary>
	/// Definition on display. ColorSwitch replaces it with a sibling from the same store group, and
	/// UpdateUI writes inGameName back into it for bunnies and star packs.
	/// </summary>
	public InventoryItemDef itemDef;
	/// <summary>
	/// Offset of the buy group at full expansion; the info group moves by the negated amount, so
	/// with -50 they end 50 units left and right.
	/// </summary>
	public float descriptionBuyGroupX = -50;
	/// <summary>
	/// Bubble width bounds for the description animation. Progress is (width - hidden) / (shown -
	/// hidden), so with these defaults a width of 961.5 gives 238.5 / 477 = 0.5.
	/// </summary>
	public float descriptionShownWidth = 1200;
	public float descriptionHiddenWidth = 723;
	/// <summary>
	/// Owned instance being sold; read only in sell mode for its name, its experience-based price,
	/// its removal and logging.
	/// </summary>
	public InventoryItem sellItem;
	/// <summary>
	/// Receives "RefreshAfterSell" once a sale finishes.
	/// </summary>
	public Popup_Store_Category popupStoreCategory;
	/// <summary>
	/// When true, CanBuy skips the player-level requirement.
	/// </summary>
	public bool levelUpMode;
	/// <summary>
	/// Switches Buy to the sell flow and the price label to the sell value.
	/// </summary>
	public bool sellMode = false;
	public bool showDescription = false;
	public Transform groupBuy;
	public Transform groupInfo;
	public TextMesh labelName;
	public TextMesh labelDescription;
	public GameObject groupOwnedNumber;
	public TextMesh labelOwnedNumber;
	public Button buttonBuy;
	public Button buttonColorChange;
	public Button buttonClose;
	public Button buttonInfo;
	public exSprite icon;
	public exSprite iconInteractMoney;
	public exSprite iconInteractEnergy;
	/// <summary>
	/// iconSet marks that UpdateUI has built iconMat for the current item; ReleaseMemory destroys
	/// the material, unloads the textures by name and clears the flag so the next UpdateUI rebuilds
	/// them.
	/// </summary>
	bool iconSet = false;
	Material iconMat = null;
	Texture2D iconTexture = null;
	Texture2D iconMaskTexture = null;
	public TextureLoader iconHabitatLoader;
	public TextMesh labelHabitat;
	public TextMesh labelInfo;
	public TextMeshLocalize labelInfoLocalize;
	public TextMesh labelPrice;
	public GameObject groupStats;
	public TextMesh labelEnergy;
	public TextMesh labelXP;
	public GameObject iconGem;
	public GameObject iconCash;
	public GameObject iconStar;
	public GameObject animQuantity;
	public GameObject animStarburst;
	public GameObject animPrice;
	public GameObject iconQuad;

    /// <summary>
    /// Prefix for this popup's analytics URI; getAnalyticURI appends "#" and an item-specific
    /// suffix.
    /// </summary>
    public string analyticsURISoFar;

    /// <summary>
    /// Copies the player owns, recomputed by UpdateUI and read by CanBuy for the buy-once rule and
    /// the 99 cap.
    /// </summary>
    int ownedNumber;

	// Use this for initialization
	public override void Start() {
		base.Start();
	}
	
	/// <summary>
	/// Frees the icon material and textures whenever the popup is disabled, not only when it is
	/// hidden.
	/// </summary>
	public override void OnDisable() {
		base.OnDisable();
		ReleaseMemory();
	}
	
	/// <summary>
	/// Acts only when an icon was built with a loaded texture. The material is detached from the
	/// quad before it is destroyed, and the mask is unloaded only if one was fetched, which
	/// UpdateUI does for furniture.
	/// </summary>
	public void ReleaseMemory() {
		if (iconSet && iconTexture != null) {
			Object.Destroy(iconMat);
			iconQuad.GetComponent<Renderer>().sharedMaterial = null;
            
            if (MonoSingleton<TextureManager>.instance != null) {
                MonoSingleton<TextureManager>.instance.UnloadTextureWithID(iconTexture.name);
				if( iconMaskTexture != null ) {
                	MonoSingleton<TextureManager>.instance.UnloadTextureWithID(iconMaskTexture.name);
				}
            }
		}
		// Cleared either way so the next UpdateUI builds the icon again.
		iconSet = false;
	}
	
	public override void Show() {
        base.Show();

		// UpdateUI skips icon work while iconSet is true, so releasing first makes it build the
		// icon for the item assigned now.
		ReleaseMemory();
		UpdateUI();
		
		// Don't show Bubble sometimes
		Update();

		// Rewinding, then setting the starburst clip to time 0 at speed 0, holds it still on its
		// first frame until onPurchaseComplete sets speed 1 and plays it.
		animPrice.GetComponent<Animation>().Rewind();
		animQuantity.GetComponent<Animation>().Rewind();
		animStarburst.GetComponent<Animation>().Rewind();
		animStarburst.GetComponent<Animation>()["buy_starburst"].enabled = true;
		animStarburst.GetComponent<Animation>()["buy_starburst"].weight = 1.0f;
		animStarburst.GetComponent<Animation>()["buy_starburst"].time = 0.0f;
		animStarburst.GetComponent<Animation>()["buy_starburst"].speed = 0.0f;

        // Opens a new analytics modal level; the Close action pops it.
        AnalyticsControl.pushModal();
        AnalyticsControl.trackModal(getAnalyticURI(), false);
	}
    /// <summary>
    /// Suffix by type: bunnies use name and color ID joined by "_", furniture its description,
    /// others the in-game name. E.g. prefix "/store#bunnies", name "Lop", color 3 gives
    /// "/store#bunnies#Lop_3".
    /// </summary>
    string getAnalyticURI() {
        string uri = analyticsURISoFar + "#";
        if (itemDef.itemType == InventoryType.Bunny) {
            uri += itemDef.inGameName + "_" + itemDef.bunnyColorID;
        } else if (itemDef.itemType == InventoryType.Furniture) {
            uri += itemDef.description;
        } else {
            uri += itemDef.inGameName;
        }
        return uri;
    }
	
	public override void Hide() {
		base.Hide();
	}
	
	/// <summary>
	/// Flips showDescription and swaps the info label text and its localize key together so they
	/// stay matched; Update then animates the bubble.
	/// </summary>
	public void ToggleDescription() {
		if (showDescription == false) {
			showDescription = true;
			labelInfo.text = LocalizationData.GetString("4325");
			labelInfoLocalize.key = "4325";
		} else {
			showDescription = false;
			labelInfo.text = LocalizationData.GetString("4232");
			labelInfoLocalize.key = "4232";
		}
	}
	
	/// <summary>
	/// Runs each frame in two stages: first the description group's alpha follows expansion
	/// progress and the group is switched off once it reaches 0 while collapsing, then the bubble
	/// width grows or shrinks toward its target.
	/// </summary>
	public override void Update() {
		if (showDescription && groupInfo) {
			if (labelDescription.color.a < 1.0f) {
				// With the defaults, width 723 gives alpha 0 and width 1200 gives alpha 1.
				float percentLabelShow = ((spriteBubble.width - descriptionHiddenWidth) / (descriptionShownWidth - descriptionHiddenWidth));
				groupInfo.SetAllChildEX2DColors( new Color(1.0f, 1.0f, 1.0f, percentLabelShow));
            }
		} else if (showDescription == false && groupInfo.gameObject.activeInHierarchy) {
			if (labelDescription.color.a > 0.0f) {
				float percentLabelShow = ((spriteBubble.width - descriptionHiddenWidth) / (descriptionShownWidth - descriptionHiddenWidth));
				groupInfo.SetAllChildEX2DColors( new Color(1.0f, 1.0f, 1.0f, percentLabelShow));
				
				// Progress reaches exactly 0 because the collapse branch below clamps the width to
				// descriptionHiddenWidth.
				if (percentLabelShow == 0 && groupInfo.gameObject.activeInHierarchy) {
					groupInfo.gameObject.SetActive(false);
				}
			}
		}
		// Expand Bubble
		if (showDescription && spriteBubble.width <= descriptionShownWidth) {
			// The group is switched on at zero alpha before expanding so its fade begins from
			// transparent.
			if (groupInfo.gameObject.activeInHierarchy == false) {
				groupInfo.SetAllChildEX2DColors( new Color(1.0f, 1.0f, 1.0f, 0.0f));
				groupInfo.gameObject.SetActive(true);
			}
			// At 1500 units per second the default 477-unit range takes about 0.32 seconds, about
			// 50 units per frame at 30 fps.
			spriteBubble.width += (1500.0f * Time.deltaTime);
			if (spriteBubble.width >= descriptionShownWidth) {
				spriteBubble.width = descriptionShownWidth;
			}
			float percentLabelShow = ((spriteBubble.width - descriptionHiddenWidth) / (descriptionShownWidth - descriptionHiddenWidth));
			// At full progress the buy group sits at x -50, the info group at x 50 and the close
			// button at x 356, up from 176.
			groupBuy.transform.localPosition = new Vector3(descriptionBuyGroupX * percentLabelShow, 0, 0);
			groupInfo.transform.localPosition = new Vector3(-descriptionBuyGroupX * percentLabelShow, 0, 0);
			buttonClose.transform.localPosition = new Vector3(176 + (180 * percentLabelShow), buttonClose.transform.localPosition.y, buttonClose.transform.localPosition.z);
		}
		// Close Bubble
		else if (showDescription == false && spriteBubble.width >= descriptionHiddenWidth) {
			// Mirror of the expand branch; clamping to the hidden width lets the alpha fade above
			// reach exactly 0.
			spriteBubble.width -= (1500.0f * Time.deltaTime);
			if (spriteBubble.width <= descriptionHiddenWidth) {
				spriteBubble.width = descriptionHiddenWidth;
			}
			float percentLabelShow = ((spriteBubble.width - descriptionHiddenWidth) / (descriptionShownWidth - descriptionHiddenWidth));
			groupBuy.transform.localPosition = new Vector3(descriptionBuyGroupX * percentLabelShow, 0, 0);
			groupInfo.transform.localPosition = new Vector3(-descriptionBuyGroupX * percentLabelShow, 0, 0);
			buttonClose.transform.localPosition = new Vector3(176 + (180 * percentLabelShow), buttonClose.transform.localPosition.y, buttonClose.transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// Returns true only when the item passes the ownership and level checks and
	/// PlayerData.CanAfford agrees. Checks run in order: buy-once, the 99-copy cap, then level
	/// (skipped in levelUpMode); each of these refusals shows an OK dialog here.
	/// </summary>
	public bool CanBuy() {
        if (itemDef.storeCanOnlyBuyOnce && ownedNumber > 0) {
            Popup_OK_Dialog popupOkDialog = (Popup_OK_Dialog) HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
			popupOkDialog.titleLabel.text = LocalizationData.GetString("4326");
			popupOkDialog.dialogText = LocalizationData.GetString("4327");
			popupOkDialog.isSequential = false;
			HUDManager.instance.ShowPopup("OK_Dialog", false, false);
        } else {
			// Relies on ownedNumber being fresh from UpdateUI.
			if (ownedNumber >= 99) {
				Popup_OK_Dialog popupOkDialog = (Popup_OK_Dialog) HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
				popupOkDialog.titleLabel.text = LocalizationData.GetString("4326");
				popupOkDialog.dialogText = LocalizationData.GetString("4328");
				popupOkDialog.isSequential = false;
				HUDManager.instance.ShowPopup("OK_Dialog", false, false);
				return false;
			}

            if (PlayerData.instance.level >= itemDef.storeRequiredLevelToBuy || levelUpMode == true) {
                if (itemDef.storeStarCost > 0) {
                    return PlayerData.instance.CanAfford(itemDef, true);
                } else {
                    return PlayerData.instance.CanAfford(itemDef, true);
                }
            } else {
                Popup_OK_Dialog popupOkDialog = (Popup_OK_Dialog) HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
                popupOkDialog.titleLabel.text = LocalizationData.GetString("4326");
                popupOkDialog.dialogText = LocalizationData.GetString("4329");
                popupOkDialog.isSequential = false;
                HUDManager.instance.ShowPopup("OK_Dialog", false, false);
            }
        }
		
		return false;
	}
	
	void TTUpdate(float deltaTime) {}

    /// <summary>
    /// Handles this popup's actions, then always passes the action to the base Popup handler as
    /// well.
    /// </summary>
    public override void ButtonRelease(string inAction) {
        switch (inAction) {
            case "ToggleDescription":
                ToggleDescription();
                break;

            case "HabitatDescription":
                // Load up new description
                HUDManager.instance.ShowPopup("Bunny_Description", false, false);
                // Habitat is found in two steps: species def from the item's species ID, then
                // habitat def from the species' habitat ID.
                Popup_Description popup = (Popup_Description)HUDManager.instance.GetPopupPrefabWithName("Bunny_Description");
                HabitatDef habitatDef = BreedData.instance.GetHabitatDefWithID(BreedData.instance.GetSpeciesDefWithID(itemDef.bunnySpeciesID).habitatID);
                popup.titleText = habitatDef.name;
                popup.SetText(habitatDef.description);
                break;

            case "Buy":
                if (sellMode == false) {
                    if (CanBuy()) {
                        PlayerData.instance.BuyItem(itemDef, onPurchaseComplete);
                    }
                } else {
                    // A bunny can be sold only while GetTotalOwnedBunnyCount is above 2; otherwise
                    // a refusal dialog is queued.
                    if (itemDef.itemType != InventoryType.Bunny || Zone.instance.GetTotalOwnedBunnyCount() > 2) {
                        // The sell value is worked out here for the confirmation text and again
                        // under "Yes" with the same formula.
                        int sellAmt = itemDef.storeSellValue;

                        if (itemDef.itemType == InventoryType.Bunny) {
                            int bunnyLevel = FSMBunny.GetLevelFromExperienceAmt(sellItem.bunnyExperience);
                            sellAmt = FSMBunny.GetSellValueWithLevel(sellAmt, bunnyLevel);
                        }
                
                        SequentialPopupItem item = new SequentialPopupItem();
                        item.seqType = SequentialPopupType.YesNoDialog;
                        item.dialogText = LocalizationData.Format("4476", sellAmt.ToString("N0"));
                        // This popup answers the dialog; the "Yes" case below carries out the
                        // sale.
                        item.targetResponder = this;
                        MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(item, false);
                    } else {
                        SequentialPopupItem item = new SequentialPopupItem();
                        item.seqType = SequentialPopupType.NoMoney;
                        item.dialogText = LocalizationData.GetString("4521");
                        item.titleText = LocalizationData.GetString("4434");
                        item.targetResponder = this;
                        MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(item, false);
                    }
                }
                break;

            case "Yes":
                // Sale steps in order: remove the item, credit gems, play the sound, log and count
                // by type, log the currency change, hide, then refresh the category list.
                PlayerData.instance.RemoveInventoryItem(sellItem, true);
                int amt = itemDef.storeSellValue;

                if (itemDef.itemType == InventoryType.Bunny) {
                    int bunnyLevel = FSMBunny.GetLevelFromExperienceAmt(sellItem.bunnyExperience);
                    amt = FSMBunny.GetSellValueWithLevel(amt, bunnyLevel);
                }
                
                PlayerData.instance.AddGems(amt, true);
                AudioManager.PlaySound("Buy");

                // Invalid and None stay for types other than bunny, furniture and plant, so no
                // count is raised but the gem change is still logged.
                CountType countType = CountType.Invalid;
                LogCurrencySourceId sourceId = LogCurrencySourceId.None;
                switch (itemDef.itemType) {
                    case InventoryType.Bunny:
                        LoggingControl.logInventoryAction(sellItem.guid, LogInvItemType.Bunny, itemDef.defID, LogInvAction.Sell);
                        countType = CountType.BunnySold;
                        sourceId = LogCurrencySourceId.Bunny;
                        
                        BreedSpeciesDef speciesDef = BreedData.instance.GetSpeciesDefWithID(itemDef.bunnySpeciesID);
                        if (speciesDef != null) {
                            // A sold bunny is counted under its species def ID here and under its
                            // item def ID below.
                            CountData.instance.IncrementCount(speciesDef.defID, CountType.BunnySold, 1);
                        }
                        break;
                    case InventoryType.Furniture:
                        LoggingControl.logInventoryAction(sellItem.guid, LogInvItemType.Furniture, itemDef.defID, LogInvAction.Sell);
                        countType = CountType.FurnitureSold;
                        sourceId = LogCurrencySourceId.Furniture;
                        break;
                    case InventoryType.Plant:
                        LoggingControl.logInventoryAction(sellItem.guid, LogInvItemType.Food, itemDef.defID, LogInvAction.Sell);
                        MonoSingleton<QuestData>.instance.IncrementQuestWithID(itemDef.plantSellQuest, 1);
                        countType = CountType.PlantSold;
                        sourceId = LogCurrencySourceId.Food;
                        break;
                }
                
                if (countType != CountType.Invalid) {
                    CountData.instance.IncrementCount(itemDef.defID, countType, 1);
                }
                LoggingControl.logCurrencyAction(LogCurrencyType.Gems, amt, PlayerData.instance.gems, LogCurrencySourceType.Store, sourceId, itemDef.defID);
                
                // Hides before asking the category popup to refresh, so the list shows the removed
                // item gone.
                Hide();
                popupStoreCategory.ButtonRelease("RefreshAfterSell");
                break;

            // Moves to the next def in furnitureDefs if it shares storeGroupName, otherwise wraps
            // to the first def of that group. E.g. defs [A1(g), A2(g), B1(h)]: from A1 you get A2,
            // from A2 the next is B1 in another group, so you get A1.
            case "ColorSwitch":
                // Get the next color
                int i = 0;
                InventoryItemDef possiblyFirstItem = null;
                foreach (InventoryItemDef itemDefTest in MonoSingleton<ItemData>.instance.furnitureDefs) {
                    if (possiblyFirstItem == null && itemDefTest.storeGroupName == itemDef.storeGroupName) {
                        possiblyFirstItem = itemDefTest;
                    }
                    if (itemDefTest == itemDef) {
                        InventoryItemDef nextItemDef = null;
                        if (MonoSingleton<ItemData>.instance.furnitureDefs.Length > i+1) {
                            nextItemDef = MonoSingleton<ItemData>.instance.furnitureDefs[i+1];
                        } else {
                            nextItemDef = null;
                        }
                            
                        if (nextItemDef != null && nextItemDef.storeGroupName == itemDef.storeGroupName) {
                            itemDef = nextItemDef;
                        } else {
                            itemDef = possiblyFirstItem;
                        }
                        break;
                    }
                    i++;
                }

                // iconSet is still true, so UpdateUI recolors the current icon and does not load
                // new textures.
                UpdateUI();
                AnalyticsControl.trackModal(getAnalyticURI(), false);
                break;

            case "Close":
                // Closes the analytics modal level opened in Show.
                AnalyticsControl.popModal();
                break;
        }
        
        base.ButtonRelease(inAction);
    }
	/// <summary>
	/// Callback given to PlayerData.BuyItem. On success it refreshes the count and price, spawns
	/// the buy effect 2 units along z from the starburst and plays the price, quantity and
	/// starburst animations from the start; on failure it does nothing.
	/// </summary>
	public void onPurchaseComplete(bool success) {
        if (success == true) {
        	UpdateUI();
        	AudioManager.PlaySound("Buy");

			MonoSingleton<FXManager>.instance.CreateDroppedEffect("BuyItem", 0.0f, 2.0f, 2.0f, animStarburst.transform.position + new Vector3(0, 0, 2.0f), Quaternion.Euler(90, 0, 0));
        	animPrice.GetComponent<Animation>().Rewind();
        	animQuantity.GetComponent<Animation>().Rewind();
        	animStarburst.GetComponent<Animation>().Rewind();
        	// Speed 1 lifts the freeze set in Show.
        	animStarburst.GetComponent<Animation>()["buy_starburst"].speed = 1.0f;
        	animPrice.GetComponent<Animation>().Play();
        	animQuantity.GetComponent<Animation>().Play();
        	animStarburst.GetComponent<Animation>().Play();
        }
	}

	/// <summary>
	/// Refreshes every widget from itemDef, sellMode and sellItem. The owned count comes first
	/// because CanBuy reads it, and the bunny name is taken from its species before the name label
	/// is set.
	/// </summary>
	public override void UpdateUI() {
		
		// A plant's single inventory entry holds the whole stack, so its ownedNumber is taken as
		// is; other types count one per entry. E.g. 2 furniture entries in inventory plus 1 placed
		// in the zone gives 3.
		ownedNumber = 0;
		foreach (InventoryItem item in PlayerData.instance.inventoryItemList) {
			if (item.itemDef == itemDef) {
				if (item.itemDef.itemType == InventoryType.Plant) {
					ownedNumber = item.ownedNumber;
					break;
				} else {
					ownedNumber++;
				}
			}
		}
		
		if (itemDef.itemType == InventoryType.Furniture) {
			foreach (Transform child in Zone.instance.furnitureGroup) {
				Furniture f = child.GetComponent<Furniture>();
				if (f.itemDef == itemDef) {
					ownedNumber++;
				}
			}
		} else if (itemDef.itemType == InventoryType.Bunny) {
			foreach (Transform child in Zone.instance.bunniesGroup) {
				FSMBunny f = child.GetComponent<FSMBunny>();
				if (f.itemDef == itemDef) {
					ownedNumber++;
				}
			}
		}
		labelOwnedNumber.text = ownedNumber.ToString();

		// Only Bunny will have a bunny description
		if (itemDef.itemType != InventoryType.Bunny) {
			// Non-bunny items reset the description state at once (collapsed width, close button
			// at 176, buy group at the origin) so no expanded bubble carries over from the last
			// item.
			buttonInfo.gameObject.SetActive(false);
			labelInfo.text = LocalizationData.GetString("4232");
			labelInfoLocalize.key = "4232";
			labelInfo.gameObject.SetActive(false);
			showDescription = false;
			spriteBubble.width = descriptionHiddenWidth;
			buttonClose.transform.localPosition = new Vector3(176, buttonClose.transform.localPosition.y, buttonClose.transform.localPosition.z);
			groupBuy.transform.localPosition = new Vector3(0, 0, 0);
		} else {
			buttonInfo.gameObject.SetActive(true);
			labelInfo.gameObject.SetActive(true);
		}

		// Builds the icon once per release: furniture uses a mask texture with a color tint, other
		// types a vertex-tinted shader.
		if (iconSet == false && gameObject.activeInHierarchy == true) {
            if (itemDef == null)
                Debug.LogError("Itemdef");
            if (MonoSingleton<TextureManager>.instance != null) {
				iconTexture = MonoSingleton<TextureManager>.instance.GetTextureWithID(itemDef.iconName);
                
				if (itemDef.itemType == InventoryType.Furniture) {
					iconMaskTexture = MonoSingleton<TextureManager>.instance.GetTextureWithID(itemDef.iconName + "_alpha");
					iconMat = new Material(Shader.Find("FENSANOR Mobile/Transparent/Diffuse (Alpha) (Mask Color Tint) (Clipping)"));
					// Without a color def the shader's default color stays.
					if (itemDef.furnitureColorDef != null) {
                        iconMat.SetColor("_Color", itemDef.furnitureColorDef.color);
					}
					iconMat.SetTexture("_MaskTex", iconMaskTexture);  // iconMaskTexture
				} else {
					iconMat = new Material(Shader.Find("FENSANOR Mobile/Transparent/Diffuse (Alpha) (Vertex Tint) (Clipping)"));
				}
			}
				
			iconMat.SetTexture("_MainTex", iconTexture);
			iconQuad.GetComponent<Renderer>().sharedMaterial = iconMat;
			iconSet = true;
		}

		if (itemDef.itemType == InventoryType.Bunny) {
			// Writes the species store name into the def, so the name label and the analytics URI
			// see it.
			itemDef.inGameName = BreedData.instance.GetSpeciesDefWithID(itemDef.bunnySpeciesID).storeName;
		} 

		// Bunny Name
		if (itemDef.itemType == InventoryType.Bunny && sellMode == true) {
            // An unnamed bunny falls back to the species name.
            if (sellItem.bunnyName == string.Empty) {                                   
                labelName.text = itemDef.inGameName;
			} else {
				labelName.text = sellItem.bunnyName;
			}
		} else {
			labelName.text = itemDef.inGameName;
		}
				
		// Habitat required label
		if (itemDef.itemType == InventoryType.Bunny) {
			iconHabitatLoader.gameObject.SetActive(true);
			labelHabitat.gameObject.SetActive(true);
			HabitatDef habitatDef = BreedData.instance.GetHabitatDefWithID(BreedData.instance.GetSpeciesDefWithID(itemDef.bunnySpeciesID).habitatID);
			iconHabitatLoader.SetTextureAndReload(habitatDef.iconName, string.Empty);
			// The species description is wrapped to a width of 570 for the description label.
			labelDescription.text = WordWrap.WrapText(BreedData.instance.GetSpeciesDefWithID(itemDef.bunnySpeciesID).description, labelDescription, 570, false);
			labelHabitat.text = habitatDef.name;
		} else {
			iconHabitatLoader.gameObject.SetActive(false);
			labelHabitat.gameObject.SetActive(false);
		}
		
		// Sell mode, show owned #
		if (sellMode) {
			// In sell mode only plants show the owned count; outside sell mode the group keeps its
			// state except for star packs below.
			if (itemDef.itemType == InventoryType.Plant) {
				groupOwnedNumber.SetActive(true);
			} else {
				groupOwnedNumber.SetActive(false);
			}
		}
		
		// Stars for Gems
		if (itemDef.itemType == InventoryType.StarStore) {
			groupOwnedNumber.SetActive(false);
			
			// -1 marks a pack that gives gems instead of stars; the name becomes the amount plus a
			// localized unit.
			if (itemDef.starGiveStars != -1) {
				itemDef.inGameName = itemDef.starGiveStars.ToString("###,###,###") + " " + LocalizationData.GetString("4238");
			} else {
				itemDef.inGameName = itemDef.starGiveGems.ToString("###,###,###") + " " + LocalizationData.GetString("4180");
			}
		}
		
		// Gem or Star?
		if (itemDef.itemType == InventoryType.StarStore) {
			iconGem.SetActive(false);
			iconStar.SetActive(false);
			iconCash.SetActive(true);
			// Star packs show their real-money price string.
			labelPrice.text = itemDef.starRealMoneyCurrencyCodePlusCost;
		} else if (itemDef.storeStarCost > 0 && sellMode == false) {
			// A star cost wins over a gem cost when buying; while saleStatus is SALE the sale
			// price replaces the list price.
			iconGem.SetActive(false);
			iconStar.SetActive(true);
			iconCash.SetActive(false);
			if( itemDef.saleStatus != (int)eSaleStatus.SALE ) {
				labelPrice.text = itemDef.storeStarCost.ToString("N0");
			} else {
				labelPrice.text = itemDef.saleCost.ToString("N0");
			}
		} else {
			iconGem.SetActive(true);
			iconStar.SetActive(false);
			iconCash.SetActive(false);
			if (sellMode == false) {
				if( itemDef.saleStatus != (int)eSaleStatus.SALE ) {
					// A storeCost of 0 or less shows a localized label instead of a number; on
					// sale, storeCost still picks the label and saleCost gives the value.
					labelPrice.text = (itemDef.storeCost > 0 ? itemDef.storeCost.ToString("N0") : LocalizationData.GetString("4330"));
				} else {
					labelPrice.text = (itemDef.storeCost > 0 ? itemDef.saleCost.ToString("N0") : LocalizationData.GetString("4330"));
				}
			} else {
				// "N0" groups digits without decimals, so a sell value of 1500 shows as "1,500"
				// under a culture that uses commas.
				int amt = itemDef.storeSellValue;
				
                if (itemDef.itemType == InventoryType.Bunny) {
					int bunnyLevel = FSMBunny.GetLevelFromExperienceAmt(sellItem.bunnyExperience);
					amt = FSMBunny.GetSellValueWithLevel(amt, bunnyLevel);
                }
                labelPrice.text = amt.ToString("N0");
			}
		}

		// Foods have nutrition values!
		if (itemDef.itemType == InventoryType.Plant) {
			groupStats.SetActive(true);
			labelEnergy.text = itemDef.plantGiveEnergy.ToString();
			labelXP.text = itemDef.plantGiveExperience.ToString();
		} else {
			groupStats.SetActive(false);
		}
		
		// Color switches only allowed on non-gifted furniture.
		buttonColorChange.gameObject.SetActive(true);
		// The color button shows only for furniture whose storeGroupName is not "-1" and which has
		// a color def, and not in sell mode.
		if (itemDef.itemType == InventoryType.Furniture && itemDef.storeGroupName != "-1") {
			if (itemDef.furnitureColorDef != null) {
				if (sellMode == false) {
					buttonColorChange.gameObject.SetActive(true);
				} else {
					buttonColorChange.gameObject.SetActive(false);
				}
                // Applies the def's color to the icon's material.
                iconQuad.GetComponent<Renderer>().material.SetColor("_Color", itemDef.furnitureColorDef.color);
			}
		} else {
			buttonColorChange.gameObject.SetActive(false);
		}
		
		// See if furniture has money or energy gained
		if (itemDef.itemType == InventoryType.Furniture && itemDef.furnitureGemsGainedPerMinute != -1) {
			iconInteractMoney.enabled = true;
			iconInteractEnergy.enabled = false;
		} else if (itemDef.itemType == InventoryType.Furniture && itemDef.furnitureEnergyGainedPerMinute != -1) {
			iconInteractMoney.enabled = false;
			iconInteractEnergy.enabled = true;
		} else {
			iconInteractMoney.enabled = false;
			iconInteractEnergy.enabled = false;
		} 
	}
}

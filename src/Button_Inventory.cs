/*
 * Drives one slot in a scrolling inventory strip. It draws the slot's item according to its type
 * (bunny, decoration, furniture, plant or seed packet). A tap selects a decoration for painting,
 * and a drag either scrolls the strip or lifts the item out into the world by spawning its prefab.
 * UpdateUI sets the visuals and also the canDragOff, noDragText and isPurchase state that
 * TouchDrag reads later to allow or refuse a lift. The icon material is built once while iconSet
 * is false and is torn down by ReleaseMemory. A drag runs TouchDragStart, then TouchDrag, which
 * picks scroll or lift mode the first time it can, then TouchDragRelease, which resets state and
 * hands the release to the spawned object or the scroller.
 */
using System;
using UnityEngine;

public class Button_Inventory : Button_RubberBandBase
{
	/// <summary>
	/// Player-owned instance behind this slot; its guid, and for bunnies its name, experience and
	/// energy, are passed to the object spawned on a lift.
	/// </summary>
	[HideInInspector]
	public InventoryItem inventoryItem;

	public InventoryItemDef itemDef;

	[HideInInspector]
	public InventoryItemDef droppedItemDef;

	/// <summary>
	/// Stack count; the "xN" badge is shown only for 2 or more.
	/// </summary>
	public int ownedNumber;

	/// <summary>
	/// DragObject on the object spawned by the current lift; TouchDrag and TouchDragRelease forward
	/// to it only in lift mode.
	/// </summary>
	private DragObject dragObj;

	public TextMesh labelNumber;

	public TextMesh labelName;

	public TextMesh labelLevel;

	public TextMesh labelPrice;

	public TextMesh labelEnergy;

	public TextMesh labelTime;

	public TextMesh labelName2;

	/// <summary>
	/// Points to whichever of the four background sprites UpdateUI last activated, so the lift fade
	/// and the release restore act on the visible one.
	/// </summary>
	public exSprite spriteBG;

	public exSpriteBorder spriteAmountBG;

	public GameObject groupLevel;

	public GameObject groupPrice;

	public GameObject groupPlant;

	public exSpriteBorder spriteEnergyBG;

	public GameObject groupTime;

	public exSprite spriteEarnMoney;

	public exSprite iconPriceGems;

	public exSprite iconPriceStars;

	public exSprite iconDecoration;

	public exSprite iconEnergy;

	public exSprite iconSeedLock;

	public exSprite iconInvLock;

	public exSprite spriteBGInventory;

	public exSprite spriteBGSelected;

	public exSprite spriteBGDecoration;

	public exSprite spriteBGSeedPacket;

	public Material objectMat;

	public GameObject iconQuad;

	/// <summary>
	/// Guards lazy icon building in UpdateUI; ReleaseMemory clears it so the next UpdateUI rebuilds
	/// the material.
	/// </summary>
	private bool iconSet;

	private Material iconMat;

	private Texture2D iconTexture;

	private Texture2D iconMaskTexture;

	/// <summary>
	/// When a lift is refused, true means the prompt comes from CanAfford with its show flag set,
	/// and false means a popup shows noDragText.
	/// </summary>
	private bool isPurchase;

	/// <summary>
	/// Limits the refusal popup to once per drag; TouchDragRelease clears it.
	/// </summary>
	private bool showedDragMessage;

	/// <summary>
	/// True once TouchDrag has chosen scroll or lift mode for the current drag; cleared on release.
	/// </summary>
	private bool dragModeWasSet;

	/// <summary>
	/// Chosen mode: true scrolls the strip, false moves dragObj.
	/// </summary>
	private bool dragModeScroll;

	private int consecTouchReleaseCount;

	/// <summary>
	/// Picks which popup this slot reports to: the active-bunnies popup when true, the inventory
	/// mode bar when false.
	/// </summary>
	public bool activeBunny;

	public bool showHungry;

	public bool showResting;

	public bool showMining;

	public bool showDanceFloor;

	public bool showFurniture;

	public bool showLevelGroup;

	public GameObject iconHungry;

	public GameObject iconResting;

	public GameObject iconMining;

	public GameObject iconDanceFloor;

	public GameObject iconFurniture;

	public BoxCollider boxCollider;

	/// <summary>
	/// Recomputed by UpdateUI; false blocks lifting the item out by dragging.
	/// </summary>
	private bool canDragOff = true;

	private string noDragText = string.Empty;

	/// <summary>
	/// Finger position at drag start; scroll mode measures vertical travel from it to decide when
	/// to switch to a lift.
	/// </summary>
	private Vector2 startDragPos = Vector2.zero;

	/// <summary>
	/// Consulted only when the bunny limit is reached, to decide whether the slot is dimmed.
	/// </summary>
	public bool canDim = true;

	/// <summary>
	/// Resets drag mode and frees the icon so a reused button starts with no mode and rebuilds its
	/// icon on the next UpdateUI.
	/// </summary>
	public void OnSpawned()
	{
		this.dragModeWasSet = false;
		this.dragModeScroll = false;
		this.ReleaseMemory();
		this.showHungry = false;
	}

	public override void OnDisable()
	{
		base.OnDisable();
		this.ReleaseMemory();
	}

	public override void ReleaseMemory()
	{
		// Frees resources only if an icon was built with a texture; the per-button material is
		// destroyed and both textures are unloaded by name through the TextureManager.
		if (this.iconSet && this.iconTexture != null)
		{
			UnityEngine.Object.Destroy(this.iconMat);
			// Detaches the destroyed material so the renderer holds no reference to it.
			this.iconQuad.GetComponent<Renderer>().sharedMaterial = null;
			if (MonoSingleton<TextureManager>.instance != null)
			{
				MonoSingleton<TextureManager>.instance.UnloadTextureWithID(this.iconTexture.name);
				if (this.iconMaskTexture != null)
				{
					MonoSingleton<TextureManager>.instance.UnloadTextureWithID(this.iconMaskTexture.name);
				}
			}
		}
		// Cleared even when nothing was freed, so UpdateUI will try again.
		this.iconSet = false;
	}

	public void SetIconScale(float inScale)
	{
		// The caller's scale is in units of 96, so 1.5 gives a uniform scale of 144.
		inScale *= 96f;
		this.iconQuad.transform.localScale = new Vector3(inScale, inScale, inScale);
	}

	public void SetIconOffset(Vector3 inOffset)
	{
		// The final z is inOffset.z added to the current z, so a zero-z offset keeps the quad's
		// depth.
		this.iconQuad.transform.localPosition = inOffset + new Vector3(0f, 0f, this.iconQuad.transform.localPosition.z);
	}

	public override void UpdateUI()
	{
		// Slots with no def, or a def whose ID is "-1", are left untouched.
		if (this.itemDef == null || this.itemDef.defID == "-1")
		{
			return;
		}
		// Lifting is allowed by default each refresh; only the bunny limit, the furniture limit,
		// decorations and locked or unaffordable seed packets set this false.
		this.canDragOff = true;
		// For example, 3 owned shows the badge reading "x3"; 1 or 0 hides it.
		if (this.ownedNumber <= 1)
		{
			this.spriteAmountBG.gameObject.SetActive(false);
			this.labelNumber.gameObject.SetActive(false);
		}
		else
		{
			this.spriteAmountBG.gameObject.SetActive(true);
			this.labelNumber.gameObject.SetActive(true);
			this.labelNumber.text = "x" + this.ownedNumber;
		}
		this.iconSeedLock.gameObject.SetActive(false);
		this.iconInvLock.gameObject.SetActive(false);
		switch (this.itemDef.itemType)
		{
		case InventoryType.Bunny:
			// When the world is full of bunnies, the slot is dimmed to 30% alpha if canDim is set,
			// and the lift is refused with a message popup rather than an affordability prompt.
			if (!Zone.instance.CanAddMoreBunniesToWorld())
			{
				this.canDragOff = false;
				if (this.canDim)
				{
					base.transform.SetAllChildEX2DColors(new Color(1f, 1f, 1f, 0.3f), null);
				}
				this.noDragText = LocalizationData.GetString("4490");
				this.isPurchase = false;
			}
			else if (this.isBeingDragged)
			{
				base.transform.SetAllChildEX2DColors(new Color(1f, 1f, 1f, 1f), null);
				this.icon.color = new Color(1f, 1f, 1f, 0.35f);
			}
			else
			{
				base.transform.SetAllChildEX2DColors(new Color(1f, 1f, 1f, 1f), null);
			}
			this.labelName.gameObject.SetActive(true);
			this.groupPrice.SetActive(false);
			this.groupTime.SetActive(false);
			this.groupLevel.SetActive(false);
			this.groupPlant.SetActive(false);
			this.spriteBG = this.spriteBGInventory;
			this.spriteBGInventory.gameObject.SetActive(true);
			this.spriteBGSeedPacket.gameObject.SetActive(false);
			this.spriteBGSelected.gameObject.SetActive(false);
			this.spriteBGDecoration.gameObject.SetActive(false);
			this.iconDecoration.gameObject.SetActive(false);
			this.spriteEarnMoney.enabled = false;
			this.labelName.text = this.inventoryItem.bunnyName;
			// Names over 13 characters are cut to 12 plus "...", so a 14-character name becomes 15
			// characters; a 13-character name is kept whole.
			if (this.labelName.text.Length > 13)
			{
				this.labelName.text = this.labelName.text.Substring(0, 12) + "...";
			}
			break;
		case InventoryType.Decoration:
		{
			// Decorations are never lifted; they are chosen by tapping. An empty noDragText means
			// TouchDrag shows no popup for a vertical drag on them.
			this.canDragOff = false;
			this.noDragText = string.Empty;
			this.labelName.gameObject.SetActive(false);
			this.groupPrice.SetActive(false);
			this.groupTime.SetActive(false);
			this.groupLevel.SetActive(false);
			this.groupPlant.SetActive(false);
			// The current paint decoration gets the selected background; every other decoration
			// gets the decoration background.
			if (this.itemDef != Zone.instance.paintItemDef)
			{
				this.spriteBG = this.spriteBGInventory;
				this.spriteBGInventory.gameObject.SetActive(false);
				this.spriteBGSeedPacket.gameObject.SetActive(false);
				this.spriteBGSelected.gameObject.SetActive(false);
				this.spriteBGDecoration.gameObject.SetActive(true);
			}
			else
			{
				this.spriteBG = this.spriteBGSelected;
				this.spriteBGInventory.gameObject.SetActive(false);
				this.spriteBGSeedPacket.gameObject.SetActive(false);
				this.spriteBGSelected.gameObject.SetActive(true);
				this.spriteBGDecoration.gameObject.SetActive(false);
			}
			// Star price wins when it is above zero; otherwise the gem price is shown.
			exSprite priceIcon = null;
			if (this.itemDef.storeStarCost > 0)
			{
				priceIcon = this.iconPriceStars;
			}
			else
			{
				priceIcon = this.iconPriceGems;
			}
			// Above the player's level, the lock and the required-level label are shown and the
			// price group stays hidden.
			if (this.itemDef.storeRequiredLevelToBuy > PlayerData.instance.level)
			{
				this.iconInvLock.gameObject.SetActive(true);
				base.transform.SetAllChildEX2DColors(new Color(1f, 1f, 1f, 1f), null);
				this.groupLevel.SetActive(true);
				this.labelLevel.text = LocalizationData.GetString("4174") + " " + this.itemDef.storeRequiredLevelToBuy;
			}
			else if (PlayerData.instance.gems < this.itemDef.storeCost || PlayerData.instance.stars < this.itemDef.storeStarCost)
			{
				base.transform.SetAllChildEX2DColors(new Color(1f, 1f, 1f, 1f), null);
				this.groupPrice.SetActive(true);
			}
			else
			{
				base.transform.SetAllChildEX2DColors(new Color(1f, 1f, 1f, 1f), null);
				this.groupPrice.SetActive(true);
			}
			// activeInHierarchy also needs every ancestor active, so on a hidden button the price
			// layout is skipped.
			if (this.groupPrice.activeInHierarchy)
			{
				if (this.itemDef.storeStarCost > 0)
				{
					this.iconPriceGems.gameObject.SetActive(false);
					this.labelPrice.text = this.itemDef.storeStarCost.ToString();
				}
				else
				{
					this.iconPriceStars.gameObject.SetActive(false);
					this.labelPrice.text = this.itemDef.storeCost.ToString();
				}
				// Centers the icon-plus-label pair: with an icon 20 wide and a label 30 wide, the
				// width is 54, the icon sits at -27 and the label at 27.
				float priceWidth = priceIcon.boundingRect.width + 4f + this.labelPrice.GetComponent<Renderer>().bounds.size.x;
				priceIcon.transform.localPosition = new Vector3(-priceWidth / 2f, priceIcon.transform.localPosition.y, priceIcon.transform.localPosition.z);
				this.labelPrice.transform.localPosition = new Vector3(priceWidth / 2f, this.labelPrice.transform.localPosition.y, this.labelPrice.transform.localPosition.z);
			}
			this.spriteEarnMoney.enabled = false;
			this.labelName.text = this.itemDef.inGameName;
			if (this.labelName.text.Length > 13)
			{
				this.labelName.text = this.labelName.text.Substring(0, 12) + "...";
			}
			break;
		}
		case InventoryType.Furniture:
			// At the furniture cap the slot is dimmed to 30% and the lift is refused with a
			// message popup.
			if (Zone.instance.furnitureCount >= PlayerData.instance.maxFurniture)
			{
				this.canDragOff = false;
				base.transform.SetAllChildEX2DColors(new Color(1f, 1f, 1f, 0.3f), null);
				this.noDragText = LocalizationData.GetString("4491");
				this.isPurchase = false;
			}
			else if (this.isBeingDragged)
			{
				base.transform.SetAllChildEX2DColors(new Color(1f, 1f, 1f, 1f), null);
				this.icon.color = new Color(1f, 1f, 1f, 0.35f);
			}
			else
			{
				base.transform.SetAllChildEX2DColors(new Color(1f, 1f, 1f, 1f), null);
			}
			this.labelName.gameObject.SetActive(true);
			this.groupPrice.SetActive(false);
			this.groupTime.SetActive(false);
			this.groupLevel.SetActive(false);
			this.groupPlant.SetActive(false);
			this.spriteBG = this.spriteBGInventory;
			this.spriteBGInventory.gameObject.SetActive(true);
			this.spriteBGSeedPacket.gameObject.SetActive(false);
			this.spriteBGSelected.gameObject.SetActive(false);
			this.spriteBGDecoration.gameObject.SetActive(false);
			this.iconDecoration.gameObject.SetActive(false);
			this.spriteEarnMoney.enabled = false;
			this.labelName.text = this.itemDef.inGameName;
			if (this.labelName.text.Length > 13)
			{
				this.labelName.text = this.labelName.text.Substring(0, 12) + "...";
			}
			break;
		case InventoryType.Plant:
		{
			// Plants are always draggable; only the icon alpha reflects an ongoing drag.
			base.transform.SetAllChildEX2DColors(new Color(1f, 1f, 1f, 1f), null);
			if (this.isBeingDragged)
			{
				this.icon.color = new Color(1f, 1f, 1f, 0.35f);
			}
			else
			{
				this.icon.color = new Color(1f, 1f, 1f, 1f);
			}
			this.labelName.gameObject.SetActive(true);
			this.labelName.text = this.itemDef.inGameName;
			if (this.labelName.text.Length > 13)
			{
				this.labelName.text = this.labelName.text.Substring(0, 12) + "...";
			}
			this.groupPrice.SetActive(false);
			this.groupLevel.SetActive(false);
			this.groupTime.SetActive(false);
			this.groupPlant.SetActive(true);
			this.spriteBG = this.spriteBGInventory;
			this.spriteBGInventory.gameObject.SetActive(true);
			this.spriteBGSeedPacket.gameObject.SetActive(false);
			this.spriteBGSelected.gameObject.SetActive(false);
			this.spriteBGDecoration.gameObject.SetActive(false);
			this.iconDecoration.gameObject.SetActive(false);
			// The energy value is centered like the price, then the background is sized to fit it.
			this.labelEnergy.text = this.itemDef.plantGiveEnergy.ToString();
			float energyWidth = this.iconEnergy.boundingRect.width + 4f + this.labelEnergy.GetComponent<Renderer>().bounds.size.x;
			this.iconEnergy.transform.localPosition = new Vector3(-energyWidth / 2f, this.iconEnergy.transform.localPosition.y, this.iconEnergy.transform.localPosition.z);
			this.labelEnergy.transform.localPosition = new Vector3(energyWidth / 2f, this.labelEnergy.transform.localPosition.y, this.labelEnergy.transform.localPosition.z);
			// Background width is twice the content width plus 24; a content width of 40 gives
			// 104.
			this.spriteEnergyBG.width = energyWidth * 2f + 24f;
			this.spriteEarnMoney.enabled = false;
			break;
		}
		case InventoryType.SeedPacket:
		{
			this.labelName.gameObject.SetActive(false);
			this.spriteBG = this.spriteBGSeedPacket;
			this.spriteBGSeedPacket.gameObject.SetActive(true);
			this.spriteBGInventory.gameObject.SetActive(false);
			this.spriteBGSelected.gameObject.SetActive(false);
			this.spriteBGDecoration.gameObject.SetActive(false);
			this.iconDecoration.gameObject.SetActive(false);
			this.groupPrice.SetActive(false);
			this.groupTime.SetActive(true);
			this.groupLevel.SetActive(false);
			this.groupPlant.SetActive(true);
			// A seed packet shows the energy of the plant it grows, looked up by
			// seedPacketPlantID.
			InventoryItemDef plantDef = MonoSingleton<ItemData>.instance.GetItemDefWithDefID(this.itemDef.seedPacketPlantID);
			this.labelEnergy.text = plantDef.plantGiveEnergy.ToString();
			float energyWidth = this.iconEnergy.boundingRect.width + 4f + this.labelEnergy.GetComponent<Renderer>().bounds.size.x;
			this.iconEnergy.transform.localPosition = new Vector3(-energyWidth / 2f, this.iconEnergy.transform.localPosition.y, this.iconEnergy.transform.localPosition.z);
			this.labelEnergy.transform.localPosition = new Vector3(energyWidth / 2f, this.labelEnergy.transform.localPosition.y, this.labelEnergy.transform.localPosition.z);
			this.spriteEnergyBG.width = energyWidth * 2f + 24f;
			this.spriteEarnMoney.enabled = false;
			exSprite priceIcon = null;
			if (this.itemDef.storeStarCost > 0)
			{
				priceIcon = this.iconPriceStars;
			}
			else
			{
				priceIcon = this.iconPriceGems;
			}
			// A packet above the player's level cannot be lifted, shows the lock and required
			// level, and gets a message popup rather than an affordability prompt.
			if (this.itemDef.storeRequiredLevelToBuy > PlayerData.instance.level)
			{
				this.iconSeedLock.gameObject.SetActive(true);
				this.canDragOff = false;
				this.noDragText = LocalizationData.GetString("4329");
				this.isPurchase = false;
				this.groupLevel.SetActive(true);
				this.labelLevel.text = LocalizationData.GetString("4174") + " " + this.itemDef.storeRequiredLevelToBuy;
				base.transform.SetAllChildEX2DColors(new Color(1f, 1f, 1f, 1f), null);
			}
			else if (!PlayerData.instance.CanAfford(this.itemDef, false, 0, 0, null))
			{
				this.canDragOff = false;
				this.noDragText = LocalizationData.GetString("4492");
				this.isPurchase = true;
				base.transform.SetAllChildEX2DColors(new Color(1f, 1f, 1f, 1f), null);
				this.groupPrice.SetActive(true);
			}
			else
			{
				base.transform.SetAllChildEX2DColors(new Color(1f, 1f, 1f, 1f), null);
				this.groupPrice.SetActive(true);
			}
			InventoryItemDef growthPlantDef = MonoSingleton<ItemData>.instance.GetItemDefWithDefID(this.itemDef.seedPacketPlantID);
			string timeText = string.Empty;
			// Until the plant-picking tutorial is complete, the growth time shown is 60 whatever
			// the plant's real value.
			float growthTime = (!MonoSingleton<TutorialManager>.instance.IsPlantPickingTutorialComplete()) ? 60 : growthPlantDef.plantGrowthTime;
			// The time is treated as seconds and shown in the largest fitting range with that
			// range's unit label: 45 stays 45, 90 becomes 1.5, and 7200 becomes 2.
			if (growthTime < 60f)
			{
				timeText = growthTime.ToString() + " " + LocalizationData.GetString("4265");
			}
			else if (growthTime < 3600f)
			{
				timeText = (growthTime / 60f).ToString() + " " + LocalizationData.GetString("4266");
			}
			else
			{
				timeText = (growthTime / 60f / 60f).ToString() + " " + LocalizationData.GetString("4267");
			}
			this.labelTime.text = timeText;
			// Uses the group's own active flag, which the branches above have just set.
			if (this.groupPrice.active)
			{
				if (this.itemDef.storeStarCost > 0)
				{
					this.iconPriceGems.gameObject.SetActive(false);
					this.labelPrice.text = this.itemDef.storeStarCost.ToString();
				}
				else
				{
					this.iconPriceStars.gameObject.SetActive(false);
					this.labelPrice.text = this.itemDef.storeCost.ToString();
				}
				float priceWidth = priceIcon.boundingRect.width + 4f + this.labelPrice.GetComponent<Renderer>().bounds.size.x;
				priceIcon.transform.localPosition = new Vector3(-priceWidth / 2f, priceIcon.transform.localPosition.y, priceIcon.transform.localPosition.z);
				this.labelPrice.transform.localPosition = new Vector3(priceWidth / 2f, this.labelPrice.transform.localPosition.y, this.labelPrice.transform.localPosition.z);
			}
			break;
		}
		}
		// Floor and kiosk decorations with a material show that material's texture on
		// iconDecoration instead of the icon quad.
		if (this.itemDef.itemType == InventoryType.Decoration && (this.itemDef.decorationType == DecorationType.Floor || this.itemDef.decorationType == DecorationType.Kiosk) && this.itemDef.decorationMat)
		{
			this.icon.gameObject.SetActive(false);
			this.iconQuad.SetActive(false);
			this.iconDecoration.gameObject.SetActive(true);
			if (this.itemDef.decorationMat != null)
			{
				this.iconDecoration.GetComponent<Renderer>().material.SetTexture("_MainTex", this.itemDef.decorationMat.mainTexture);
			}
			else
			{
				Debug.Log(this.itemDef.decorationType.ToString());
				Debug.LogError(this.itemDef.name + " decoration material is null");
			}
		}
		else
		{
			// All other items show their icon on the quad; the sprite icon is always hidden.
			this.icon.gameObject.SetActive(false);
			this.iconDecoration.gameObject.SetActive(false);
			this.iconQuad.SetActive(true);
			if (this.itemDef.itemType == InventoryType.Decoration)
			{
				this.iconQuad.transform.localScale = new Vector3(128f, 128f, 128f);
			}
			// The material is built only once and only while the button is active in the
			// hierarchy; an inactive button waits for a later UpdateUI.
			if (!this.iconSet && base.gameObject.activeInHierarchy)
			{
				if (this.itemDef == null)
				{
					Debug.LogError("Itemdef");
				}
				if (MonoSingleton<TextureManager>.instance != null)
				{
					this.iconTexture = MonoSingleton<TextureManager>.instance.GetTextureWithID(this.itemDef.iconName);
					// Furniture uses a mask texture, named as the icon name plus "_alpha", and a
					// shader tinted with the furniture colour; other items use a vertex-tint
					// shader.
					if (this.itemDef.itemType == InventoryType.Furniture)
					{
						this.iconMaskTexture = MonoSingleton<TextureManager>.instance.GetTextureWithID(this.itemDef.iconName + "_alpha");
						this.iconMat = new Material(Shader.Find("FENSANOR Mobile/Transparent/Diffuse (Alpha) (Mask Color Tint) (Clipping)"));
						if (this.itemDef.furnitureColorDef != null)
						{
							this.iconMat.SetColor("_Color", this.itemDef.furnitureColorDef.color);
						}
						this.iconMat.SetTexture("_MaskTex", this.iconMaskTexture);
					}
					else
					{
						this.iconMat = new Material(Shader.Find("FENSANOR Mobile/Transparent/Diffuse (Alpha) (Vertex Tint) (Clipping)"));
					}
				}
				this.iconMat.SetTexture("_MainTex", this.iconTexture);
				this.iconQuad.GetComponent<Renderer>().sharedMaterial = this.iconMat;
				// Registers the new icon with the owning popup's scroller clipper so it is clipped
				// to the scroll area.
				if (!this.activeBunny)
				{
					Popup_ModeBar_Inventory.instance.scroller.spriteClipper.SetClipRecursively(base.transform);
				}
				else
				{
					Popup_ActiveBunnies.instance.scroller.spriteClipper.SetClipRecursively(base.transform);
				}
				this.iconSet = true;
			}
		}
		// Status icons appear only on prefabs that have them. When iconHungry exists,
		// showLevelGroup also overrides the level group visibility set above.
		if (this.iconHungry != null)
		{
			this.groupLevel.SetActive(this.showLevelGroup);
			this.iconHungry.SetActive(this.showHungry);
		}
		if (this.iconResting != null)
		{
			this.iconResting.SetActive(this.showResting);
		}
		if (this.iconMining != null)
		{
			this.iconMining.SetActive(this.showMining);
		}
		if (this.iconDanceFloor != null)
		{
			this.iconDanceFloor.SetActive(this.showDanceFloor);
		}
		if (this.iconFurniture != null)
		{
			this.iconFurniture.SetActive(this.showFurniture);
		}
	}

	/// <summary>
	/// Decorations are selected as the paint item if the player's level allows it, otherwise a
	/// popup gives the required level; other types use the base release. The owning popup is then
	/// told of the tap, and true is always returned.
	/// </summary>
	public override bool TouchRelease()
	{
		if (this.itemDef.itemType == InventoryType.Decoration)
		{
			if (this.itemDef.storeRequiredLevelToBuy <= PlayerData.instance.level)
			{
				Zone.instance.paintItemDef = this.itemDef;
				Debug.Log("Selected " + this.itemDef.name + " for paint");
				AudioManager.PlaySound("Rollover4");
				// Refreshes the strip so the newly selected decoration shows the selected
				// background.
				Popup_ModeBar_Inventory.UpdateButtonUIs();
			}
			else
			{
				MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(new SequentialPopupItem
				{
					seqType = SequentialPopupType.NoMoney,
					dialogText = LocalizationData.Format("4467", new object[]
					{
						this.itemDef.storeRequiredLevelToBuy
					}),
					titleText = LocalizationData.GetString("4326")
				}, false);
			}
		}
		else
		{
			base.TouchRelease();
		}
		if (!this.activeBunny)
		{
			Popup_ModeBar_Inventory.instance.OnButtonTapped();
		}
		else
		{
			Popup_ActiveBunnies.instance.OnButtonTapped(this.inventoryItem.guid);
		}
		return true;
	}

	public override void TouchDragStart()
	{
		// Recorded before the base call so scroll mode can measure vertical travel from where the
		// drag began.
		this.startDragPos = base.GetTouchPos(true);
		base.TouchDragStart();
	}

	public override void TouchDrag()
	{
		if (Popup_ModeBar_Inventory.instance != null)
		{
			// Any drag resets the mode bar's consecutive-tap counter.
			Popup_ModeBar_Inventory.instance.ResetConsecButtonTapCounter();
		}
		Vector2 touchPos = base.GetTouchPos(true);
		// The mode is chosen at the first call where the finger has moved since the last call, and
		// it stays fixed until release.
		if (!this.dragModeWasSet && touchPos != this.lastFingerPos)
		{
			// Converts the move direction to degrees. A move counts as vertical within 60 degrees
			// of straight up or down, that is from 30 to 150 or from -150 to -30: a move of (1, 2)
			// is about 63 degrees and vertical, while (3, 1) is about 18 degrees and not.
			float angle = Mathf.Atan2(touchPos.y - this.lastFingerPos.y, touchPos.x - this.lastFingerPos.x) * 57.29578f;
			float angleRange = 60f;
			bool isVertical = (angle <= 90f + angleRange && angle >= 90f - angleRange) || (angle <= -90f + angleRange && angle >= -90f - angleRange);
			if (isVertical && this.canDragOff)
			{
				this.StartDraggingObject();
				this.dragModeScroll = false;
				this.dragModeWasSet = true;
			}
			else if (isVertical && !this.canDragOff && this.noDragText != string.Empty)
			{
				if (!this.showedDragMessage)
				{
					if (this.isPurchase)
					{
						PlayerData.instance.CanAfford(this.itemDef, true, 0, 0, null);
					}
					else
					{
						MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(new SequentialPopupItem
						{
							seqType = SequentialPopupType.NoMoney,
							dialogText = this.noDragText,
							titleText = LocalizationData.GetString("4326")
						}, false);
					}
					this.showedDragMessage = true;
				}
			}
			else if (Mathf.Abs(touchPos.x - this.lastFingerPos.x) >= 5f)
			{
				this.dragModeScroll = true;
				this.dragModeWasSet = true;
			}
		}
		if (this.dragModeWasSet)
		{
			if (!this.dragModeScroll)
			{
				this.dragObj.TouchDrag();
			}
			else if (Mathf.Abs(touchPos.y - this.startDragPos.y) >= 60f)
			{
				if (!this.canDragOff && this.noDragText != string.Empty)
				{
					if (!this.showedDragMessage)
					{
						if (this.isPurchase)
						{
							PlayerData.instance.CanAfford(this.itemDef, true, 0, 0, null);
						}
						else
						{
							MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(new SequentialPopupItem
							{
								seqType = SequentialPopupType.NoMoney,
								dialogText = this.noDragText,
								titleText = LocalizationData.GetString("4326")
							}, false);
						}
						this.showedDragMessage = true;
					}
					else
					{
						this.scroller.Drag(base.GetTouchPos(true).x - this.lastFingerPos.x);
					}
				}
				else if (this.canDragOff)
				{
					this.StartDraggingObject();
					this.scroller.DragRelease();
					this.dragModeScroll = false;
				}
			}
			else
			{
				this.scroller.Drag(base.GetTouchPos(true).x - this.lastFingerPos.x);
			}
		}
		// Updated on every call, so both the angle test and the scroll delta use the movement
		// since the previous call.
		this.lastFingerPos = base.GetTouchPos(true);
	}

	/// <summary>
	/// Fades the slot, spawns the item's world object from its direct prefab or from the
	/// PrefabManager by resource ID, and starts that object's own drag. A bunny takes its state
	/// from the inventory item and starts lifted; any other object is initialised with the item
	/// guid, or with -1 when there is no item.
	/// </summary>
	private void StartDraggingObject()
	{
		this.icon.color = new Color(1f, 1f, 1f, 0.35f);
		this.spriteBG.color = new Color(1f, 1f, 1f, 0.35f);
		GameObject spawnedObject = null;
		if (this.itemDef.inGamePrefab != null)
		{
			spawnedObject = UnityEngine.Object.Instantiate<GameObject>(this.itemDef.inGamePrefab);
		}
		else
		{
			spawnedObject = MonoSingleton<PrefabManager>.instance.GetPrefabWithID(this.itemDef.inGamePrefabResource, default(Vector3), default(Quaternion));
		}
		this.dragObj = spawnedObject.GetComponent<DragObject>();
		this.dragObj.itemDef = this.itemDef;
		this.dragObj.name = this.itemDef.inGameName;
		FSMBunny bunny = this.dragObj.GetComponent<FSMBunny>();
		this.droppedItemDef = this.itemDef;
		// The item leaves the player's inventory as soon as the lift starts, before the object is
		// placed.
		PlayerData.instance.RemoveInventoryItem(this.inventoryItem, false);
		if (bunny == null)
		{
			if (this.inventoryItem != null)
			{
				this.dragObj.Init(this.inventoryItem.guid);
			}
			else
			{
				this.dragObj.Init(-1);
			}
			this.dragObj.isBeingDragged = true;
			this.dragObj.TouchDragStart();
		}
		else
		{
			bunny.startInLiftState = true;
			bunny.itemDef = this.itemDef;
			bunny.gameObject.name = this.inventoryItem.bunnyName;
			bunny.experience = this.inventoryItem.bunnyExperience;
			bunny.energy = this.inventoryItem.bunnyEnergy;
			bunny.Init(this.inventoryItem.guid);
			bunny.TouchDragStart();
		}
	}

	/// <summary>
	/// Ends the drag: clears the mode and the once-per-drag message flag, restores full alpha, and
	/// redraws through UpdateUI. The release then goes to the spawned object in lift mode or to the
	/// scroller in scroll mode.
	/// </summary>
	public override void TouchDragRelease(Vector2 inPos)
	{
		if (Popup_ModeBar_Inventory.instance != null)
		{
			Popup_ModeBar_Inventory.instance.ResetConsecButtonTapCounter();
		}
		this.isBeingDragged = false;
		this.showedDragMessage = false;
		this.icon.color = new Color(1f, 1f, 1f, 1f);
		this.spriteBG.color = new Color(1f, 1f, 1f, 1f);
		this.UpdateUI();
		if (this.dragModeWasSet)
		{
			this.dragModeWasSet = false;
			if (!this.dragModeScroll)
			{
				this.dragObj.TouchDragRelease(inPos);
				// After a lift, seed packets only refresh the existing button UIs, while other
				// types rebuild the strip's buttons.
				if (this.itemDef.itemType != InventoryType.SeedPacket)
				{
					Popup_ModeBar_Inventory.RefreshButtonsPlease(false);
				}
				else
				{
					Popup_ModeBar_Inventory.UpdateButtonUIs();
				}
			}
			else
			{
				this.scroller.DragRelease();
			}
		}
	}
}

/*
 * Shows one level-up reward slate: Start plays an entrance animation and a particle burst, a
 * release opens the store buy popup in level-up mode, and UpdateUI picks the icon. isImportant
 * chooses the slow or fast entrance. customIconName takes priority over itemDef for the icon, and
 * the item type then decides whether the flat decoration quad or the texture loader shows it. The
 * base class's OnEnable calls UpdateUI, so itemDef or customIconName should be assigned before the
 * button is enabled.
 */
using UnityEngine;

public class Button_LevelUpItem : Button_RubberBandBase {

	/// <summary>
	/// Not serialized, so it is only ever set at runtime; while it is null, UpdateUI shows nothing
	/// unless customIconName is set, and a release opens nothing.
	/// </summary>
	[System.NonSerialized]	public InventoryItemDef itemDef;
	
	public TextMesh labelDescription;
	/// <summary>
	/// True selects the slate animation and slamParticle; false selects the fast animation and
	/// slamParticleFast.
	/// </summary>
	public bool isImportant;
	
	public Animation slamAnimation;
	public ParticleSystem slamParticle;
	public ParticleSystem slamParticleFast;
	
	public TextureLoader iconTypeLoader;
	public GameObject iconDecoration;
	/// <summary>
	/// Any non-empty value replaces the itemDef-based icon entirely.
	/// </summary>
	public string customIconName = string.Empty;
	
	
	void Start(){
		// sfx
		if(this.isImportant){
			this.slamAnimation.Play("level_up@slate");
			// The burst is a detached clone: unparenting keeps it at its world position and keeps
			// it alive if this button is destroyed, and the four-second Destroy removes the clone
			// afterwards.
			GameObject go = (GameObject)GameObject.Instantiate(this.slamParticle.gameObject, this.slamParticle.transform.position, this.slamParticle.transform.rotation);
			go.transform.parent = null;
			go.GetComponent<ParticleSystem>().Play();
			GameObject.Destroy(go.gameObject, 4f);
		}else{
			this.slamAnimation.Play("level_up@slate_fast");
			GameObject go = (GameObject)GameObject.Instantiate(this.slamParticleFast.gameObject, this.slamParticleFast.transform.position, this.slamParticleFast.transform.rotation);
			go.transform.parent = null;
			go.GetComponent<ParticleSystem>().Play();
			GameObject.Destroy(go.gameObject, 4f);
		}
	}
	
	
	public override bool TouchRelease(){
		// A button that is not draggable returns before any popup is opened.
		if(!this.draggable) return true;
		
	
		if(this.itemDef != null){
			// Decorations and seed packets never open the buy popup from this slate.
			if(this.itemDef.itemType == InventoryType.Decoration || this.itemDef.itemType == InventoryType.SeedPacket){
				return true;
			}
			// The popup's fields are filled before ShowPopup. levelUpMode true with no sell item
			// and sellMode false is what separates this path from the store button's path.
			Popup_Store_Buy_Item popupBuy = (Popup_Store_Buy_Item)HUDManager.instance.GetPopupPrefabWithName("Store_Buy_Item");
			popupBuy.itemDef = this.itemDef;
			popupBuy.sellItem = null;
			popupBuy.sellMode = false;
			popupBuy.levelUpMode = true;
			HUDManager.instance.ShowPopup("Store_Buy_Item", false, false);
		
		}
		
		return true;
	}
	
	public override void UpdateUI(){
		
		// A custom icon uses the vertex-tint shader, a white tint and no mask texture (empty
		// second name).
		if(this.customIconName != string.Empty){
			this.iconDecoration.SetActive(false);
			this.iconTypeLoader.useShader = Shader.Find("FENSANOR Mobile/Transparent/Diffuse (Alpha) (Vertex Tint) (Clipping)");
			this.iconTypeLoader.useColor = Color.white;
			this.iconTypeLoader.SetTextureAndReload(this.customIconName, string.Empty);
			this.iconTypeLoader.gameObject.SetActive(true);
		}else if(this.itemDef != null){
			// A floor or stone decoration that has a material shows that material's texture on
			// iconDecoration instead of the loader; if the material is null, the item falls
			// through to the final else branch.
			if(this.itemDef.itemType == InventoryType.Decoration &&
				(this.itemDef.decorationType == DecorationType.Floor || this.itemDef.decorationType == DecorationType.Stone) &&
				this.itemDef.decorationMat != null){
				/////////////////////////
				// DECORATION: FLOOR/STONE
				this.iconTypeLoader.gameObject.SetActive(false);
				this.iconDecoration.gameObject.SetActive(true);
				
				if(this.itemDef.decorationMat != null){
					// Renderer.material gives this renderer its own material instance, so the
					// texture change does not reach other objects using the same material.
					this.iconDecoration.GetComponent<Renderer>().material.SetTexture("_MainTex", this.itemDef.decorationMat.mainTexture);
				}else{
					Debug.Log(this.itemDef.decorationType.ToString());
					Debug.LogError(this.itemDef.name + " decoration material is null");
				}
			}else if(this.itemDef.itemType == InventoryType.Furniture){
				this.iconDecoration.SetActive(false);
				this.iconTypeLoader.useShader = Shader.Find("FENSANOR Mobile/Transparent/Diffuse (Alpha) (Mask Color Tint) (Clipping)");
				
				// "-1" leaves the tint white; any other ID is looked up for its color.
				if(this.itemDef.furnitureColorID != "-1"){
					FurnitureColorDef colorDef = ItemData.instance.GetFurnitureColorDefWithID(this.itemDef.furnitureColorID);
					this.iconTypeLoader.useColor = colorDef.color;
				}else{
					this.iconTypeLoader.useColor = Color.white;
				}
				// Furniture loads a mask named after the icon, e.g. iconName "chair" loads
				// "chair_alpha" as the mask.
				this.iconTypeLoader.SetTextureAndReload(this.itemDef.iconName, this.itemDef.iconName + "_alpha");
				
				this.iconTypeLoader.gameObject.SetActive(true);
						
			}else{
				// All remaining types, including floor or stone without a material, get the plain
				// vertex-tint icon with a white tint and no mask.
				this.iconDecoration.SetActive(false);
				this.iconTypeLoader.useShader = Shader.Find("FENSANOR Mobile/Transparent/Diffuse (Alpha) (Vertex Tint) (Clipping)");
				this.iconTypeLoader.useColor = Color.white;
				
			
				this.iconTypeLoader.SetTextureAndReload(this.itemDef.iconName, string.Empty);
				
				this.iconTypeLoader.gameObject.SetActive(true);
				
			}
			
			
		}//end  if itemDef != null
	
	}

}

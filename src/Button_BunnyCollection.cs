/*
 * Fills a bunny collection card from itemDef and speciesDef. It shows the owned count from
 * CountData, the store name or "???" with an unknown icon when the count is zero, and a rare
 * marker.
 */
using UnityEngine;

public class Button_BunnyCollection : Button_RubberBandBase
{
	[HideInInspector]
	public InventoryItemDef itemDef;
	[HideInInspector]
	public BreedSpeciesDef speciesDef;

	public TextMesh labelName;
	public TextMesh labelDescription;
	public TextMesh labelOwnedNumber;
	public TextMesh labelDescription2;
	
	public GameObject iconRare;
	public GameObject iconUnknown;
	public GameObject normalBunny;
	
	public TextureLoader iconLoader;
	
	public override void UpdateUI()
	{
		if(itemDef == null) return;
		if(speciesDef == null) return;
		// An empty storeName stops the update, just as a missing definition does.
		if(speciesDef.storeName == string.Empty) return;
		
		// UPDATE VALUES:
		float ownedAmount =  CountData.instance.GetCount( itemDef.bunnySpeciesID, CountType.BunnyOwned);
		
		// The float count is concatenated into text, so a count of 3 shows as "3".
		labelOwnedNumber.text = "" + ownedAmount;
		
		if(ownedAmount == 0)
		{
			labelName.text = "???";
			iconUnknown.SetActiveRecursively(true);
			normalBunny.SetActiveRecursively(false);
		}
		else
		{
			labelName.text = speciesDef.storeName;
			iconUnknown.SetActiveRecursively(false);
			normalBunny.SetActiveRecursively(true);
		}
		
		if(speciesDef.isRare)
		{
			iconRare.SetActiveRecursively(true);
		}
		else
		{
			iconRare.SetActiveRecursively(false);
		}
		
		// don't try to load names while popup is off screen (paranoia - 4.3 bug)
		if ( gameObject.activeInHierarchy )
		{
			iconLoader.SetTextureAndReload( itemDef.iconName, "" );
			// The collection scroller's clipper is applied to this card's hierarchy, including the
			// icon loaded just before.
			Popup_Bunny_Collection.instance.scroller.spriteClipper.SetClipRecursively( transform );
		}
    }
}

/*
 * Fills a bug collection card from the pattern definition for patternID. It shows the owned count,
 * the name or "???" with an unknown icon when none are owned, and a rare marker.
 */
using UnityEngine;

public class Button_BugItem : Button_RubberBandBase
{
	public TextMesh labelName;
	public TextMesh labelDescription;
	public TextMesh labelOwnedNumber;
	
	public GameObject iconRare;
	public GameObject iconUnknown;
	public GameObject normalBug;
	
	public TextureLoader iconLoader;
	
	/// <summary>
	/// -1 means unset, and UpdateUI then returns without changing anything.
	/// </summary>
	[HideInInspector]
	public int patternID = -1;
	
	public override void UpdateUI()
	{
		if(patternID == -1) return;
		
		BugPatternDef patternDef = BugData.instance.GetPatternDefWithID(patternID);
		if(patternDef == null) return;
		
		// UPDATE VALUES:
		labelOwnedNumber.text = "" + patternDef.ownedNumber;
		
		if(patternDef.ownedNumber == 0)
		{
			labelName.text = "???";
			iconUnknown.SetActiveRecursively(true);
			normalBug.SetActiveRecursively(false);
		}
		else
		{
			labelName.text = patternDef.patternName;
			iconUnknown.SetActiveRecursively(false);
			normalBug.SetActiveRecursively(true);
		}
		
		if(patternDef.isRare)
		{
			iconRare.SetActiveRecursively(true);
		}
		else
		{
			iconRare.SetActiveRecursively(false);
		}
		
		// The icon is loaded and clipped only while the card is active in the hierarchy, so an
		// inactive card keeps its old icon.
		if ( gameObject.activeInHierarchy )
		{
			iconLoader.SetTextureAndReload( patternDef.iconName, "" );
			Popup_Bugs.instance.scroller.spriteClipper.SetClipRecursively( transform );
		}
    }
}

using UnityEngine;
using System.Collections.Generic;

public class Popup_ModeBar_Digging : Popup {
	public Button buttonGo;
	public Button buttonCancel;
	
	/// <summary>
	/// A snapshot of the tiles tagged when the popup opened, so Cancel can untag only the tiles
	/// added since then.
	/// </summary>
	List<ZoneGridElement> previousDigTiles = new List<ZoneGridElement>();
	
	// Overrides
	public override void UpdateUI()
	{
		
	}
	
	public override void Show() {
		isDrilldown = MonoSingleton<TutorialManager>.instance.IsDigAnotherRoomTutorialComplete();
		
		if(MonoSingleton<TutorialManager>.instance.IsDigAnotherRoomTutorialComplete()) {
			base.Show();
		}
		else {
			// HUDManager will be stuck in a bad state if we don't show this popup.  Since we're not showing it, we need to tell the HUDManager "I'm visible" with shown = true.
			shown = true;
		}
		
		previousDigTiles.Clear();
		foreach(ZoneGridElement currTile in Zone.instance.digTiles){
			previousDigTiles.Add(currTile);
		}
		
		
		Zone.instance.ShowNonReachableDigTiles(true);
		Zone.instance.SetInteractMode(InteractMode.Dig);
		UpdateUI();
	}
	
	public void ShowInTutorial() {
		shown = false; // This allows the Popup to think its an initial show.  BugFix for Popup.cs to allow the Popup to animate properly.
		
		base.Show();
		UpdateUI();
	}
	
	public override void
	ButtonRelease(string inAction)
	{
		switch(inAction)
		{
			case "Close":
			{
				AudioManager.PlaySound("Button Slide 2");
				
				//
				// Done with the event
				//
				Hide();
			} break;
			
			case "Go":
			{
				//
				// Done with the event
				//
				isDrilldown = false;
				Hide();
				AnalyticsControl.popModal();
				// Popped twice to close both this popup and the Dig bar modal that opened it.
				AnalyticsControl.popModal();
			} break;
			
			
			case "Cancel":
			{
				
				List<ZoneGridElement> removeList = new List<ZoneGridElement>();
				foreach(ZoneGridElement currTile in Zone.instance.digTiles){
					removeList.Add(currTile);
				}
				
				foreach(ZoneGridElement tileToRemove in removeList){
					// Tiles that were tagged before the popup opened stay tagged.
					if(!previousDigTiles.Contains(tileToRemove)){
						Zone.instance.TagTileForDig(tileToRemove,false);
					}
				}
				Zone.instance.UpdateTileColorsForDigTiles(false);
			} break;
		}
		
		// Call super
		base.ButtonRelease(inAction);
	}

	public override void Exit_Popup() {
		base.Exit_Popup();
		
		Zone.instance.ShowNonReachableDigTiles(false);
		Zone.instance.SetInteractMode(InteractMode.Normal);		
	}
}

/*
 * Mode bar for dig mode: until the dig-another-room tutorial is complete Show opens
 * "ModeBar_Digging" instead, Close hides it and pops one analytics modal, and leaving hides
 * unreachable dig tiles and returns the zone to Normal mode.
 */
using UnityEngine;

public class Popup_ModeBar_Dig : Popup {
	public Button buttonDig;
	public Button buttonFill;
	
	// Overrides
	public override void UpdateUI()
	{
		
	}
	
	public override void Show() {
		if(!MonoSingleton<TutorialManager>.instance.IsDigAnotherRoomTutorialComplete()) {
			HUDManager.instance.ShowPopup("ModeBar_Digging", false, false);
			return;
		}
		
		base.Show();
		UpdateUI();
	}
	
	public override void ButtonRelease (string inAction) {
		switch(inAction) {
			case "Close":
				AudioManager.PlaySound("Button Slide 2");
				Hide();
				AnalyticsControl.popModal();
				break;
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

/*
 * Mode bar for fill mode: showing it marks it as a drilldown and puts the zone in Fill interact
 * mode, and leaving returns the zone to Normal.
 */
using UnityEngine;

public class Popup_ModeBar_Filling : Popup {
	// Overrides
	public override void UpdateUI()
	{
		
	}
	
	public override void Show() {
		isDrilldown = true;
		base.Show();
		Zone.instance.SetInteractMode(InteractMode.Fill);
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
		}
		
		// Call super
		base.ButtonRelease(inAction);
	}

	public override void Exit_Popup() {
		base.Exit_Popup();

		Zone.instance.SetInteractMode(InteractMode.Normal);
		
	}
}

/*
 * Colour-edit popup: each Show points both colour sliders at the spinner's current group ID and
 * then re-initialises them. Closing the popup does no cleanup.
 */
using UnityEngine;

public class Popup_Bunny_Edit : Popup
{
	public Slider_Color sliderColorHue;
	public Slider_Color sliderColorLight;
	public Spinner_Box spinnerColor;

	public override void UpdateUI()
	{
		sliderColorHue.colorID = spinnerColor.GetCurrentGroupID();
		sliderColorLight.colorID = spinnerColor.GetCurrentGroupID();
		
		sliderColorHue.InitSliderOnSelect();
		sliderColorLight.InitSliderOnSelect();
	}

	public override void Show()
	{
		base.Show();
		UpdateUI();
	}
	
	public override void ButtonRelease( string inAction )
	{
		base.ButtonRelease(inAction);
	}
	
	public override void Exit_Popup()
	{
	}
}

/*
 * Right-side HUD button group: Init registers the food, bunny, dig and decorate buttons in the
 * inherited _buttons list, and SetEnable turns each of them on or off from its own flag.
 */
using UnityEngine;

public class HUD_RightButtons : HUD_Buttons
{
	public Button foodBtn;
	public Button bunnyBtn;
	public Button digBtn;
	public Button decorateBtn;

	/////////////////////////////////////////////////////////////////
	#region SETUP
	/////////////////////////////////////////////////////////////////

	#region INIT
	public override void Init()
	{
		_buttons.Add(foodBtn);
		_buttons.Add(bunnyBtn);
		_buttons.Add(digBtn);
		_buttons.Add(decorateBtn);
	}
	#endregion

	#region SET ENABLE/DISABLE
	/// <summary>
	/// Every flag defaults to false, so any omitted argument disables its button; for example
	/// SetEnable(true) leaves only the food button enabled.
	/// </summary>
	public void SetEnable(bool foodBtnEnable = false,
	             		  bool bunnyBtnEnable = false,
	                      bool digBtnEnable = false,
	                      bool furnitureBtnEnable = false,
                          bool decorateBtnEnable = false)
	{
		if (foodBtnEnable) foodBtn.Enable(false);
		else foodBtn.Disable(false);
		
		if (bunnyBtnEnable) bunnyBtn.Enable(false);
		else bunnyBtn.Disable(false);
		
		if (digBtnEnable) digBtn.Enable(false);
		else digBtn.Disable(false);
		
		if (decorateBtnEnable) decorateBtn.Enable(false);
		else decorateBtn.Disable(false);
	}
	#endregion 
	#endregion 
}

/*
 * Renames the bunny passed in through selectedBunny, or, when there is none, collects a name for
 * targetResponder. Show opens the on-screen keyboard with the current or default name and
 * registers TTUpdate with IntervalControl. TTUpdate cleans the typed text, copies it into the
 * label and the bunny, and hides the popup when the keyboard reports done. Exit_Popup reports the
 * result and clears all per-use state.
 */
using UnityEngine;

using System.Text.RegularExpressions;

public class Popup_Bunny_Name : Popup
{

	// Variables
	public TextMesh nameField;
	private TouchScreenKeyboard myKeyboard;
	public Transform selectedBunny;
	public string defaultName = "New Player";
	
	public ButtonResponder targetResponder;
	
	string lastKeyboardText = string.Empty;


	// Methods
	public void OnSubmit()
	{
		Hide();
	}

	public override void Show()
	{
		string initialName = string.Empty;

		if (selectedBunny != null)
		{
			initialName = selectedBunny.name;
			titleLabel.text = LocalizationData.GetString("4169");
		}
		else
		{
			initialName = defaultName;
			titleLabel.text = LocalizationData.GetString("4247");
		}

		myKeyboard = TouchScreenKeyboard.Open(initialName, TouchScreenKeyboardType.Default, true, false, false, false);
		base.Show();
		UpdateUI ();
		
		IntervalControl.registerFrameCallBack(TTUpdate, 5);
	}
	
	public override void Hide()
	{
		IntervalControl.removeFrameCallBack(TTUpdate);
		
		base.Hide();
	}
	
	void TTUpdate(float deltaTime)
	{
		if (myKeyboard.text != lastKeyboardText)
		{
			// Keeps only letters, digits, whitespace and periods, then caps the text at 20
			// characters; "Bun#ny!" becomes "Bunny".
			myKeyboard.text = Regex.Replace(myKeyboard.text, @"[^a-zA-Z0-9\s\.]", string.Empty);
			
			if (myKeyboard.text.Length > 20)
			{
				myKeyboard.text = myKeyboard.text.Substring(0, 20);
			}
			else
			{
				// Play the typing sound for each character typed
				AudioManager.PlaySound("Typing");
			}
			
			// An empty entry is shown and stored as "No Name" rather than left blank.
			if (string.IsNullOrEmpty(myKeyboard.text) )
			{
				nameField.text = "No Name";
				//custom name is only set when there is a bunny selectd
				if (selectedBunny != null)
				  selectedBunny.name = "No Name";
			}
			else
			{
				nameField.text = myKeyboard.text;
				//custom name is only set when there is a bunny selectd
				if (selectedBunny != null)
					selectedBunny.name = myKeyboard.text;
			}
			if (fitTitleToBox != null)
				fitTitleToBox.LocalizeForced();
			//custom name is only set when there is a bunny selectd
			if (selectedBunny != null)
				Zone.instance.popup_Bunny_Actions.UpdateUI();
			
			// Stores the cleaned text, so the write-back above is not seen as a new change on the
			// next tick.
			lastKeyboardText = myKeyboard.text;
		}
		
		
		
		if ( myKeyboard.done == true )
		{
			Hide();
		}
	}

	public override void ButtonRelease( string inAction )
	{
		base.ButtonRelease( inAction );
	}

	public override void Exit_Popup()
	{
		if (selectedBunny != null)
		{
			// Renaming a bunny advances quest "698" by one. Without a bunny, the name goes to the
			// responder as "Name:" followed by the label text.
			MonoSingleton<QuestData>.instance.IncrementQuestWithID("698", 1);
			Zone.instance.popup_Bunny_Actions.UpdateUI();
		}
		else if (targetResponder != null)
		{
			targetResponder.ButtonRelease("Name:" + nameField.text);

			if (fitTitleToBox != null)
				fitTitleToBox.LocalizeForced();
		}

		base.Exit_Popup();
		
		myKeyboard.active = false;
		selectedBunny = null;
		
		targetResponder = null;
		
		AnalyticsControl.popModal();
	}

}

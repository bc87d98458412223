/*
 * Lets a player enter a name and start playing. Show sets the title by isFirstPlay, shows the
 * placeholder and works out how far the popup slides up for the on-screen keyboard. The "Name"
 * action opens the keyboard, and Update polls it every frame to filter, cap and mirror the text
 * into nameText and toggle Play. "Play" falls back to "New Player" and, when online, loads the
 * main scene with that name.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class Popup_New_User : Popup
{
	public TextMesh nameField;

	public GameObject buttonClose;

	public Button buttonPlay;

	public Button buttonExisting;

	public TweenPosition keyboardTweenPosition;

	private string defaultName = "New Player";

	private string nameText = string.Empty;

	/// <summary>
	/// myKeyboard and keyboardShown both gate ShowKeyboard, so only one keyboard is opened at a
	/// time.
	/// </summary>
	private TouchScreenKeyboard myKeyboard;

	private bool keyboardShown;

	/// <summary>
	/// Text seen on the previous frame; filtering runs only when the keyboard text differs from it.
	/// </summary>
	private string lastKeyboardText = string.Empty;

	public bool isFirstPlay = true;

	public TextFitToBox nameFitToBox;

	public ButtonResponder targetResponder;

	public void OnSubmit()
	{
		Hide();
	}

	public override void Show()
	{
		base.Show();
		if (isFirstPlay)
		{
			buttonClose.SetActive(false);
			titleLabel.text = LocalizationData.GetString("4300");
		}
		else
		{
			buttonClose.SetActive(true);
			titleLabel.text = LocalizationData.GetString("4177");
		}
		nameText = string.Empty;
		nameField.text = LocalizationData.GetString("4319");
		GetComponent<SnapToScreenEdge>().UpdatePos();
		keyboardTweenPosition.from = base.transform.localPosition;
		// The lift is 196 units on tablets and 144 otherwise. For example, a popup at y -300
		// tweens to -156 on a phone.
		int keyboardLift = ((!MonoSingletonNoCreate<PlatformManager>.instance.isTablet) ? 144 : 196);
		keyboardTweenPosition.to = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y + (float)keyboardLift, base.transform.localPosition.z);
		UpdateUI();
	}

	public override void Hide()
	{
		base.Hide();
	}

	private void ShowKeyboard()
	{
		if (!keyboardShown && myKeyboard == null)
		{
			DLog("Showing Touch Keyboard");
			// The keyboard opens prefilled with the current nameText, and the popup tweens up.
			myKeyboard = TouchScreenKeyboard.Open(nameText);
			keyboardShown = true;
			keyboardTweenPosition.Play(true);
		}
	}

	private void HideKeyboard()
	{
		if (keyboardShown)
		{
			DLog("Hiding Touch Keyboard");
			if (myKeyboard != null)
			{
				myKeyboard.active = false;
				myKeyboard = null;
			}
			keyboardShown = false;
			keyboardTweenPosition.Play(false);
		}
	}

	private void Update()
	{
		// An empty name shows the localized placeholder while the keyboard is closed, but a blank
		// field while typing.
		if (string.IsNullOrEmpty(nameText))
		{
			if (keyboardShown)
			{
				nameField.text = string.Empty;
			}
			else
			{
				nameField.text = LocalizationData.GetString("4319");
			}
		}
		else
		{
			nameField.text = nameText;
			if (nameFitToBox != null)
			{
				nameFitToBox.LocalizeForced();
			}
		}
		if (string.IsNullOrEmpty(nameText))
		{
			buttonPlay.Disable(true);
		}
		else
		{
			buttonPlay.Enable(true);
		}
		if (myKeyboard == null)
		{
			return;
		}
		if (myKeyboard.text != lastKeyboardText)
		{
			// Only ASCII letters, digits, whitespace and periods survive, so "Bob!_1" becomes
			// "Bob1". Text longer than 20 characters is cut to 20 without the typing sound.
			myKeyboard.text = Regex.Replace(myKeyboard.text, "[^a-zA-Z0-9\\s\\.]", string.Empty);
			if (myKeyboard.text.Length > 20)
			{
				myKeyboard.text = myKeyboard.text.Substring(0, 20);
			}
			else
			{
				AudioManager.PlaySound("Typing");
			}
			if (string.IsNullOrEmpty(myKeyboard.text))
			{
				nameText = string.Empty;
			}
			else
			{
				nameText = myKeyboard.text;
			}
			lastKeyboardText = myKeyboard.text;
		}
		// nameText follows the filtered keyboard text every frame, so the Play button state
		// matches what was typed.
		nameText = myKeyboard.text;
		if (string.IsNullOrEmpty(nameText))
		{
			buttonPlay.Disable(true);
		}
		else
		{
			buttonPlay.Enable(true);
		}
		// The keyboard is closed here when the user finishes or the system keyboard is no longer
		// visible.
		if (myKeyboard.done || !UnityEngine.TouchScreenKeyboard.visible)
		{
			HideKeyboard();
		}
	}

	public override void ButtonRelease(string inAction)
	{
		switch (inAction)
		{
		case "Name":
			if (!keyboardShown)
			{
				ShowKeyboard();
			}
			break;
		case "Play":
		{
			HideKeyboard();
			if (string.IsNullOrEmpty(nameText))
			{
				// An empty name is replaced by the default before any check.
				nameText = "New Player";
			}
			MainMenuSceneControl mainMenu = (MainMenuSceneControl)SceneControl.GetSceneControl(TTScene.MainMenu);
			// Without a connection, the name is cached on the main menu and a need-internet popup
			// is shown. The early return skips base.ButtonRelease.
			if (!InternetConnectionControl.reevaluateConnection(true))
			{
				mainMenu.newUserCachedUserAlias = nameText;
				mainMenu.ShowNeedInternetToPlayFirstSessionPopup();
				return;
			}
			HUDManager.instance.GetPopupPrefabWithName("MM_Switch_User").InstantHide();
			InstantHide();
			mainMenu.SetUserDataAndLoadMainScene(nameText);
			break;
		}
		case "Existing":
			SocialControl.LoadAlreadyExisting("fb", null, null);
			break;
		}
		base.ButtonRelease(inAction);
	}

	public override void Exit_Popup()
	{
		// On exit the keyboard is closed, the responder reference dropped and the analytics modal
		// popped.
		base.Exit_Popup();
		HideKeyboard();
		targetResponder = null;
		AnalyticsControl.popModal();
	}
}

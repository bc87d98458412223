/*
 * Shows the current player's alias and the Facebook and Game Center link state, lets the player
 * link or unlink either account, and edits the alias through the on-screen keyboard. Show reloads
 * the alias into nameText, and UpdateUI redraws both social sections. Each section asks its
 * control singleton for a profile image, which arrives through a callback. While the keyboard is
 * open, Update filters and caps the typed text every frame and mirrors it into nameText.
 * HideKeyboard then writes a changed, non-empty alias to UserControl.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using BVModels;

//popup to show and edit the player's account
public class Popup_Settings_Account : Popup
{
	public bool debugFBLinked = false;
	public bool debugGCLinked = false;
	
	public TextMesh labelAccountAlias = null;
	
	public TextMesh labelFBText = null;
	public Button buttonFBLink = null;
	public Button buttonFBUnlink = null;
	public exSprite spriteFBImage = null;
	public GameObject iconFBLinked = null;
	public GameObject iconFBNotLinked = null;
	
	public TextMesh labelGCText = null;
	public Button buttonGCLink = null;
	public Button buttonGCUnlink = null;
	public exSprite spriteGCImage = null;
	public GameObject iconGC6Linked = null;
	public GameObject iconGC7Linked = null;
	public GameObject iconGC6NotLinked = null;
	public GameObject iconGC7NotLinked = null;
	
	public TextMesh labelBottomText = null;
	
	/// <summary>
	/// Set only between ShowKeyboard and HideKeyboard; Update polls it each frame while it is set.
	/// </summary>
	private TouchScreenKeyboard myKeyboard = null;
	
	private bool keyboardShown = false;
	
	/// <summary>
	/// Working copy of the alias being edited; Update draws it into labelAccountAlias and
	/// HideKeyboard saves it.
	/// </summary>
	private string nameText = string.Empty;
	
	/// <summary>
	/// Text from the previous keyboard change, so filtering, truncation and the typing sound run
	/// only when the text differs.
	/// </summary>
	private string lastKeyboardText = string.Empty;


	
	public override void Start()
	{
		base.Start();
		//update account txt
		this.Show();
	}
	
	public override void Show()
	{
		base.Show();
		// Resets the edit buffer to the saved alias, so unsaved text from an earlier edit is
		// dropped each time the popup is shown.
		nameText = UserControl.saveAliasOfCurrentPlayer;
		
		UpdateUI();
	}
	
	public override void UpdateUI()
	{
		labelAccountAlias.text = UserControl.saveAliasOfCurrentPlayer;
		
		if(fitTitleToBox!=null) fitTitleToBox.enabled = true;
		
		// Both the Facebook and Game Center sections are refreshed here.
		UpdateFBUI();
		UpdateGCUI();
		
		// The bottom text depends only on whether at least one of the two account types is linked.
		if(UserControl.isSocialAccountTypeLinked("fb") || UserControl.isSocialAccountTypeLinked("gc"))
		{
			labelBottomText.text = LocalizationData.GetString("4186");
		}
		else
		{
			labelBottomText.text = LocalizationData.GetString("4324");
			// The localized string holds line breaks as a backslash followed by n, and they are
			// turned into real newlines here.
			labelBottomText.text = labelBottomText.text.Replace("\\n","\n");
		}
	}
	
	/// <summary>
	/// Shows exactly one of the link and unlink buttons and one of the linked and unlinked icons.
	/// The alias label and profile sprite appear only when linked, and the image is requested only
	/// if an account record exists.
	/// </summary>
	private void UpdateFBUI()
	{
		if(UserControl.isSocialAccountTypeLinked("fb"))
		{
			buttonFBUnlink.gameObject.SetActive(true);
			buttonFBLink.gameObject.SetActive(false);
			
			labelFBText.text = UserControl.GetSocialAccountAliasByType("fb");
			iconFBLinked.gameObject.SetActive(true);
			iconFBNotLinked.gameObject.SetActive(false);
			
			spriteFBImage.gameObject.SetActive(true);
			
			SocialAccount socialAccount = UserControl.GetSocialAccountByType("fb");
			
			if(socialAccount != null)
			{
				//load image
				MonoSingletonNoCreate<FacebookControl>.instance.GetSocialAccountProfileImage(GotFacebookProfileImage, socialAccount.socialId);
			}
		}
		else
		{
			buttonFBUnlink.gameObject.SetActive(false);
			buttonFBLink.gameObject.SetActive(true);
			
			labelFBText.text = string.Empty;
			iconFBLinked.gameObject.SetActive(false);
			iconFBNotLinked.gameObject.SetActive(true);
			
			spriteFBImage.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Callback for the profile image request; it skips when no texture arrives or the sprite
	/// reference is unset, and otherwise puts the texture on the sprite's material.
	/// </summary>
	private void GotFacebookProfileImage(Texture2D texture = null)
	{
		if(texture != null && spriteFBImage != null)
		{
			spriteFBImage.gameObject.GetComponent<Renderer>().material.mainTexture = texture;
		}
	}
	
	private void UpdateGCUI()
	{
		// Chooses which of the two Game Center icon sets is shown; in either link state only one
		// of the four icons ends up active.
		bool gc7Version = MonoSingletonNoCreate<GameCenterControl>.instance.useGC7Icon;
		
		if(UserControl.isSocialAccountTypeLinked("gc"))
		{
			buttonGCUnlink.gameObject.SetActive(true);
			buttonGCLink.gameObject.SetActive(false);
			
			labelGCText.text = UserControl.GetSocialAccountAliasByType("gc");
			iconGC7Linked.gameObject.SetActive(gc7Version);
			iconGC6Linked.gameObject.SetActive(!gc7Version);
			iconGC7NotLinked.gameObject.SetActive(false);
			iconGC6NotLinked.gameObject.SetActive(false);
			
			spriteGCImage.gameObject.SetActive(true);
			
			SocialAccount socialAccount = UserControl.GetSocialAccountByType("gc");
			
			if(socialAccount != null)
			{
				//load image
				MonoSingletonNoCreate<GameCenterControl>.instance.GetSocialAccountProfileImage(GotGameCenterProfileImage, socialAccount.socialId);
			}
		}
		else
		{
			buttonGCUnlink.gameObject.SetActive(false);
			buttonGCLink.gameObject.SetActive(true);
			
			labelGCText.text = string.Empty;
			iconGC7NotLinked.gameObject.SetActive(gc7Version);
			iconGC6NotLinked.gameObject.SetActive(!gc7Version);
			iconGC7Linked.gameObject.SetActive(false);
			iconGC6Linked.gameObject.SetActive(false);
			
			spriteGCImage.gameObject.SetActive(false);
		}
	}
	
	private void GotGameCenterProfileImage(Texture2D texture = null)
	{
		if(texture != null && spriteGCImage != null)
		{
			spriteGCImage.gameObject.GetComponent<Renderer>().material.mainTexture = texture;
		}
	}
	
	/// <summary>
	/// Handles this popup's own actions first, then always passes the action to the base class,
	/// including Close, which turns off title fitting before that.
	/// </summary>
	public override void ButtonRelease(string inAction)
	{
		switch(inAction)
		{
		case "Rename":
			if(!keyboardShown)
				ShowKeyboard();
			break;
		
		case "FBLink":
			Debug.Log(" *-* LINK GAMECENTER LINK FACEBOOK LINK FACEBOOK LINK *-* ");
			// Linking and unlinking go through SocialControl with the account type key and null
			// for both other arguments.
			SocialControl.LinkAccount("fb", null, null);
			break;
		
		case "FBUnlink":
			Debug.Log(" !-! unlink FACEBOOK LINK FACEBOOK LINK FACEBOOK unlink !-! ");
			SocialControl.UnLinkAccount("fb", null, null);
			break;
			
		case "GCLink":
			Debug.Log(" *-* LINK GAMECENTER LINK GAMECENTER LINK GAMECENTER LINK *-* ");
			SocialControl.LinkAccount("gc", null, null);
			break;
		
		case "GCUnlink":
			Debug.Log(" !-! unlink GAMECENTER LINK GAMECENTER LINK GAMECENTER unlink !-! ");
			SocialControl.UnLinkAccount("gc", null, null);
			break;
			
		case "Close":
			if(fitTitleToBox!=null) fitTitleToBox.enabled = false;
			break;
		
		default:
			break;
		}
		
		base.ButtonRelease(inAction);
	}
	
	/// <summary>
	/// Deletes the save directory at basePath plus the current player's id, clears UserControl's
	/// user data, then loads the main menu scene.
	/// </summary>
	private void DeleteLocalDataAndGoToMainMenu()
	{
		//delete all user saved data directory
		MonoSingletonNoCreate<SaveLoadManager>.instance.deleteDirectory(MonoSingletonNoCreate<SaveLoadManager>.instance.basePath+UserControl.bvIdOfCurrentPlayer,true);
		
		//delete all user saved data from UserControl
		UserControl.ClearAllUserData();
		
		SceneControl.LoadScene(TTScene.MainMenu, false, false);
	}
	
	public override void Hide()
	{
		base.Hide();
	}
	
	/// <summary>
	/// Opens the keyboard prefilled with the current nameText, only when it is not flagged as shown
	/// and no keyboard instance exists.
	/// </summary>
	private void ShowKeyboard()
	{
		if(keyboardShown == false)
		{
			if(myKeyboard == null)
			{
				myKeyboard = TouchScreenKeyboard.Open(nameText);
				keyboardShown = true;
			}
		}
	}
	
	/// <summary>
	/// Closes the keyboard and commits the edit. An empty name falls back to the saved alias, and
	/// only a different name is written to UserControl and refreshed in the top bar. Does nothing
	/// unless the keyboard is flagged as shown.
	/// </summary>
	private void HideKeyboard()
	{
		if(keyboardShown == true)
		{
			if(myKeyboard != null)
			{
				myKeyboard.active = false;
				myKeyboard = null;
			}
			
			keyboardShown = false;
			
			if(string.IsNullOrEmpty(nameText))
			{
				nameText = UserControl.saveAliasOfCurrentPlayer;
				labelAccountAlias.text = nameText;
			}
			
			if(nameText != UserControl.saveAliasOfCurrentPlayer)
			{
				//new alias was set so we need to save this
				UserControl.saveAliasOfCurrentPlayer = this.nameText;
				
				MonoSingleton<HUD_TopBar>.instance.UpdatePlayerUI();
			}
		}
	}
	
	/// <summary>
	/// Runs every frame: redraws the alias label from nameText and forces the title fitter to
	/// relocalize. While a keyboard is open, it cleans that keyboard's text and closes it when done
	/// or no longer visible.
	/// </summary>
	void Update()
	{
		labelAccountAlias.text = nameText;
		if (fitTitleToBox != null)
		{
			fitTitleToBox.LocalizeForced();
		}
		
		if(myKeyboard != null)
		{
			string enteredText = myKeyboard.text;
			
			if(enteredText != lastKeyboardText)
			{
				// Keeps only ASCII letters, digits, whitespace and dots, e.g. "Bob!_1" becomes
				// "Bob1".
				myKeyboard.text = Regex.Replace(myKeyboard.text, @"[^a-zA-Z0-9\s\.]", string.Empty);
				
				//we only want a limited amount of text
				if(myKeyboard.text.Length > 20)
				{
					myKeyboard.text = myKeyboard.text.Substring(0, 20);
				}
				else
				{
					// The typing sound plays only when no truncation was needed, so a 25-character
					// entry is cut to its first 20 characters without a sound.
					AudioManager.PlaySound("Typing");
				}
				
				//then check if name is empty
				if(string.IsNullOrEmpty(myKeyboard.text))
				{
					this.nameText = string.Empty;
				}
				else
				{
					this.nameText = myKeyboard.text;
				}
				
				lastKeyboardText = myKeyboard.text;
			}
			
			// nameText is overwritten from the keyboard every frame, not only when the text
			// changes.
			nameText = myKeyboard.text;
			
			// Either submitting or dismissing the keyboard closes it, and closing also commits the
			// alias.
			if(myKeyboard.done || !TouchScreenKeyboard.visible)
			{
				HideKeyboard();
			}
		}
	}
	
	public override void Exit_Popup()
	{
		// The base exit runs first; HideKeyboard then saves any pending alias change.
		base.Exit_Popup();
		
		HideKeyboard();
	}
}

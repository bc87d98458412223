/*
 * Static entry point for social account actions and the popups around them. LoadAlreadyExisting,
 * LinkAccount and UnLinkAccount first check the internet connection; on failure they show an OK
 * dialog and stop. Otherwise they hand off to the Facebook or Game Center control by account type,
 * and any other type does nothing. The remaining methods report login state, refresh or show named
 * HUD popups, and shorten aliases for display.
 */
using System;
using UnityEngine;
using Prime31;

//--------------------------------------------------------------
public class SocialControl
{
	/// <summary>
	/// Default width used by GetAdjustedSocialAlias when no limit is given.
	/// </summary>
	private const int MAX_SHOWN_CHARS_IN_SOCIAL_ALIAS = 12;

	#region "Public Functions"

	//--------------------------------------------------------------
	public static void LoadAlreadyExisting(string socialAccountType, delegateNetworkData callBack = null, delegateNetworkData failCallBack = null)
	{		
		Debug.Log("LoadAlreadyExisting() : " + socialAccountType);
		// This call passes true to the connection check, while linking and unlinking pass false.
		if(VerifyInternetForSocialAction(true))
		{
			switch (socialAccountType)
			{
			case SocialAccountType.Facebook:
				FacebookControl.instance.LoadAlreadyExisting();
				break;
				
			case SocialAccountType.GameCenter:
				GameCenterControl.instance.LoadAlreadyExisting();
				break;
			}
		}
	}
	
	//--------------------------------------------------------------
	public static void LinkAccount(string socialAccountType, delegateNetworkData callBack = null, delegateNetworkData failCallBack = null)
	{
		Debug.Log("LinkAccount() : " + socialAccountType);
		if(VerifyInternetForSocialAction(false))
		{
			switch (socialAccountType)
			{
			case SocialAccountType.Facebook:
				FacebookControl.instance.LinkAccount();
				break;
				
			case SocialAccountType.GameCenter:
				GameCenterControl.instance.LinkAccount();
				break;
			}
		}
	}
	
	//--------------------------------------------------------------
	public static void UnLinkAccount(string socialAccountType, delegateNetworkData callBack = null, delegateNetworkData failCallBack = null)
	{
		Debug.Log("UnLinkAccount() : " + socialAccountType);
		if(VerifyInternetForSocialAction(false))
		{
			switch (socialAccountType)
			{
			case SocialAccountType.Facebook:
				FacebookControl.instance.UnLinkAccount();
				break;
				
			case SocialAccountType.GameCenter:
				GameCenterControl.instance.UnLinkAccount();
				break;
			}
		}
	}

	//--------------------------------------------------------------
	static bool VerifyInternetForSocialAction(bool doFullCheck = false)
	{
		// When the connection check fails, the dialog appears only if the OK_Dialog prefab is
		// found. False is returned either way, so the caller skips the action.
		if(InternetConnectionControl.reevaluateConnection(doFullCheck) == false)
		{
			var prefabPopup = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
			if(prefabPopup != null)
			{
				// The title and text are looked up by localization string ID.
				prefabPopup.UpdateTitle(LocalizationData.GetString("4298"));
				prefabPopup.dialogText = LocalizationData.GetString("4464");
				HUDManager.instance.ShowPopup("OK_Dialog", false, SplashScreen.instance.IsShown());
			}

			return false;
		}
		
		return true;
	}

	//--------------------------------------------------------------
	public static bool IsLoggedIn(string socialAccountType)
	{
		// Facebook and Game Center ask their own controls; every other type reports not logged in.
		switch (socialAccountType)
		{
		case SocialAccountType.GameCenter:
			return GameCenterControl.instance.IsLoggedIn();
		case SocialAccountType.Facebook:
			return FacebookControl.instance.IsLoggedIn();
		}
	
		return false;
	}

	//--------------------------------------------------------------
	public static void RefreshAccountSettingsPopupUI()
	{
		// Does nothing when the popup prefab is not found; only the popup named for Android is
		// refreshed.
		var prefabPopup = (Popup_Settings_Account)HUDManager.instance.GetPopupPrefabWithName("Settings_Account_Android");
		if(prefabPopup != null)
		{
			prefabPopup.UpdateUI();
		}
	}

	//--------------------------------------------------------------
	public static void RefreshBuddyListPopupUI()
	{
		var prefabPopup = (Popup_Buddy_Items)HUDManager.instance.GetPopupPrefabWithName("Buddy_List");
		if(prefabPopup != null)
		{
			prefabPopup.UpdateUI();
		}
	}

	//--------------------------------------------------------------
	public static void ShowWarningPopup(string message, Action OnOkReleasedCallback = null)
	{
		// The message and OK callback are set on the prefab before ShowPopup, so the shown warning
		// uses them.
		var prefabPopup = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("Warning");
		if(prefabPopup != null)
		{
			prefabPopup.dialogText = message;
			prefabPopup.okReleasedCallBack = OnOkReleasedCallback;
			HUDManager.instance.ShowPopup("Warning", false, SplashScreen.instance.IsShown());
		}
	}

	//--------------------------------------------------------------
	public static void ShowLoadingPopup()
	{
		Debug.Log("*** SHOW");
		// The third argument passes whether the splash screen is showing, as the other popup calls
		// here do.
		HUDManager.instance.ShowPopup("Loading_Spiral", false, SplashScreen.instance.IsShown());
	}

	//--------------------------------------------------------------
	public static void HideLoadingPopup()
	{
		Debug.Log("*** HIDE");
		HUDManager.instance.GetPopupPrefabWithName("Loading_Spiral").Hide();
	}

	//--------------------------------------------------------------
	public static string GetAdjustedSocialAlias(string socialAlias, int charLimit=-1)
	{
		// A limit of -1 stands for the default of 12 characters.
		if(charLimit == -1)
		{
			charLimit = MAX_SHOWN_CHARS_IN_SOCIAL_ALIAS;
		}
		// Longer aliases are cut and given an ellipsis, so the result can run three characters
		// over the limit. A 16-character alias with limit 12 becomes its first 12 characters plus
		// "...", 15 in all. A null alias throws here.
		if(socialAlias.Length > charLimit)
		{
			socialAlias = socialAlias.Substring(0, charLimit) + "...";
		}
		return socialAlias;
	}
	
	#endregion
}

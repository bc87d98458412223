/*
 * Opens the newspaper and feedback HTML pages through the HUD popup system, but only when a server
 * call can be attempted. If it can't, a localized OK dialog is shown, and only when the user
 * asked. The newspaper is shown inside the "HTML" popup, and two static flags are set when it
 * opens. These flags ignore repeat requests while it is up and let the close callback record the
 * news version as seen. Feedback only configures the HTML popup to build its URL, then opens that
 * URL outside the game without showing the popup.
 */
using System;
using UnityEngine;

public class HTMLManager
{
	private static bool _showingPopup;

	private static bool _showingNews;

	public static void showNewspaperIfNew()
	{
		// Auto-shows news only in the player's own den after the whole tutorial is done, and only
		// when the configured version is not "-1" or "0" and differs from the version recorded as
		// seen.
		if (UserControl.IsMyDen && ConfControl.newsVersion != "-1" && ConfControl.newsVersion != "0" && ConfControl.newsVersion != PlayerData.instance.newsVersionSeen && MonoSingleton<TutorialManager>.instance.IsEntireTutorialCompleted())
		{
			HTMLManager.showNewspaper(false);
		}
	}

	public static void showNewspaper(bool fromUserInput)
	{
		if (HTMLManager._showingPopup)
		{
			
		}
		else if (!InternetConnectionControl.canAttemptVolatileServerCall())
		{
			if (fromUserInput)
			{
				Popup_OK_Dialog popup_OK_Dialog = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
				popup_OK_Dialog.titleLabel.text = LocalizationData.GetString("4298");
				popup_OK_Dialog.dialogText = LocalizationData.GetString("4303");
				popup_OK_Dialog.isSequential = true;
				HUDManager.instance.ShowPopup("OK_Dialog", false, false);
			}
		}
		else
		{
			// Both flags are set before the popup is shown, so further calls return at the first
			// check until onPopupClose clears them.
			HTMLManager._showingPopup = true;
			HTMLManager._showingNews = true;
			Popup_HTML popup_HTML = (Popup_HTML)HUDManager.instance.GetPopupPrefabWithName("HTML");
			popup_HTML.type = HTML_Popup_Type.Newspaper;
			// The close callback is what clears _showingPopup; if it never fires, every later
			// newspaper or feedback request is ignored.
			popup_HTML.closeCallback = new Action(HTMLManager.onPopupClose);
			HUDManager.instance.ShowPopup("HTML", false, false);
		}
	}

	public static void showFeedback(bool fromUserInput)
	{
		if (HTMLManager._showingPopup)
		{
			
		}
		else if (!InternetConnectionControl.canAttemptVolatileServerCall())
		{
			if (fromUserInput)
			{
				Popup_OK_Dialog popup_OK_Dialog = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
				popup_OK_Dialog.titleLabel.text = LocalizationData.GetString("4298");
				popup_OK_Dialog.dialogText = LocalizationData.GetString("4443");
				popup_OK_Dialog.isSequential = true;
				HUDManager.instance.ShowPopup("OK_Dialog", false, false);
			}
		}
		else
		{
			// setupPopupForType must run before GetUrl so that the popup holds the feedback URL.
			// The popup itself is never shown here, so _showingPopup stays unchanged.
			Popup_HTML popup_HTML = (Popup_HTML)HUDManager.instance.GetPopupPrefabWithName("HTML");
			popup_HTML.type = HTML_Popup_Type.Feedback;
			popup_HTML.setupPopupForType(HTML_Popup_Type.Feedback);
			Application.OpenURL(popup_HTML.GetUrl());
		}
	}

	private static void onPopupClose()
	{
		HTMLManager._showingPopup = false;
		// Only a newspaper close copies newsVersion into newsVersionSeen, so showNewspaperIfNew
		// stays quiet until the configured version changes.
		if (HTMLManager._showingNews)
		{
			HTMLManager._showingNews = false;
			PlayerData.instance.newsVersionSeen = ConfControl.newsVersion;
		}
	}
}

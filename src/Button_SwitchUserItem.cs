/*
 * Represents one saved account in the account-switch popup and carries out its Play and Delete
 * actions. Play hides that popup, loads the chosen save into UserControl and then loads the main
 * scene. Delete asks for confirmation through a yes/no popup that calls back into this button. On
 * yes, the user's files are removed and the parent popup rebuilds its account buttons. UpdateUI
 * shows either the Play or the Delete button, depending on the parent popup's edit mode.
 */
using UnityEngine;

public class Button_SwitchUserItem : Button_RubberBandBase
{
	/// <summary>
	/// Set at runtime rather than in the inspector. Every action and UpdateUI read it.
	/// </summary>
	[System.NonSerialized]
	public GlobalStateSaveData saveData;

	public GameObject buttonPlay;

	public GameObject buttonDelete;

	public TextMesh labelDescription;

	public Popup_Switch_Accounts parentPopupSwitchAccounts;

	public override void ButtonRelease(string inAction)
	{
		switch (inAction)
		{
		case "Play":
		{
			Popup_Switch_Accounts popup_Switch_Accounts = (Popup_Switch_Accounts)HUDManager.instance.GetPopupPrefabWithName("MM_Switch_User");
			popup_Switch_Accounts.InstantHide();
			UserControl.SetCurrentUserDataFromSaveFile(saveData);
			UnityEngine.Debug.LogWarning("**** Play with socialId=" + UserControl.socialIdOfCurrentPlayer + " saveAlias=" + UserControl.saveAliasOfCurrentPlayer);
			MainMenuSceneControl mainMenuSceneControl = (MainMenuSceneControl)SceneControl.GetSceneControl(TTScene.MainMenu);
			mainMenuSceneControl.LoadMainScene();
			break;
		}
		case "Delete":
		{
			string text = string.Empty;
			// The confirmation message differs when the save has linked social accounts.
			if (saveData.globalState.socialAccounts != null && saveData.globalState.socialAccounts.Count > 0)
			{
				text = LocalizationData.GetString("4468");
			}
			else
			{
				text = LocalizationData.GetString("4469");
			}
			Popup_YesNo_Dialog popup_YesNo_Dialog = (Popup_YesNo_Dialog)HUDManager.instance.GetPopupPrefabWithName("YesNo_Dialog");
			// Turns literal backslash-n sequences in the localized text into real line breaks.
			text = text.Replace("\\n", "\n");
			popup_YesNo_Dialog.dialogText = text;
			popup_YesNo_Dialog.yesNoOption = "DeleteAccount";
			// This button is the responder. The YesDeleteAccount and NoDeleteAccount cases below
			// share the option name set above.
			popup_YesNo_Dialog.yesNoResponder = this;
			popup_YesNo_Dialog.isSequential = false;
			HUDManager.instance.ShowPopup("YesNo_Dialog", false, true);
			break;
		}
		case "YesDeleteAccount":
		{
			UnityEngine.Debug.Log("YesDeleteAccount");
			MonoSingletonNoCreate<SaveLoadManager>.instance.DeleteUserFiles(saveData.globalState.bvId);
			// If the deleted account is the one in use, the in-memory user data is cleared too.
			if (UserControl.bvIdOfCurrentPlayer == saveData.globalState.bvId)
			{
				UserControl.ClearAllUserData();
			}
			Popup_Switch_Accounts popup_Switch_Accounts = (Popup_Switch_Accounts)HUDManager.instance.GetPopupPrefabWithName("MM_Switch_User");
			// The buttons are cleared and rebuilt from the remaining saves. With none left, edit
			// mode is turned off before the popup redraws.
			popup_Switch_Accounts.ClearButtons();
			popup_Switch_Accounts.RefreshAccountButtons();
			if (popup_Switch_Accounts.GetAccountCount() <= 0)
			{
				popup_Switch_Accounts.editMode = false;
			}
			popup_Switch_Accounts.UpdateUI();
			break;
		}
		case "NoDeleteAccount":
			// Returns without passing the action to the base class, unlike the other cases.
			UnityEngine.Debug.Log("NoDeleteAccount");
			return;
		}
		base.ButtonRelease(inAction);
	}

	public override void UpdateUI()
	{
		string text = saveData.globalState.saveAlias;
		if (string.IsNullOrEmpty(text))
		{
			// An empty alias falls back to a fixed display name.
			text = "Fluffy Bunnyz";
		}
		if (parentPopupSwitchAccounts.editMode)
		{
			buttonDelete.SetActiveRecursively(true);
			buttonPlay.SetActiveRecursively(false);
		}
		else
		{
			buttonPlay.SetActiveRecursively(true);
			buttonDelete.SetActiveRecursively(false);
		}
		// The alias is shortened to the HUD's maximum name length before display.
		labelDescription.text = SocialControl.GetAdjustedSocialAlias(text, HUDManager.instance.maxNameLength);
	}
}

/*
 * Handles main-menu button releases: "SwitchUser" shows the switch-user popup and hides this menu,
 * and "Play" loads the shown save file into the current user data and then loads the main scene.
 */
using UnityEngine;

public class HUD_MainMenu_Buttons : ButtonResponder
{
	public TextMesh labelUser;

	public override void ButtonRelease( string inAction )
	{
		switch (inAction)
		{
		case "SwitchUser":
			Popup_Switch_Accounts switchAccountsPopup = (Popup_Switch_Accounts)HUDManager.instance.GetPopupPrefabWithName("MM_Switch_User");
			HUDManager.instance.ShowPopup("MM_Switch_User", false, true);
			
			// inact self.
			gameObject.SetActive(false);
			break;

		case "Play":
			MainMenuSceneControl sceneControlMM = (MainMenuSceneControl)SceneControl.GetSceneControl(TTScene.MainMenu);

			// With no shown save file this only logs an error, so the current user data stays
			// unchanged and the main scene still loads.
			if(sceneControlMM.shownUserSaveFile == null)
			{
				Debug.LogError("*** null save file and user pressed play. This shouldn't be possible");
			}
			else
			{
				UserControl.SetCurrentUserDataFromSaveFile(sceneControlMM.shownUserSaveFile);
			}

			Debug.LogWarning("**** Playing with saveAlias=" + UserControl.saveAliasOfCurrentPlayer + " socialId=" + UserControl.socialIdOfCurrentPlayer + " bvId="+UserControl.bvIdOfCurrentPlayer);
			sceneControlMM.LoadMainScene();
			break;
		}	
	}
}

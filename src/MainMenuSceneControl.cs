/*
 * Decides where the player goes when the menu scene starts. InitScene reads the last played user's
 * save and, in priority order, shows the first-start popup, goes to a buddy's Main, shows the
 * switch-user popup, sends a returning visitor back to their own save, enters the only save
 * directly, or shows the menu for the most recent user. Every branch marks the scene InitFinished.
 * LoadMainScene hides any shown MM_ popups and the menu buttons, shows the splash, waits briefly
 * if anything was hidden, then loads Main asynchronously. The no-internet popup retries after two
 * seconds until a connection is found.
 */
using System.Collections;
using UnityEngine;
using BVModels;

public class MainMenuSceneControl : BaseSceneControl {
    public bool debugAtLeastOneSaveFileExists;
    private GameObject groupMainMenuButtons;
    private HUD_MainMenu_Buttons mainMenuButtons;
    public GlobalStateSaveData shownUserSaveFile;
    public string newUserCachedUserAlias = string.Empty;

    protected override void Start() {
        base.Start();

        InitScene();
    }

    public override void InitScene() {
        base.InitScene();

        Application.targetFrameRate = 60;

        GlobalStateSaveData savedDataFile = MonoSingletonNoCreate<SaveLoadManager>.instance.getSaveDataOfLastPlayedUser();
        // The null check comes first, so the buddy, switch and single-save branches are only
        // considered when at least one save exists.
        if (savedDataFile == null) {
            Debug.LogWarning("*** no save files on disk: First launch of app or user deleted all save files");
            SetupMainMenu(savedDataFile);
            SceneControl.SetSceneState(_scene, TTSceneState.InitFinished);
        } else if (UserControl.IsVisitingBuddy) {
            // visiting buddy scenario
            Debug.LogWarning("*** going to VISIT BUDDY alias=" + UserControl.socialAccountOfPlayerBeingVisited.userName);
            SceneControl.SetSceneState(_scene, TTSceneState.InitFinished);
            LoadMainScene();
        } else if (SceneControl.isGoingToMainMenuToSwitchUsers == true) {
            // switch account scenario
            Debug.LogWarning("*** going to main menu to switch users");
            SceneControl.isGoingToMainMenuToSwitchUsers = false;
            var switchUsers = (Popup_Switch_Accounts)HUDManager.instance.GetPopupPrefabWithName("MM_Switch_User");
			HUDManager.instance.ShowPopup("MM_Switch_User", false, true);
            SceneControl.SetSceneState(_scene, TTSceneState.InitFinished);
        } else if (string.IsNullOrEmpty(UserControl.bvIdOfUserWhoIsVisitingBuddy) == false) {
            // returning from visiting a buddy scenario
            GlobalStateSaveData visitingUserFullSaveFile = MonoSingletonNoCreate<SaveLoadManager>.instance.getSavedDataFileIfExistsAndIsValid(UserControl.bvIdOfUserWhoIsVisitingBuddy);
            // Cleared whether or not the file loads, so the next InitScene will not take this
            // branch again.
            UserControl.bvIdOfUserWhoIsVisitingBuddy = string.Empty; // cleared upon returning to main menu
            if (visitingUserFullSaveFile != null) {
                UserControl.SetCurrentUserDataFromSaveFile(visitingUserFullSaveFile);
                Debug.LogWarning("*** Was visiting buddy but now going home to alias=" + UserControl.saveAliasOfCurrentPlayer);
                SceneControl.SetSceneState(_scene, TTSceneState.InitFinished);
                LoadMainScene();
            } else {
                // should never happen
                Debug.LogWarning("*** was visiting buddy and going back to own den but my save file is invalid or missing... should never happen");
                SetupMainMenu(savedDataFile);
                SceneControl.SetSceneState(_scene, TTSceneState.InitFinished);
            }
        } else if (MonoSingletonNoCreate<SaveLoadManager>.instance.getNumberOfSaveFiles() == 1) {
                Debug.LogWarning("*** only one save file on disk, fresh launched app, so go into the save file");
                UserControl.SetCurrentUserDataFromSaveFile(savedDataFile);
                SceneControl.SetSceneState(_scene, TTSceneState.InitFinished);
                LoadMainScene();
        } else {
            Debug.LogWarning("*** save files on disk: fresh launched app, go to menu");
            SetupMainMenu(savedDataFile);
            SceneControl.SetSceneState(_scene, TTSceneState.InitFinished);
        }
        
        // Cleared after any branch has run, so the reload flag lasts only until the menu
        // initializes.
        if (SceneControl.reloadingToLoadStateFromServer) {
            SceneControl.reloadingToLoadStateFromServer = false;
        }
    }

    /// <summary>
    /// Needs the MainMenuButtons scene item to exist. The two fields set here are read later by
    /// SetShownUserDetails and LoadMainScene.
    /// </summary>
    private void SetupMainMenu(GlobalStateSaveData saveFile) {
        groupMainMenuButtons = HUDManager.instance.GetSceneItemPrefabWithName("MainMenuButtons");
        mainMenuButtons = groupMainMenuButtons.GetComponent<HUD_MainMenu_Buttons>();
        MonoSingletonNoCreate<SplashScreen>.instance.Show(false);

        SetShownUserDetails(saveFile);
    }

    public void SetShownUserDetails(GlobalStateSaveData saveFile) {
        // A null save means there is no user yet; the popup is flagged as first play before it is
        // shown.
        if (saveFile == null) {
            Debug.Log("*** first time user");
            shownUserSaveFile = null;
            var popupCreateNewUser = (Popup_New_User)HUDManager.instance.GetPopupPrefabWithName("MM_New_User_First_Start");
            popupCreateNewUser.isFirstPlay = true;
            HUDManager.instance.ShowPopup("MM_New_User_First_Start", false, true);
        } else {
            shownUserSaveFile = saveFile;
            Debug.Log("*** SETTING MAIN MENU RECENT ACCOUNT ALIAS=" + saveFile.globalState.saveAlias);


            // The alias is shortened to the HUD maximum name length before display.
            mainMenuButtons.labelUser.text = SocialControl.GetAdjustedSocialAlias(saveFile.globalState.saveAlias, HUDManager.instance.maxNameLength);
            groupMainMenuButtons.SetActive(true);
        }
    }

    public void LoadMainSceneFromAlreadyExistingAccount() {
        var switchUsers = (Popup_Switch_Accounts)HUDManager.instance.GetPopupPrefabWithName("MM_Switch_User");
        switchUsers.InstantHide();
        // Both account popups are hidden instantly so nothing is left on screen during the
        // transition.
        var popupExisting = (Popup_Existing_User)HUDManager.instance.GetPopupPrefabWithName("MM_Existing_User");
        popupExisting.InstantHide();
        LoadMainScene();
    }

    public void LoadMainScene() {
        float delayToWaitAfterButtonsGrayOutIfMainMenuShowing = 0.0f;
        // groupMainMenuButtons is set only by SetupMainMenu, so the popup sweep runs only when the
        // menu was built; the direct-entry branches skip it.
        if (groupMainMenuButtons != null) {
            foreach (HUDPopupItem popupItem in HUDManager.instance.popupList) {
                if (popupItem.name.StartsWith("MM_")) {
                    Popup popup = popupItem.popupPrefab;
                    if (popup.shown) {
                        popup.InstantHide();
                        // Any shown MM_ popup sets a 0.3 second wait; it is not added up per
                        // popup.
                        delayToWaitAfterButtonsGrayOutIfMainMenuShowing = 0.3f;
                    }
                }
            }
            groupMainMenuButtons.SetActive(false);
        }
        MonoSingletonNoCreate<SplashScreen>.instance.Show(true);
        StartCoroutine(LoadMainSceneWithDelay(delayToWaitAfterButtonsGrayOutIfMainMenuShowing));
    }

    private IEnumerator LoadMainSceneWithDelay(float inDelay) {
        // Counts down by frame time. At 60 fps, 0.3 seconds is about 18 frames. With zero the loop
        // is skipped, and the load runs during the StartCoroutine call itself.
        while (inDelay > 0) {
            inDelay -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // Loaded asynchronously, which also makes Main the current non-additive scene in
        // SceneControl.
        SceneControl.LoadScene(TTScene.Main, false, true);
    }

    public void ShowNeedInternetToPlayFirstSessionPopup() {
        var popupOK = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
        popupOK.titleLabel.text = LocalizationData.GetString("4298");
        popupOK.dialogText = LocalizationData.GetString("4299");
        popupOK.SetButtonText(LocalizationData.GetString("4190"));
        popupOK.isSequential = false;
        popupOK.closeOnOkReleased = true;
        // Releasing OK starts the retry coroutine rather than only closing the dialog.
        popupOK.okReleasedCallBack = OnNeedInternetFirstLaunchRetryTapped;
        HUDManager.instance.ShowPopup("OK_Dialog", false, true);
    }

    private void OnNeedInternetFirstLaunchOkTapped() {
        InternetConnectionControl.reevaluateConnection(true);
    }

    private void OnNeedInternetFirstLaunchRetryTapped() {
        StartCoroutine(stuckOnNoInternetFirstLaunch());
    }

    private IEnumerator stuckOnNoInternetFirstLaunch() {
        // Outside the prod environment the splash shows a debug marker.
        if (ConfControl.environment != "prod") {
            MonoSingletonNoCreate<SplashScreen>.instance.SetText("stuckOnNoInternetFirstLaunch() !");
        }
        SocialControl.ShowLoadingPopup();
        // The loading popup stays up for two seconds before the connection is checked again.
        yield return new WaitForSeconds(2f);
        SocialControl.HideLoadingPopup();
        if (InternetConnectionControl.reevaluateConnection(true)) {
            Debug.Log("has internet so try to play first time...");
            // The cached alias is used once and then cleared.
            SetUserDataAndLoadMainScene(newUserCachedUserAlias);
            newUserCachedUserAlias = string.Empty;
        } else {
            Debug.Log("still no internet so tell user to try again");
            // Still offline, so the same popup is shown again, and its OK repeats this check.
            ShowNeedInternetToPlayFirstSessionPopup();
        }
    }

    /// <summary>
    /// Clears all user data, then sets up a local user with the given alias, an empty social id and
    /// account type "lu".
    /// </summary>
    public void SetUserDataAndLoadMainScene(string saveAlias) {
        UserControl.ClearAllUserData();
        UserControl.saveAliasOfCurrentPlayer = saveAlias;
        UserControl.socialIdOfCurrentPlayer = string.Empty;
        UserControl.socialAccountTypeOfCurrentPlayer = "lu";
        LoadMainScene();
    }
}

/*
 * Manages the player's Game Center ("gc") social account: linking it to the game account and
 * unlinking it through NetworkControl, loading an account that already exists on the server,
 * building the buddy list and loading buddy profile images. Login works through callbacks: callers
 * push delegates onto a success or failure stack and call Login, and the Trigger methods run them
 * once a profile is found or missing, then clear both stacks. The profile comes from
 * DebugManager's fake player values, so login succeeds only when the type, id and alias there are
 * all set and the type is "gc". Server replies arrive as dictionaries whose "s" flag picks the
 * return or fail handler, and every outcome is shown through HUDManager popups. Buddy images are
 * gathered into a map from social id to file path and loaded from disk by coroutine, with one
 * pending slot for the current account's large profile image.
 */
using System;
using System.Linq;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using BVModels;
using skCollisionDetectors;
using Prime31;
/// <summary>
/// Implements ISocialControl for the "gc" account type. Start calls DontDestroyOnLoad, so the
/// profile, buddy cache and pending callbacks held here survive scene changes.
/// </summary>
public class GameCenterControl : MonoSingletonNoCreate<GameCenterControl>, ISocialControl
{
	/// <summary>
	/// Stays null until Login, IsLoggedIn or LoadAlreadyExisting builds it from DebugManager
	/// values; once it is non-null, Login and IsLoggedIn treat the player as signed in.
	/// </summary>
	private SocialProfile _profile;
		
	/// <summary>
	/// Set together with _profile from the fake social id; passed to VerifySocialAccount and copied
	/// to UserControl when an existing account is loaded.
	/// </summary>
	public string 					socialId = string.Empty;
	/// <summary>
	/// Source list for ParseBuddiesFromCache; within this class it is only read or replaced by an
	/// empty list.
	/// </summary>
	public List<CachedSocialBuddy>	cachedBuddyList;
	/// <summary>
	/// True when the reported operating system string contains "OS 7", "OS 8" or "OS 9"; set once
	/// in Start.
	/// </summary>
	public bool 					useGC7Icon;
		
	/// <summary>
	/// Both session flags are reset whenever the app resumes from pause, so each resume starts a
	/// fresh sign-in session.
	/// </summary>
	private bool            	    _hasGCFailedToSignInThisSession;
	private bool					_hasGCSucceededToSignInThisSession;
	
	/// <summary>
	/// Only read and cleared here: when true, a non-cancel authentication failure shows one warning
	/// popup and then resets the flag.
	/// </summary>
	private bool 	    		    _didPlayerInitiateGCAuthenticate;

	/// <summary>
	/// Callbacks run on login success, created lazily on first subscribe. A stack, so with several
	/// subscribers the newest one runs first.
	/// </summary>
	private Stack<delegateSocialWaitingForLogin>	_callWaitingForLogin;
	/// <summary>
	/// Callbacks run on login failure; ClearWaitForLoginSubscribers empties this stack together
	/// with the success stack.
	/// </summary>
	private Stack<delegateSocialWaitingForLogin>	_callWaitingForLoginFail;
	
	/// <summary>
	/// Single pending request for the current account's profile texture; while it is set, further
	/// requests get null at once.
	/// </summary>
	private delegateTextureLoaded _getSocialAccountProfileCallBack;
	/// <summary>
	/// Id whose image satisfies the pending request, in addition to the linked "gc" account's own
	/// id; reset to empty after delivery.
	/// </summary>
	private string _largeProfileSocialId;
	
    /// <summary>
    /// Holds the id decoded by DoesAlreadyExistReturn until the player taps Yes on the confirm
    /// popup, which then consumes and clears it.
    /// </summary>
    string							potentialBvIdOnResumeExisting = string.Empty;

	/// <summary>
	/// Set by RetryBuddyList so at most one retry coroutine is started.
	/// </summary>
	private bool 					_hasRetriedGameCenterBuddies;
	/// <summary>
	/// Counts entries without a player id across every buddy-list load; nothing in this class
	/// resets it.
	/// </summary>
	private int						_gameCenterBuddyBugCount;
	
	/// <summary>
	/// Maps a cleaned social id to the image file path found for it. Only the first path recorded
	/// for an id is kept.
	/// </summary>
	private Dictionary<string, string> _buddyListImagePaths;
	
	public GameCenterControl() { }

	public SocialProfile profile									{ get { return _profile; } }
		
	/// <summary>
	/// The local support flag is false, so the skip message is logged on every start; listener
	/// setup and the icon flag still run.
	/// </summary>
	private void Start() {
        DontDestroyOnLoad(this);
		AddEventListeners();
		bool isGameCenterSupportedOnThisDevice = false;
		if (!isGameCenterSupportedOnThisDevice) {
			Debug.Log("** GameCenterControl: Skipping GameCenter auth since device doesn't support GC!");
		}
		// Example: an OS string containing "iPhone OS 8.1" matches "OS 8", so the flag is true.
		useGC7Icon = (SystemInfo.operatingSystem.Contains("OS 7") || SystemInfo.operatingSystem.Contains("OS 8") || SystemInfo.operatingSystem.Contains("OS 9"));
	}
		
	private void OnDestroy() {
	    RemoveEventListeners();
	}

	/// <summary>
	/// The checks run only on resume (pause == false), and clearing an already-false flag changes
	/// nothing.
	/// </summary>
	public void OnApplicationPause(bool pause) {
	    if (!pause && _hasGCFailedToSignInThisSession) _hasGCFailedToSignInThisSession = false;
	    if (!pause && _hasGCSucceededToSignInThisSession) _hasGCSucceededToSignInThisSession = false;
	}

	/// <summary>
	/// Contains uses delegate equality (same target and same method), so subscribing the same
	/// instance method twice adds it once.
	/// </summary>
	public void SubscribeWaitForLogin(delegateSocialWaitingForLogin delegateFunction) {
	    if (_callWaitingForLogin == null) _callWaitingForLogin = new Stack<delegateSocialWaitingForLogin>();
	    if (!_callWaitingForLogin.Contains(delegateFunction)) _callWaitingForLogin.Push(delegateFunction);
	}

	public void SubscribeWaitForLoginFail(delegateSocialWaitingForLogin delegateFunction) {
	    if (_callWaitingForLoginFail == null) _callWaitingForLoginFail = new Stack<delegateSocialWaitingForLogin>();
	    if (!_callWaitingForLoginFail.Contains(delegateFunction)) _callWaitingForLoginFail.Push(delegateFunction);
	}

	/// <summary>
	/// Runs and clears the success subscribers. Nothing happens when the stack was never created or
	/// is empty.
	/// </summary>
	public void TriggerWaitForLogin() {
	    if (_callWaitingForLogin != null && _callWaitingForLogin.Count > 0) {
			// With one subscriber, both stacks are cleared before the callback runs, so a callback
			// that subscribes again (GetFriends does this) keeps its new entry.
			if (_callWaitingForLogin.Count < 2) {
				delegateSocialWaitingForLogin function = _callWaitingForLogin.Pop();
				ClearWaitForLoginSubscribers();
				function();	
			} else {
	            // With two or more subscribers, each runs in stack order (newest first), and the
	            // stacks are cleared only after all of them have run.
	            foreach (delegateSocialWaitingForLogin func in _callWaitingForLogin) func();
				ClearWaitForLoginSubscribers();
			}
		}
	}

	/// <summary>
	/// Mirrors TriggerWaitForLogin for the failure stack. Clearing also drops the success callbacks
	/// that were pushed together with the failure ones, as RequestBuddyList does.
	/// </summary>
	public void TriggerWaitForLoginFail() {
	    if (_callWaitingForLoginFail != null && _callWaitingForLoginFail.Count > 0)
	    {
	        if (_callWaitingForLoginFail.Count < 2) {
				delegateSocialWaitingForLogin function = _callWaitingForLoginFail.Pop();
				ClearWaitForLoginSubscribers();
				function();	
			} else {
	            foreach (delegateSocialWaitingForLogin func in _callWaitingForLoginFail) func();
				ClearWaitForLoginSubscribers();
			}
	    }
	}

	public void ClearWaitForLoginSubscribers()
	{
	    if (_callWaitingForLogin != null) _callWaitingForLogin.Clear();
	    if (_callWaitingForLoginFail != null) _callWaitingForLoginFail.Clear();
	}	
		
	/// <summary>
	/// The subscription must come before Login, because Login can trigger the waiting callbacks
	/// synchronously when a profile is already present.
	/// </summary>
	public void LinkAccount()
	{
	    Debug.Log(string.Empty);
	    Debug.Log("*|-* GC.CONTROL - LinkAccount() ");
	    SocialControl.ShowLoadingPopup();
	    SubscribeWaitForLogin(AskForLinkConfirmation);
	    Login();
	}

	/// <summary>
	/// Needs _profile to be set; this method runs only as a login-success callback, after Login has
	/// built the profile.
	/// </summary>
	private void AskForLinkConfirmation() {
	    SocialControl.HideLoadingPopup();
	    var popupControl = (Popup_Confirm_Account)HUDManager.instance.GetPopupPrefabWithName("MM_Confirm_Account");
	    popupControl.SetupPopup("gc", SocialControl.GetAdjustedSocialAlias(_profile.name, -1), _profile.socialId, null, ConfirmAccountPopupType.LinkAccount);
	    popupControl.socialAccountType = "gc";
	    popupControl.subscribeToButtonRelease(this, "No", ConfirmLinkNo);
	    popupControl.subscribeToButtonRelease(this, "Yes", ConfirmLinkYes);
	    HUDManager.instance.ShowPopup("MM_Confirm_Account");
	}

	/// <summary>
	/// The saved state is flushed before the server link request. The request sends DebugManager's
	/// fake id and alias, and its result goes to LinkAccountReturn or LinkAccountFail.
	/// </summary>
	private void ConfirmLinkYes() {
	    SocialControl.ShowLoadingPopup();
		// First flush save states to disk immediatly after a link
	    MonoSingleton<DataStateControl>.instance.flushSaveStatesToDisk(0);
	    MonoSingletonNoCreate<NetworkControl>.instance.linkAccountToSocial("gc", MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialId, MonoSingletonNoCreate<DebugManager>.instance.fakePlayerAlias, LinkAccountReturn, LinkAccountFail);
	}

	/// <summary>
	/// Declining the link does not call the server; it only shows the log-out notice popup for the
	/// "gc" type.
	/// </summary>
	private void ConfirmLinkNo() {
	    Popup_Notice_LogOut popupControl = (Popup_Notice_LogOut)HUDManager.instance.GetPopupPrefabWithName("MM_Notice_LogOut");
	    popupControl.socialAccountType = "gc";
	    HUDManager.instance.ShowPopup("MM_Notice_LogOut");
	}

	/// <summary>
	/// Handles a completed link request. Success needs the "s" flag set, an "lpTa" key, and the
	/// "gc" account verified against socialId.
	/// </summary>
	private void LinkAccountReturn(object dataObj = null, string binary = "") {
	    Debug.LogWarning("GC LinkAccountReturn()");
	    SocialControl.HideLoadingPopup();

		Dictionary<string, object> data = (Dictionary<string, object>)dataObj;
		// A reply with "s" missing or false is handed, unchanged, to LinkAccountFail.
		if (!data.ContainsKey("s") || !(bool)data["s"]) {
			LinkAccountFail(dataObj);
			return;
		}

		string failReason = string.Empty;

		// Without "lpTa" the reply counts as a failure and reaches the generic failure warning at
		// the end.
		if (data.ContainsKey("lpTa")) {
		    if (UserControl.VerifySocialAccount("gc", socialId))
		    {
		        (GlobalDataControl.instance.dataManager as GlobalDataManager).updatePlayerInfo();

				// Second flush save states to disk immediatly after a link
		        MonoSingleton<DataStateControl>.instance.flushSaveStatesToDisk(0);

		        var popupControl = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
		        // If the OK_Dialog prefab is not found, no return happens, and the generic failure
		        // warning at the end is shown instead.
		        if (popupControl != null) {
		            var message = LocalizationData.Format("4461", LocalizationData.GetString("4463"));
		            popupControl.UpdateTitle(LocalizationData.GetString("4460"));
		            popupControl.dialogText = message;
		            popupControl.okReleasedCallBack = OnLinkSuccessOkTapped;
		            HUDManager.instance.ShowPopup("OK_Dialog");

		            SocialControl.RefreshAccountSettingsPopupUI();
		            // Runs after the success popup has been queued and the settings UI refreshed.
		            MonoSingleton<DataStateControl>.instance.flushLatestSaveStates(true, false, false, true);
		            return;
		        }
		    }
		    else
		    {
		        // The server reported success but the local account list does not verify, so a
		        // failure warning is shown.
		        Debug.LogError("This should never happen but after a successful link the users social accounts is missing the game center record :(");
		        SocialControl.ShowWarningPopup(LocalizationData.Format("4462", LocalizationData.GetString("4463")),
		                                       OnLinkFailureOkTapped);
		        return;
		    }
		}
		Debug.Log("** link failure 2");
		SocialControl.ShowWarningPopup(LocalizationData.Format("4462", LocalizationData.GetString("4463")), OnLinkFailureOkTapped);
	}

	/// <summary>
	/// Expects a dictionary reply. An "fR" value of "sALifAe" shows a message built from the
	/// profile alias; any other reason shows a generic warning.
	/// </summary>
	private void LinkAccountFail(object dataObj = null, string binary = "") {

	    SocialControl.HideLoadingPopup();

	    Dictionary<string, object> dataInfo = (Dictionary<string, object>)dataObj;

		if (dataInfo.ContainsKey("fR") && dataInfo["fR"].ToString() == "sALifAe") {
			Debug.Log("** link failure: social account already being used!");
			SocialControl.ShowWarningPopup(LocalizationData.Format("4486", SocialControl.GetAdjustedSocialAlias(_profile.name, -1), LocalizationData.GetString("4463")), OnLinkFailureOkTapped);
		} else {
			Debug.LogWarning("LinkAccountFail()");
			SocialControl.ShowWarningPopup(LocalizationData.GetString("4488"), OnLinkFailureOkTapped);
		}
	}

	/// <summary>
	/// After the player confirms a successful link, the friend list is loaded right away.
	/// </summary>
	private void OnLinkSuccessOkTapped() {
		Debug.Log("OnLinkSuccessOkTapped, Your Game Center account is now tied, OnLinkSuccessOkTapped()");
	    RequestFriendsThroughAPI();
	}

	private void OnLinkFailureOkTapped() {
	    Debug.LogError("OnLinkFailureOkTapped, THERE WAS AN ERROR TYIING YOUR ACCOUNT TO GAME CENTER !!!!!");
	}

	/// <summary>
	/// Asks for confirmation only when a "gc" account with a non-empty socialId exists; otherwise
	/// it only logs an error.
	/// </summary>
	public void UnLinkAccount()
	{
	    Debug.Log("*** GCControl.UnLinkAccount");
		var gcAccount = UserControl.GetSocialAccountByType("gc");
		
		if( gcAccount != null && !String.IsNullOrEmpty(gcAccount.socialId) )
		{
			AskForUnLinkConfirmation();
		}
		else {
	        Debug.LogError("USERCONTROL.socialAccounts in bad state... trying to unlink gamecenter but there is no gamecenter account");
	        Debug.LogError("USERCONTROL.socialAccounts in bad state... trying to unlink gamecenter but there is no gamecenter account");
	        Debug.LogError("USERCONTROL.socialAccounts in bad state... trying to unlink gamecenter but there is no gamecenter account");
		}
	}

	/// <summary>
	/// Unlike the link popup, this one passes an empty id and takes the alias from UserControl, not
	/// from _profile.
	/// </summary>
	private void AskForUnLinkConfirmation() {
	    Debug.Log("** AskForUnLinkConfirmation for gc");
	    var popupControl = (Popup_Confirm_Account)HUDManager.instance.GetPopupPrefabWithName("MM_Confirm_Account");
	    popupControl.SetupPopup("gc", UserControl.GetSocialAccountAliasByType("gc"), string.Empty, null, ConfirmAccountPopupType.UnLinkAccount);
	    popupControl.subscribeToButtonRelease(this, "No", ConfirmUnLinkNo);
	    popupControl.subscribeToButtonRelease(this, "Yes", ConfirmUnLinkYes);
	    HUDManager.instance.ShowPopup("MM_Confirm_Account");
	}

	/// <summary>
	/// The account is checked again when Yes is tapped, and the server unlink uses the stored
	/// socialId from UserControl.
	/// </summary>
	private void ConfirmUnLinkYes()
	{
	    Debug.Log("*|-* GC.CONTROL - ConfirmUnLinkYes");
	    SocialControl.ShowLoadingPopup();
	    var gcAccount = UserControl.GetSocialAccountByType("gc");
		if( gcAccount != null && !String.IsNullOrEmpty(gcAccount.socialId) )
		{
	    	MonoSingletonNoCreate<NetworkControl>.instance.unlinkSocialAccount("gc", gcAccount.socialId, UnLinkAccountReturn, UnLinkAccountFail);
		} else {
	        Debug.LogError("USERCONTROL.socialAccounts in bad state... trying to unlink gamecenter but there is no gamecenter account");
	        Debug.LogError("USERCONTROL.socialAccounts in bad state... trying to unlink gamecenter but there is no gamecenter account");
	        Debug.LogError("USERCONTROL.socialAccounts in bad state... trying to unlink gamecenter but there is no gamecenter account");
		}
	}

	private void ConfirmUnLinkNo() {
	    Debug.Log("*|-* GC.CONTROL - ConfirmUnLinkNo");
	}

	/// <summary>
	/// After any reply with "s" true the buddy cache is purged, then one of three outcomes follows:
	/// switch to a new local account, confirm the "gc" record is gone, or show a generic warning.
	/// </summary>
	private void UnLinkAccountReturn(object dataObj = null, string binary = "") {
	    Debug.LogWarning("GC UnLinkAccountReturn()");
	    SocialControl.HideLoadingPopup();

	    Dictionary<string, object> data = (Dictionary<string, object>)dataObj;
	    if (!data.ContainsKey("s") || !(bool)data["s"]) {
			UnLinkAccountFail(dataObj);
			return;
		}

		PurgeBuddyCache();
		
		// Taken when the server returns a replacement local account ("sAtnLoc") together with
		// "sAtTloc".
		if (data.ContainsKey("sAtTloc") && data.ContainsKey("sAtnLoc")) {
			Dictionary<string, object> newLocalAccount = data["sAtnLoc"] as Dictionary<string, object>;
			string oldBvId = UserControl.bvIdOfCurrentPlayer;
			// The new id is URL-unescaped first, then passed through ServerData.DeProcess.
			string newBvId = ServerData.DeProcess(WWW.UnEscapeURL(newLocalAccount["pId"].ToString()));
			Debug.Log("tieLocalAccountToSocialReturn  =  oldBvId:"+ oldBvId +"  |  newBvId:"+ newBvId);
			// An id that is empty or whitespace only shows the warning popup, and the player stays
			// on the current account.
			if (newBvId.Trim() != string.Empty) {	
				// The order matters: switch the user and the batch manager to the new id, delete
				// the old id's save directory under basePath, then flush save states under the new
				// id.
				UserControl.SwitchFromSocialToLocalOnlyAccount(newBvId);
				MonoSingletonNoCreate<BatchManagerControl>.instance.switchBvId(newBvId);
				
				// Delete old account local data
				MonoSingletonNoCreate<SaveLoadManager>.instance.deleteDirectory(MonoSingletonNoCreate<SaveLoadManager>.instance.basePath + oldBvId, true);	
				
				MonoSingleton<DataStateControl>.instance.flushSaveStatesToDisk(0);

				Popup_OK_Dialog popupControl = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
				if (popupControl != null) {
					popupControl.UpdateTitle(LocalizationData.GetString("4444"));
					popupControl.dialogText = LocalizationData.Format("4446", LocalizationData.GetString("4463"));
					popupControl.buttonText = LocalizationData.GetString("4190");
					HUDManager.instance.ShowPopup("OK_Dialog");
				}

				SocialControl.RefreshAccountSettingsPopupUI();
				return;
			} else {
				Popup_OK_Dialog popupControl = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("Warning");
				if (popupControl != null) {
					popupControl.dialogText = LocalizationData.GetString("4447");
					popupControl.buttonText = LocalizationData.GetString("4190");
					HUDManager.instance.ShowPopup("Warning");
				}
			}
		} else if (data.ContainsKey("sAtUn") && data["sAtUn"].ToString() == "gc") {
		    // After a real unlink, verification must fail. If the "gc" record is still there, the
		    // error warning is shown instead.
		    if (!UserControl.VerifySocialAccount("gc")) {
		        Debug.LogWarning("UNLINKED UNLINKED UNLINKED UNLINKED");
				Popup_OK_Dialog popupControl= (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
				if (popupControl != null) {
					popupControl.UpdateTitle(LocalizationData.GetString("4444"));
					popupControl.dialogText = LocalizationData.Format("4448", LocalizationData.GetString("4463"));
					popupControl.buttonText = LocalizationData.GetString("4190");
					HUDManager.instance.ShowPopup("OK_Dialog");
				}

				MonoSingleton<DataStateControl>.instance.flushSaveStatesToDisk(0);

				SocialControl.RefreshAccountSettingsPopupUI();
		    } else {
		        Debug.LogError("ERROR ERROR THE users social accounts still has GAMECENTER even tho we unlinked it :( ");
				Popup_OK_Dialog popupControl = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("Warning");
				if (popupControl != null) {
					popupControl.dialogText = LocalizationData.GetString("4447");
					popupControl.buttonText = LocalizationData.GetString("4190");
					HUDManager.instance.ShowPopup("Warning");
				}
			}
			return;
		}

		// Reached when the reply succeeded but matched neither outcome; tapping OK only logs the
		// error.
		Popup_OK_Dialog warningPopup = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("Warning");
		if (warningPopup != null) {
			warningPopup.dialogText = LocalizationData.GetString("4449");
			warningPopup.okReleasedCallBack = new System.Action(UnlinkFail);
			warningPopup.buttonText = LocalizationData.GetString("4190");
			HUDManager.instance.ShowPopup("Warning");
		}
	}

	private void UnLinkAccountFail(object dataObj = null, string binary = "") {
	    Debug.LogWarning("GC UnLinkAccountFail()");
	    SocialControl.HideLoadingPopup();
		SocialControl.ShowWarningPopup(LocalizationData.GetString("4447"), null);
	}

	private void UnlinkFail() {
	    Debug.LogError("THERE WAS AN ERROR Unlinking YOUR ACCOUNT FROM GAMECENTER !!!!!");
	}

	/// <summary>
	/// Works only with complete DebugManager fake values of type "gc": it builds the profile, then
	/// asks the server whether that social account exists. Otherwise it hides the loading popup and
	/// logs a hint.
	/// </summary>
	public void LoadAlreadyExisting()
	{
	    Debug.Log(string.Empty);
	    Debug.Log("*|-* GC.CONTROL - loadAlreadyExisting() ");
	    SocialControl.ShowLoadingPopup();
	    if (!String.IsNullOrEmpty(MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialAccountType) && MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialAccountType == "gc" && !String.IsNullOrEmpty(MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialId) && !String.IsNullOrEmpty(MonoSingletonNoCreate<DebugManager>.instance.fakePlayerAlias)) {
	        Debug.LogWarning(" GC FAKE DOES SOCIAL ACCOUNT EXIST : " + MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialId + " ");
	        _profile = new SocialProfile("gc", new Dictionary<string, string>
	                                           {
	                                               { "name", MonoSingletonNoCreate<DebugManager>.instance.fakePlayerAlias },
	                                               { "socialId", MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialId }
	                                           });
	        socialId = MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialId;
	        MonoSingletonNoCreate<NetworkControl>.instance.doesSocialAccountExist("gc", MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialId, DoesAlreadyExistReturn, DoesAlreadyExistFail);
	    }
	    else 
		{
	        SocialControl.HideLoadingPopup();
	        Debug.LogWarning(" In order to test Game Center in the Editor, you need values for DebugManager.instance.fakePlayerSocialId AND DebugManager.instance.fakePlayerSocialAccountType");
	    }
	}

	/// <summary>
	/// Branches on the "r" value: "sAnE" shows the no-account popup, and "sAaE" with a decodable id
	/// shows the confirm popup. Every other case ends in DoesAlreadyExistFail.
	/// </summary>
	private void DoesAlreadyExistReturn(object dataObj = null, string binary = "") {
	    Debug.Log(string.Empty);
	    Debug.LogWarning("GC doesAlreadyExistReturn() ********** ");
	    SocialControl.HideLoadingPopup();

	    Dictionary<string, object> data = (Dictionary<string, object>)dataObj;
	    if (!data.ContainsKey("s") || !(bool)data["s"]) {
			DoesAlreadyExistFail(dataObj);
			return;
		}

	    if (data["r"].ToString() == "sAnE")
	    {
	        Debug.Log("*** could not find the social account on TT servers");
	        Popup_Error_No_Account popupControl = (Popup_Error_No_Account)HUDManager.instance.GetPopupPrefabWithName("MM_Error_No_Account");
	        popupControl.socialAccountType = "gc";
	        popupControl.socialAccountId = _profile.socialId;
	        popupControl.subscribeToPopupClose(this, CloseErrorNoAccount);
	        HUDManager.instance.ShowPopup("MM_Error_No_Account", false, true);
	        return;
	    }
	    else if (data["r"].ToString() == "sAaE")
	    {
	        // "stST" is URL-unescaped and passed to SocialTTIdentity.DeProcess. The result must
	        // contain ConstantDef.BV_ID with a non-empty value.
	        var rawTTIdentity = (string)data["stST"];
	        var socialIdentity = SocialTTIdentity.DeProcess(WWW.UnEscapeURL(rawTTIdentity));
	        if (socialIdentity != null && socialIdentity.ContainsKey(ConstantDef.BV_ID)) {
		        potentialBvIdOnResumeExisting = socialIdentity[ConstantDef.BV_ID];
		        if (!String.IsNullOrEmpty(potentialBvIdOnResumeExisting)) {
					Debug.Log("*** found social account on TT servers");
					Popup_Confirm_Account popupControl = (Popup_Confirm_Account)HUDManager.instance.GetPopupPrefabWithName("MM_Confirm_Account");
					popupControl.SetupPopup("gc", SocialControl.GetAdjustedSocialAlias(_profile.name, -1), _profile.socialId, null, ConfirmAccountPopupType.LoadExisting);
					popupControl.subscribeToButtonRelease(this, "No", ConfirmExistingAccountNo);
					popupControl.subscribeToButtonRelease(this, "Yes", ConfirmExistingAccountYes);
					HUDManager.instance.ShowPopup("MM_Confirm_Account", false, true);
	        		return;
		        }
	        }
	    }
		// Reached when "r" is neither value, or when the identity is null, lacks the id or has an
		// empty id.
		DoesAlreadyExistFail(dataObj);
	}

	private void ConfirmExistingAccountNo() {
	    var popupControl = (Popup_Notice_LogOut)HUDManager.instance.GetPopupPrefabWithName("MM_Notice_LogOut");
	    popupControl.socialAccountType = "gc";
	    HUDManager.instance.ShowPopup("MM_Notice_LogOut", false, true);
	}

	/// <summary>
	/// Moves the pending id into UserControl and clears the field, sets the "gc" type and socialId,
	/// starts loading the main scene, and then sets the loading flag.
	/// </summary>
	private void ConfirmExistingAccountYes() {
		UserControl.bvIdOfCurrentPlayer  = potentialBvIdOnResumeExisting;
		potentialBvIdOnResumeExisting = string.Empty;
		
		UserControl.socialAccountTypeOfCurrentPlayer = "gc";
		UserControl.socialIdOfCurrentPlayer = socialId;

		var mainMenuSceneControl = (MainMenuSceneControl)SceneControl.GetSceneControl(TTScene.MainMenu);		
		mainMenuSceneControl.LoadMainSceneFromAlreadyExistingAccount();
		
		UserControl.isLoadingExistingSocialAccountFromServer = true;
	}

	/// <summary>
	/// Public because it also handles the network failure callback. It hides the loader and shows a
	/// generic warning.
	/// </summary>
	public void DoesAlreadyExistFail(object dataObj = null, string binary = "") {
	    Debug.LogError("doesAlreadyExistFAIL() ********** ");
	    SocialControl.HideLoadingPopup();
	    SocialControl.ShowWarningPopup(LocalizationData.GetString("4447"), null);
	}

	private void CloseConfirmAccount() {
	    Debug.LogWarning(" ** closeConfirmAccount() ** ");
	}

	private void CloseErrorNoAccount() {
	    Debug.LogWarning(" ** closeErrorNoAccount() ** ");
	}

	// Check if our profile is still alive, if not create one from the debug values
	public bool IsLoggedIn() {
	    
		// If we have a profile, return true because we are logged in
		if (_profile != null) {
	        return true;
	    } else if (!String.IsNullOrEmpty(MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialAccountType) && MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialAccountType == "gc" && !String.IsNullOrEmpty(MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialId) && !String.IsNullOrEmpty(MonoSingletonNoCreate<DebugManager>.instance.fakePlayerAlias)) {
	        _profile = new SocialProfile("gc", new Dictionary<string, string>()
	                                           {
	                                               { "name", MonoSingletonNoCreate<DebugManager>.instance.fakePlayerAlias },
	                                               { "socialId", MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialId }
	                                           });
	        socialId = MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialId;
	        return true;
	    }
		// False only when there is no profile and the debug values are incomplete or of another
		// type.
		return false;
	}

	/// <summary>
	/// Resolves sign-in synchronously: an existing profile, or one built from debug values,
	/// triggers the success callbacks; otherwise the loader is hidden and the failure callbacks
	/// run.
	/// </summary>
	private void Login() {
	    if (_profile != null) {
			TriggerWaitForLogin ();
		} else if (!String.IsNullOrEmpty(MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialAccountType) && MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialAccountType == "gc" && !String.IsNullOrEmpty(MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialId) && !String.IsNullOrEmpty(MonoSingletonNoCreate<DebugManager>.instance.fakePlayerAlias)) {
	        _profile = new SocialProfile("gc", new Dictionary<string, string>()
	                                           {
	                                               { "name", MonoSingletonNoCreate<DebugManager>.instance.fakePlayerAlias },
	                                               { "socialId", MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialId }
	                                           });
	        socialId = MonoSingletonNoCreate<DebugManager>.instance.fakePlayerSocialId;
			TriggerWaitForLogin ();
	    } else {
			SocialControl.HideLoadingPopup();
			TriggerWaitForLoginFail();
			Debug.LogWarning(" In order to test GameCenter in the Editor, you need values for DebugManager.instance.fakePlayerSocialId, DebugManager.instance.fakePlayerSocialAccountType AND DebugManager.instance.fakePlayerAlias");
		}
	}
	
	/// <summary>
	/// Does nothing online unless "gc" verifies. An unverified account gets an empty buddy list
	/// rather than null.
	/// </summary>
	public void RequestBuddyList(bool forceNoCache = false) {
		
		if(UserControl.VerifySocialAccount("gc")) {
			
			DateTime lastTime = MonoSingleton<DataStateControl>.instance.UpdateTimeElapsedPlayerPref("GameCenterBuddyListExpire");
	        double secondsSinceExpireStamp = EpochUtils.getNowUTCSeconds() - EpochUtils.getSeconds(lastTime);
			
			Debug.Log("GameCenterControl.RequestBuddyList()... "+ forceNoCache +" : ");

			// The list is refreshed when forced, when 1 second or less has elapsed, or when the
			// elapsed time has reached FULL_LIST_EXPIRE_TIME. Any elapsed time between those
			// bounds uses the cache.
			if (forceNoCache || secondsSinceExpireStamp <= 1.0f || secondsSinceExpireStamp >= BuddyControl.FULL_LIST_EXPIRE_TIME) {
				// Both callbacks are registered before Login. Whichever trigger fires clears both
				// stacks, so only one of the two runs.
				SubscribeWaitForLogin(RequestBuddyListSuccess);
				SubscribeWaitForLoginFail(RequestBuddyListFailure);
				Login();
			} else {
				ParseBuddiesFromCache();
			}
		} else {
			Debug.Log("GameCenterControl... not verified.  Buddies null");
			MonoSingleton<BuddyControl>.instance.gameCenterBuddies = new List<GameCenterPlayerObj>();
		}
	}
	
	/// <summary>
	/// The account is checked again against socialId after login; friends are fetched only when it
	/// matches, and the cache is used otherwise.
	/// </summary>
	private void RequestBuddyListSuccess() {
	    if (IsLoggedIn() && UserControl.VerifySocialAccount("gc", socialId))
	    {
	        GetFriends();
	    }
	    else {
	        ParseBuddiesFromCache();
	    }
	}

	private void RequestBuddyListFailure() {
	    ParseBuddiesFromCache();
	}
	
	/// <summary>
	/// Accepts one request at a time. SetBuddyImagePath and loadImage deliver the texture later and
	/// free the slot.
	/// </summary>
	public void GetSocialAccountProfileImage(delegateTextureLoaded callBack, string socialId) {
	    if (_getSocialAccountProfileCallBack == null) {
	        _getSocialAccountProfileCallBack = callBack;
	        _largeProfileSocialId = socialId;
	    }
	    else callBack(null);
	}

	/// <summary>
	/// Empties the local cache and asks BuddyControl to purge its Game Center list.
	/// </summary>
	private void PurgeBuddyCache() {
		Debug.Log("GameCenter purge buddy cache");
	    cachedBuddyList = new List<CachedSocialBuddy>();
	    MonoSingleton<BuddyControl>.instance.PurgeGameCenterCacheList();
	}

	public void ParseBuddiesFromCache()
	{
	    // A null cache becomes an empty list, so BuddyControl receives an empty list rather than
	    // null.
	    if (cachedBuddyList == null)
	    {
	        cachedBuddyList = new List<CachedSocialBuddy>();
	    }
	    List<GameCenterPlayerObj> list = new List<GameCenterPlayerObj>();
	    // Iterates over a copy made by ToList, so the cache can change while the list is built.
	    foreach (CachedSocialBuddy item in Enumerable.ToList(cachedBuddyList))
	    {
	        list.Add(new GameCenterPlayerObj(item.socialId, item.alias));
	    }
	    Debug.Log("GameCenterControl.ParseBuddiesFromCache() " + list.Count);
	    MonoSingleton<BuddyControl>.instance.gameCenterBuddies = list;
	}
	
	/// <summary>
	/// Friends are requested only through the login-success path, so nothing is requested when
	/// login fails.
	/// </summary>
	public void GetFriends()
	{
		SubscribeWaitForLogin(RequestFriendsThroughAPI);
		Login();
	}

	/// <summary>
	/// Builds a fixed list of eight players (id, alias, display name) and passes it straight to
	/// OnLoadBuddyListSuccess.
	/// </summary>
	private void RequestFriendsThroughAPI() {
	    List<GameCenterPlayer> playerList =  new List<GameCenterPlayer>();
		playerList.Add(new GameCenterPlayer(new Dictionary<string, object>() { { "playerId", "g:player1" }, { "alias", "player1" }, { "displayName", "player1" } }));
		playerList.Add(new GameCenterPlayer(new Dictionary<string, object>() { { "playerId", "g:player2" }, { "alias", "player2" }, { "displayName", "player2" } }));
		playerList.Add(new GameCenterPlayer(new Dictionary<string, object>() { { "playerId", "g:player3" }, { "alias", "player3" }, { "displayName", "player3" } }));
		playerList.Add(new GameCenterPlayer(new Dictionary<string, object>() { { "playerId", "G:1000000001" }, { "alias", "tester.player3" }, { "displayName", "tester.player3" } }));
		playerList.Add(new GameCenterPlayer(new Dictionary<string, object>() { { "playerId", "G:1000000002" }, { "alias", "tester.player4" }, { "displayName", "tester.player4" } }));
		playerList.Add(new GameCenterPlayer(new Dictionary<string, object>() { { "playerId", "g:iostester" }, { "alias", "iostester" }, { "displayName", "iostester" } }));
		playerList.Add(new GameCenterPlayer(new Dictionary<string, object>() { { "playerId", "g:iostester2" }, { "alias", "iostester2" }, { "displayName", "iostester2" } }));
		playerList.Add(new GameCenterPlayer(new Dictionary<string, object>() { { "playerId", "g:iostester3" }, { "alias", "iostester3" }, { "displayName", "iostester3" } }));
	    
		OnLoadBuddyListSuccess(playerList);
	}
	
	#region PlayerLoginCallBacks
	
	/// <summary>
	/// Only marks the session as signed in; login callbacks are not triggered here.
	/// </summary>
	private void OnPlayerAuthenticateSuccess() {
	    if (!_hasGCSucceededToSignInThisSession)
	    {
	        _hasGCSucceededToSignInThisSession = true;
	    }
	}
	
	private void OnPlayerAuthenticateFailure(string error) {
		SocialControl.HideLoadingPopup();
		
	    Debug.Log("***GC LoginCallback OnPlayerAuthenticateFailure() error=" + error);
		
	    // Plain case-sensitive substring checks on the error text; any other message counts as a
	    // real failure.
	    bool errorInvolvedUserCancellingAuthenticate =
			error.Contains("cancelled") || error.Contains("disabled");
			
		if (_didPlayerInitiateGCAuthenticate && !errorInvolvedUserCancellingAuthenticate) {
			SocialControl.ShowWarningPopup(LocalizationData.Format("4489", LocalizationData.GetString("4463")), null);
	        _didPlayerInitiateGCAuthenticate = false; 
		}
		
	    // Every failure marks the session as failed and runs the failure subscribers, whether or
	    // not a popup was shown.
	    _hasGCFailedToSignInThisSession = true;
	    _hasGCSucceededToSignInThisSession = false;
	    TriggerWaitForLoginFail();
	}
	
	private void OnPlayerLoggedOut() {
	    _hasGCSucceededToSignInThisSession = false;
	}
	
	#endregion
	
	#region FirendListCall BAcks
	
	/// <summary>
	/// Converts players into buddy objects and skips those without an id. Example: with 3 players
	/// whose first two ids are empty, the count goes from 0 to 2, the second empty id breaks the
	/// loop, and BuddyControl gets an empty list.
	/// </summary>
	private void OnLoadBuddyListSuccess (List<GameCenterPlayer> players)
	{
	    List<GameCenterPlayerObj> list = new List<GameCenterPlayerObj>();
	    Debug.Log("GameCenter BUDDIES from internet! : " + players.Count);
	    foreach (GameCenterPlayer gc in players)
	    {
	        if (string.IsNullOrEmpty(gc.playerId))
	        {
	            _gameCenterBuddyBugCount++;
	            // A break needs more than one player and a cumulative count above 1, so a single
	            // empty id in one load is just skipped.
	            if (players.Count > 1 && _gameCenterBuddyBugCount > 1)
	            {
	                if (!_hasRetriedGameCenterBuddies)
	                {
	                    StartCoroutine(RetryBuddyList());
	                }
	                break;
	            }
	        }
	        else
	        {
	            GameCenterPlayerObj item = new GameCenterPlayerObj(gc);
	            list.Add(item);
	        }
	    }
	    // Set even after a break, so BuddyControl then holds only the players converted before the
	    // break.
	    MonoSingleton<BuddyControl>.instance.gameCenterBuddies = list;
	}

	/// <summary>
	/// The flag is set before the one-second wait, so OnLoadBuddyListSuccess starts this coroutine
	/// at most once.
	/// </summary>
	private IEnumerator RetryBuddyList() {
	    _hasRetriedGameCenterBuddies = true;
	    yield return new WaitForSeconds(1f);
	}

	private void OnLoadBuddyListFailed (string error)
	{
		ParseBuddiesFromCache();
	}

	private void OnLoadProfilePhotoSuccess (string path)
	{
	    // The file name of the image path serves as the buddy id and is cleaned in
	    // SetBuddyImagePath.
	    SetBuddyImagePath(parseGCId(path), path);
	}

	private void OnLoadProfilePhotoFailure (string error)
	{
	}
	
	private string parseGCId(string path)
	{
		return MonoSingletonNoCreate<SaveLoadManager>.instance.getFileName(path);
	}
	
	/// <summary>
	/// &amp;&amp; binds tighter than ||, so this is true when the linked "gc" account has this id,
	/// or when the id equals the pending large-image id.
	/// </summary>
	private bool isCurrentAccountProfileImage(string socialId) {
	    SocialAccount socialAccount = UserControl.GetSocialAccountByType ("gc");
	    if (socialAccount != null && socialAccount.socialId == socialId || _largeProfileSocialId == socialId) return true;
	    return false;
	}
	
	public void SetBuddyProfileImageIfExists(BVBuddy bud) {
	    if (_buddyListImagePaths == null) _buddyListImagePaths = new Dictionary<string, string>();
	    if (_buddyListImagePaths != null && _buddyListImagePaths.ContainsKey(bud.socialId)) {
	        bud.profilePic = new Texture2D(512, 512);
	        WWW www = new WWW("file://" + _buddyListImagePaths[bud.socialId]);
	        StartCoroutine(loadImage(www, bud));
	    }
	}

	/// <summary>
	/// Assumes a non-empty id. Example: "G123.jpg" loses its extension to become "G123", then gains
	/// a colon after the leading G to give "G:123"; ids that already contain ":" or don't start
	/// with "G" keep only the extension cut.
	/// </summary>
	private string CleanImageSocialId(string imageSocialId) {
		string returnValue = imageSocialId;
		if (returnValue.Contains(".")) returnValue = imageSocialId.Substring(0, imageSocialId.IndexOf("."));
		if (!returnValue.Contains(":") && returnValue.Substring(0, 1) == "G") returnValue = returnValue.Substring(0, 1) + ":" + returnValue.Substring(1);
		return returnValue;
	}
	
	/// <summary>
	/// Records the path under the cleaned id. It then loads the image for the pending profile
	/// request, if this is that account, and for the first matching "gc" buddy who has hasBVille
	/// set.
	/// </summary>
	private void SetBuddyImagePath(string buddyGCId, string imagePath) {
		buddyGCId = CleanImageSocialId(buddyGCId);
	    if (_buddyListImagePaths == null) _buddyListImagePaths = new Dictionary<string, string>();
	    if (!_buddyListImagePaths.ContainsKey(buddyGCId)) _buddyListImagePaths.Add(buddyGCId, imagePath);
	    // A temporary friend buddy with only the player id is built so the shared load path can
	    // deliver the texture to the pending callback.
	    if (_getSocialAccountProfileCallBack != null && isCurrentAccountProfileImage(buddyGCId)) {
	        BVBuddy bud = new BVBuddy();
	        Dictionary<string, object> vars = new Dictionary<string, object>() { { "playerId", buddyGCId }, { "isFriend", true } };
	        GameCenterPlayerObj searchResult = new GameCenterPlayerObj(new GameCenterPlayer(vars));
	        bud.init(searchResult);
	        SetBuddyProfileImageIfExists(bud);
	    }
	    if (MonoSingleton<BuddyControl>.instance.buddyList != null) {
	        // Iterates over a copy of BuddyControl's list and stops after the first matching
	        // buddy.
	        foreach (BVBuddy bud in new List<BVBuddy>(MonoSingleton<BuddyControl>.instance.buddyList))
	        {
	            if (bud.socialAccountType == "gc" && bud.socialPlayer.socialId == buddyGCId && bud.hasBVille == true) {
	                SetBuddyProfileImageIfExists(bud);
	                break;
	            }
	        }
	    }
	}

	/// <summary>
	/// Waits for the file request. On success, it delivers the texture once to a pending profile
	/// callback, clears that slot, and updates the buddy's picture; on error, it only logs.
	/// </summary>
	private IEnumerator loadImage(WWW www, BVBuddy bud) {
	    yield return www;
	    if (www.error == null) {
	        Texture2D texture = new Texture2D(512, 512);
	        www.LoadImageIntoTexture(texture);
	        // Clearing the callback and the id after delivery lets GetSocialAccountProfileImage
	        // accept a new request.
	        if (_getSocialAccountProfileCallBack != null && isCurrentAccountProfileImage(bud.socialId)) {
	            _getSocialAccountProfileCallBack(texture);
	            _getSocialAccountProfileCallBack = null;
	            _largeProfileSocialId = string.Empty;
	        }
	        www.LoadImageIntoTexture(texture);
	        bud.updateProfilePic(texture);
	    }
	    else {
	        Debug.Log("GC LoadImage www.error");
        }
    }
	
	#endregion
	
	#region Event Listeners
	
	private void AddEventListeners() {
	}
	
	private void RemoveEventListeners() {
	}
	
	#endregion
}

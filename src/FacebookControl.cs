/*
 * Wraps the Facebook Unity SDK for the game. It logs the player in and fetches their profile, and
 * it links, unlinks or resumes a game account tied to a Facebook id through NetworkControl. It
 * also loads the friend list and profile pictures, sends invites, and posts screenshots or birth
 * announcement images. Most actions follow one pattern: when no SDK session exists, the action
 * subscribes itself to the wait-for-login stack and calls Login, and LoginCallback fetches /me,
 * builds _profile and fires TriggerWaitForLogin or TriggerWaitForLoginFail, so the action runs
 * again. Posting and image steps finish in SDK, network or coroutine callbacks, so they keep their
 * inputs in fields between steps. Flows that need the linked account compare auth_token, which
 * holds the SDK user id, with the stored Facebook account, and log the player out with a notice
 * when the two differ.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BVModels;
using skCollisionDetectors;
using MiniJSON;
	 
public class FacebookControl : MonoSingletonNoCreate<FacebookControl>, ISocialControl
{
	//- AccessToken
	public Facebook.Unity.AccessToken accessToken;
	//- vars
	public string auth_token = string.Empty;
	/// <summary>
	/// Set to the same user id on login, and copied again from auth_token when linking or checking
	/// for an existing account; this is the id sent to the server and stored on the current player.
	/// </summary>
	public string socialId = string.Empty;
	
	//- Stuff
	private SocialProfile _profile = null;	
	/// <summary>
	/// Read-only view of _profile. It is built only from a successful /me response and is set back
	/// to null by Logout, so it is null before that response arrives and after any logout.
	/// </summary>
	public SocialProfile profile
	{
		get{return _profile;}
	}
	/// <summary>
	/// Friends kept for use without the Graph API. ParseBuddiesFromCache creates it empty when it
	/// is null, and PurgeBuddyCache replaces it with an empty list.
	/// </summary>
	public List<CachedSocialBuddy> cachedBuddyList = null;
	
	//post image 
	private string _birthAnnouncementImageURL = null;
	private BreedSpeciesDef _birthAnnoucementBreedSpeciesDef = null;
	
	/// <summary>
	/// The image to upload. Both the den screenshot and birth announcement flows use it, so a
	/// second post started before the first finishes overwrites it.
	/// </summary>
	private Texture2D _postImage = null;
	private string _imageComment = null;
	/// <summary>
	/// Decides which layout the HTML popup shows and which success dialog PostImageSuccess picks.
	/// </summary>
	private HTML_Popup_Type _postImageType;
	
	//Store WaitFor Login Oject
	Stack<delegateSocialWaitingForLogin> _callWaitingForLogin = null; // Stack performs Pop of calls first In Last Out - LIFO
	/// <summary>
	/// Created lazily by SubscribeWaitForLoginFail and emptied together with the success stack by
	/// ClearWaitForLoginSubscribers.
	/// </summary>
	Stack<delegateSocialWaitingForLogin> _callWaitingForLoginFail = null; // Stack performs Pop of calls first In Last Out - LIFO
	//Load Image Controls
	delegateTextureLoaded _getSocialAccountProfileCallBack = null;	//-callback
	/// <summary>
	/// Id whose picture is fetched and cached at the large size; it is cleared once the pending
	/// callback fires.
	/// </summary>
	string _largeProfileSocialId = null;	//- string
	/// <summary>
	/// Ids waiting while another picture loads. Being a stack, the most recently queued id is
	/// loaded next.
	/// </summary>
	Stack<string> _texutresToLoadBySocialId = null; //- images that need to be loaded
	/// <summary>
	/// Id of the picture being fetched right now. Empty means the loader is idle; while it is set,
	/// LoadBuddyImage queues new ids instead of starting them.
	/// </summary>
	string _loadingTextureSocialId = string.Empty;
	//resume existing
	string potentialBvIdOnResumeExisting = string.Empty;
	
	//----------------------
	//--- Intilaizations ---
	//----------------------
	void Start()
	{
		// Keeps the component alive across scene loads, so pending SDK callbacks and coroutines
		// still reach it.
		GameObject.DontDestroyOnLoad(this);
	}
	public override void InitFromSingleton()
	{
		Debug.Log("Init From Singleton");
		// The component stays disabled until OnInited runs, that is, until the SDK has finished
		// initialising.
		this.enabled = false;
		
		Debug.Log("************************************************ FB.Init");
		// OnHideUnity is the callback the SDK uses to pause and resume the game while its own UI
		// covers the screen.
		Facebook.Unity.FB.Init(OnInited, OnHideUnity, null);
	}
	
	//------------------------
	//- Login Waiting Calls --
	//------------------------
	public void SubscribeWaitForLogin(delegateSocialWaitingForLogin delegateFunction)
	{
		// Adds a callback to run once the profile has loaded after a login. A delegate already on
		// the stack is ignored, so a flow that retries itself is not queued twice.
		if(_callWaitingForLogin==null)
		{
			_callWaitingForLogin = new Stack<delegateSocialWaitingForLogin>();	
		}
		
		if(!_callWaitingForLogin.Contains(delegateFunction)) //- dont add it if its already there
		{
		
			_callWaitingForLogin.Push(delegateFunction);
		}
	}
	/// <summary>
	/// Same as SubscribeWaitForLogin, but for callbacks that run when login is cancelled or the
	/// profile request fails.
	/// </summary>
	public void SubscribeWaitForLoginFail(delegateSocialWaitingForLogin delegateFunction)
	{
		if(_callWaitingForLoginFail==null)
		{
			_callWaitingForLoginFail = new Stack<delegateSocialWaitingForLogin>();	
		}
		
		if(!_callWaitingForLoginFail.Contains(delegateFunction)) //- dont add it if its already there
		{
		
			_callWaitingForLoginFail.Push(delegateFunction);
		}
	}
	/// <summary>
	/// Runs the success callbacks once. With a single subscriber, it pops it and clears both stacks
	/// before calling it, so that callback may subscribe itself again and call Login without being
	/// wiped. With two or more, they run in stack order, most recently subscribed first, and both
	/// stacks are cleared afterwards. In both cases the fail stack is emptied too, so no stale fail
	/// handler outlives a success.
	/// </summary>
	public void TriggerWaitForLogin()
	{
		if(_callWaitingForLogin!=null && _callWaitingForLogin.Count > 0)
		{
			if(_callWaitingForLogin.Count < 2)
			{
				delegateSocialWaitingForLogin toCallBack = _callWaitingForLogin.Pop();
				ClearWaitForLoginSubscribers();
				toCallBack();
				
			}
			else
			{
				foreach(delegateSocialWaitingForLogin scriptListener in _callWaitingForLogin)
				{
					scriptListener();
				}
				
				ClearWaitForLoginSubscribers();
			}
		}
	}
	/// <summary>
	/// Mirrors TriggerWaitForLogin for the fail stack. It also clears the success stack, so a
	/// cancelled login drops every pending action.
	/// </summary>
	public void TriggerWaitForLoginFail() //- the reason i need this if for resume existing is that i need it to dump the user out if its invalid
	{
		if(_callWaitingForLoginFail!=null && _callWaitingForLoginFail.Count > 0)
		{
			if(_callWaitingForLoginFail.Count < 2)
			{
				delegateSocialWaitingForLogin toCallBack = _callWaitingForLoginFail.Pop();
				ClearWaitForLoginSubscribers();
				toCallBack();
				
			}
			else
			{
				foreach(delegateSocialWaitingForLogin scriptListener in _callWaitingForLoginFail)
				{
					scriptListener();
				}
				
				ClearWaitForLoginSubscribers();
			}
		}
	}
	/// <summary>
	/// Empties both stacks without calling anything. SetUserInfoAndRequestUserNameCallBack also
	/// calls it after triggering, so a profile response with no error but a null dictionary drops
	/// all waiting callbacks unrun.
	/// </summary>
	public void ClearWaitForLoginSubscribers()
	{
		if(_callWaitingForLogin!=null)
		{
			_callWaitingForLogin.Clear();
		}
		if(_callWaitingForLoginFail!=null)
		{
			_callWaitingForLoginFail.Clear();
		}
	}
	
	//--- LINK ACCOUNT
	public void LinkAccount()
	{
		//show loading
		SocialControl.ShowLoadingPopup();
		
		//- ask for confirmation on onHidden
		SubscribeWaitForLogin(AskForLinkConfirmation);
		//Log in and return
		Login();
		
		// At this point Login may still be waiting on the SDK; AskForLinkConfirmation runs later
		// from TriggerWaitForLogin, once the profile has loaded.
		Debug.Log("*|-* FB.CONTROL ----------------------- ");
	}
	/// <summary>
	/// Runs after login has produced a profile. It shows the account confirmation popup with the
	/// adjusted alias and the Facebook id, with Yes and No wired to ConfirmLinkYes and
	/// ConfirmLinkNo. If the popup prefab or _profile is missing, it only writes a log, and the
	/// loading popup stays hidden.
	/// </summary>
	void AskForLinkConfirmation()
	{
		SocialControl.HideLoadingPopup();
		
		Debug.Log("Return from Hide");
		
		Popup_Confirm_Account tempNoAccountPopup = (Popup_Confirm_Account)HUDManager.instance.GetPopupPrefabWithName("MM_Confirm_Account");
		
		if(tempNoAccountPopup!=null)
		{
			if(_profile != null)
			{
				tempNoAccountPopup.SetupPopup("fb", SocialControl.GetAdjustedSocialAlias(_profile.name), _profile.socialId, null, ConfirmAccountPopupType.LinkAccount);
				tempNoAccountPopup.subscribeToButtonRelease(this, "No", ConfirmLinkNo);
				tempNoAccountPopup.subscribeToButtonRelease(this, "Yes", ConfirmLinkYes);
				HUDManager.instance.ShowPopup("MM_Confirm_Account", false, false);
			}
			else
			{
				Debug.Log("Profile == NULL");
			}
		}
		else
		{
			Debug.Log("Pop Up = NULL");
		}
		
	}
	void ConfirmLinkYes()
	{
		
		//show loading
		SocialControl.ShowLoadingPopup();
		
		// With a live session, it copies the user id into socialId and flushes local save states
		// to disk before asking the server to tie this game account to it. Without one, it
		// subscribes itself and logs in again, so this method runs a second time from
		// TriggerWaitForLogin.
		if(Facebook.Unity.FB.IsLoggedIn)
		{
			socialId = auth_token;
			//tie account to social
			Debug.Log("*|-* FB.CONTROL -  Tie Facebook to socialId : " + socialId);
			
			//flush save states
			MonoSingleton<DataStateControl>.instance.flushSaveStatesToDisk(0);
			
			
			//TIE
			MonoSingletonNoCreate<NetworkControl>.instance.linkAccountToSocial(
				"fb", 
				socialId, 
				_profile.name,
				LinkAccountReturn,
				LinkAccountFail
			);
		}
		else
		{
			Debug.Log("*|-* FB.CONTROL -  NOT logged in");
			SubscribeWaitForLogin(ConfirmLinkYes);
			Login(); //- try to log in again
		}
		Debug.Log("*|-* FB.CONTROL ----------------------- ");
	}
	/// <summary>
	/// Declining to link shows the logout notice and ends the SDK session, so the player can choose
	/// another account next time.
	/// </summary>
	void ConfirmLinkNo()
	{
		Debug.Log("THEY DONT WANT TO LINK,  good try tho!");
		
		Popup_Notice_LogOut tempNoticeLogout = (Popup_Notice_LogOut)HUDManager.instance.GetPopupPrefabWithName("MM_Notice_LogOut");
		tempNoticeLogout.socialAccountType = "fb";
		HUDManager.instance.ShowPopup("MM_Notice_LogOut", false, false);
		
		Logout();
	}
	/// <summary>
	/// Server response for the link request. dataObj is cast to a dictionary, and a missing or
	/// false "s" flag is handled as a failure. Success also needs the "lpTa" key, and UserControl
	/// must now report a Facebook account with this socialId. Then player info is refreshed, saves
	/// are flushed and a success dialog is shown. Every other path, including a missing OK_Dialog
	/// prefab, ends in the generic warning.
	/// </summary>
	void LinkAccountReturn(object dataObj = null, string binary = "")
	{
		Debug.LogWarning("FB LinkAccountReturn()");
		SocialControl.HideLoadingPopup();
		
		Dictionary< string, object > recievedDict = (Dictionary< string, object >)dataObj;
		
		if(!recievedDict.ContainsKey("s") || !(bool)recievedDict["s"]) 
		{
			LinkAccountFail(dataObj);
			return;
		}
		
		string finalMoveToPlayerCode = string.Empty;
		
		if(recievedDict.ContainsKey("lpTa"))
		{
			Debug.LogError("tieLocalAccountToSocialReturn  =  socialId:" + socialId);
			
			// Confirms that the local account data now carries the Facebook id that was just
			// linked.
			if(UserControl.VerifySocialAccount("fb", socialId))
			{
				(GlobalDataControl.instance.dataManager as GlobalDataManager).updatePlayerInfo();
				
				//flush save states
				MonoSingleton<DataStateControl>.instance.flushSaveStatesToDisk(0);
				
				
				//setup popup
				Popup_OK_Dialog tempPopup = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
				if(tempPopup!=null)
				{
					string subtitle = LocalizationData.Format("4461", "Facebook");
					tempPopup.UpdateTitle(LocalizationData.GetString("4460"));
					tempPopup.dialogText = subtitle;
					// Tapping OK requests the friend list and completes the Facebook link quest.
					tempPopup.okReleasedCallBack = OnLinkSuccessOkTapped;
					HUDManager.instance.ShowPopup("OK_Dialog", false, false);
					
					SocialControl.RefreshAccountSettingsPopupUI();
					SocialControl.RefreshBuddyListPopupUI();
	                MonoSingleton<DataStateControl>.instance.flushLatestSaveStates(true, false, false);
					
					// The Register app event is sent to Facebook only in the prod environment.
					if(ConfControl.environment == "prod")
					{
						Facebook.Unity.FB.LogAppEvent("Register");
					}
					
					return;
				}
			}
			else
			{
				Debug.Log("** link failure 1");
                SocialControl.ShowWarningPopup(LocalizationData.GetString("4447"), OnLinkFailureOkTapped);
				
				return;
			}
		}
		
		Debug.Log("** link failure 2");
        SocialControl.ShowWarningPopup(LocalizationData.GetString("4447"), OnLinkFailureOkTapped);
	}
	/// <summary>
	/// Also reached from LinkAccountReturn when "s" is missing or false. A failure reason of
	/// "sALifAe" shows the message that names the player's Facebook alias; any other reason shows
	/// the generic warning.
	/// </summary>
	void LinkAccountFail(object dataObj = null, string binary = "")
	{
		Debug.LogWarning("FB LinkAccountFail()");
		
		SocialControl.HideLoadingPopup();
		
		Dictionary< string, object > recievedDict = (Dictionary< string, object >)dataObj;
		
		//test for specific reason
		if(recievedDict.ContainsKey("fR") && recievedDict["fR"].ToString() == "sALifAe")
		{
			Debug.Log("** link failure: social account already being used!");
            SocialControl.ShowWarningPopup(LocalizationData.Format("4486", SocialControl.GetAdjustedSocialAlias(_profile.name), LocalizationData.GetString("4272")), OnLinkFailureOkTapped);
		}
		else
		{
            SocialControl.ShowWarningPopup(LocalizationData.GetString("4447"), OnLinkFailureOkTapped);
		}
	}
	/// <summary>
	/// Calls the Graph API for friends directly rather than going through GetFriends and its login
	/// check.
	/// </summary>
	private void OnLinkSuccessOkTapped()
	{
		Debug.Log("OnLinkSuccessOkTapped, Your Facebook account is now tied, OnLinkSuccessOkTapped()");
		RequestFriendsThroughAPI();
		
		//complete quest
		MonoSingleton<QuestData>.instance.CompleteFacebookLinkQuest();
	}
	private void OnLinkFailureOkTapped()
	{
		Debug.LogError("OnLinkFailureOkTapped, THERE WAS AN ERROR TYIING YOUR ACCOUNT TO FACEBOOK !!!!!");
	}
	
	
	//********************
	//**- Unlink Account
	//********************
	public void UnLinkAccount()
	{
		// Asks for confirmation only when a Facebook account with a non-empty id is stored;
		// otherwise it only logs.
		SocialAccount tempAccount = UserControl.GetSocialAccountByType("fb");
		if(tempAccount != null && !string.IsNullOrEmpty(tempAccount.socialId))
		{
			AskForUnLinkConfirmation();
		}
		else
		{
			Debug.LogError("USERCONTROL.socialAccounts in bad state... trying to unlink facebook but there is no facebook account");
			Debug.LogError("USERCONTROL.socialAccounts in bad state... trying to unlink facebook but there is no facebook account");
			Debug.LogError("USERCONTROL.socialAccounts in bad state... trying to unlink facebook but there is no facebook account");
		}
	}
	void AskForUnLinkConfirmation()
	{
		Debug.Log("** AskForUnLinkConfirmation");
		
		Popup_Confirm_Account tempConfirmAccountPopup = (Popup_Confirm_Account)HUDManager.instance.GetPopupPrefabWithName("MM_Confirm_Account");
		// _profile is null when no login happened in this session, so the id falls back to an
		// empty string, and the alias comes from UserControl rather than the profile.
		tempConfirmAccountPopup.SetupPopup("fb", UserControl.GetSocialAccountAliasByType("fb"), (_profile == null) ? string.Empty : _profile.socialId, null, ConfirmAccountPopupType.UnLinkAccount);
		tempConfirmAccountPopup.subscribeToButtonRelease(this, "No", ConfirmUnLinkNo);
		tempConfirmAccountPopup.subscribeToButtonRelease(this, "Yes", ConfirmUnLinkYes);
		HUDManager.instance.ShowPopup("MM_Confirm_Account", false, false);
	}
	void ConfirmUnLinkYes()
	{
		Debug.Log("*|-* FB.CONTROL - ConfirmUnLinkYes");
		
		//show loading
		SocialControl.ShowLoadingPopup();
		
		
		
		// Sends the stored Facebook id rather than socialId, so unlinking does not depend on a
		// live SDK session.
		SocialAccount tempAccount = UserControl.GetSocialAccountByType("fb");
		if(tempAccount != null && !string.IsNullOrEmpty(tempAccount.socialId))
		{
			//TIE
			MonoSingletonNoCreate<NetworkControl>.instance.unlinkSocialAccount(
				"fb", 
				tempAccount.socialId,
				UnLinkAccountReturn,
				UnLinkAccountFail
			);
		}
		else
		{
			Debug.LogError("USERCONTROL.socialAccounts in bad state... trying to unlink facebook but there is no facebook account");
		}
	}
	void ConfirmUnLinkNo()
	{
		Debug.Log("*|-* FB.CONTROL - ConfirmUnLinkNo");
	}
	/// <summary>
	/// Handles two server outcomes. When both "sAtTloc" and "sAtnLoc" are present, the game account
	/// was turned into a local-only account with a new player id. When "sAtUn" equals "fb", the
	/// same account simply lost its Facebook link. Any other answer, or a blank new id, shows a
	/// warning.
	/// </summary>
	void UnLinkAccountReturn(object dataObj = null, string binary = "")
	{
		Debug.LogWarning("FB UnLinkAccountReturn()");	
		SocialControl.HideLoadingPopup();
		
		Dictionary< string, object > recievedDict = (Dictionary< string, object >)dataObj;
		
		if(!recievedDict.ContainsKey("s") || !(bool)recievedDict["s"]) 
		{
			UnLinkAccountFail(dataObj);
			return;
		}
		
		
		// Empties the cached friends and BuddyControl's Facebook list before either outcome, so no
		// friends of the unlinked account remain listed.
		PurgeBuddyCache();//clear local list no refresh happens here ;/
		
		//BV ID CHANGED
		if(recievedDict.ContainsKey("sAtTloc") && recievedDict.ContainsKey("sAtnLoc"))
		{
			Debug.LogError("unlink unlink unlink - convert to local");
			
			Dictionary< string, object > objectDictionary = (recievedDict["sAtnLoc"] as Dictionary< string, object >);
	        
			//- store data for this quest completion
			string oldBvId = UserControl.bvIdOfCurrentPlayer;
			// The new id arrives URL-escaped and in the server's processed form; it is unescaped
			// and then passed through ServerData.DeProcess.
			string newBvId = ServerData.DeProcess(WWW.UnEscapeURL(objectDictionary["pId"].ToString()));
			
			Debug.Log("tieLocalAccountToSocialReturn  =  oldBvId:" + oldBvId + "  |  newBvId:" + newBvId);
			
			
			if(newBvId.Trim() != string.Empty)
			{
				// Switches the player and the batch manager to the new id first. Only then is the
				// save folder named basePath plus the old id deleted recursively, and the save
				// states flushed.
				UserControl.SwitchFromSocialToLocalOnlyAccount(newBvId);
				
				MonoSingletonNoCreate<BatchManagerControl>.instance.switchBvId(newBvId);
				
				MonoSingletonNoCreate<SaveLoadManager>.instance.deleteDirectory(MonoSingletonNoCreate<SaveLoadManager>.instance.basePath + oldBvId, true);
				
				//flush save state
				MonoSingleton<DataStateControl>.instance.flushSaveStatesToDisk(0);
				
				
				
				
				
				//=============================
				//oh dang, migrated window
				Popup_OK_Dialog tempPopupOkDialog = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
				if(tempPopupOkDialog != null)
				{
					tempPopupOkDialog.UpdateTitle(LocalizationData.GetString("4444"));
					tempPopupOkDialog.dialogText = LocalizationData.Format("4446", LocalizationData.GetString("4272"));
					tempPopupOkDialog.buttonText = LocalizationData.GetString("4190");
					HUDManager.instance.ShowPopup("OK_Dialog", false, false);
				}
				//=============================
				
				
				//- do ui update in case user is on the window
				SocialControl.RefreshAccountSettingsPopupUI();
						
				return;
			}
			else
			{
				SocialControl.ShowWarningPopup(LocalizationData.GetString("4447"), UnlinkFail);
			}
		}
		//BV ID DID NOT CHANGED
		else if(recievedDict.ContainsKey("sAtUn") && recievedDict["sAtUn"].ToString() == "fb")
		{
			// The server reports that Facebook was removed; the local account data must agree,
			// with no Facebook account left, before the success dialog is shown.
			if(!UserControl.VerifySocialAccount("fb"))
			{
				
				//=============================
				//the last step to showing unlinking
				Popup_OK_Dialog tempPopupOkDialog = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
				if(tempPopupOkDialog != null)
				{
					tempPopupOkDialog.UpdateTitle(LocalizationData.GetString("4444"));
					tempPopupOkDialog.dialogText = LocalizationData.Format("4448", LocalizationData.GetString("4272"));
					tempPopupOkDialog.buttonText = LocalizationData.GetString("4190");
					HUDManager.instance.ShowPopup("OK_Dialog", false, false);
				}
				//=============================
				
				//flush save state
				MonoSingleton<DataStateControl>.instance.flushSaveStatesToDisk(0);
				
				//- do ui update in case user is on the window
				SocialControl.RefreshAccountSettingsPopupUI();
			}
			else
			{
				Debug.LogError("ERROR ERROR THE users social accounts still has FACEBOOK even tho we unlinked it :( ");
				SocialControl.ShowWarningPopup(LocalizationData.GetString("4447"));//- the account unlink falied! whatttt????
			}
			return;
		}
		
		// Reached when "s" is true but neither outcome key set is present.
		SocialControl.ShowWarningPopup(LocalizationData.GetString("4449"), UnlinkFail);
	}
	/// <summary>
	/// Runs on a network-level failure of the unlink request, and also when "s" is missing or
	/// false.
	/// </summary>
	void UnLinkAccountFail(object dataObj = null, string binary = "")
	{
		Debug.LogWarning("FB UnLinkAccountFail()");	
		SocialControl.HideLoadingPopup();
		
		SocialControl.ShowWarningPopup(LocalizationData.GetString("4449"));
	}
	private void UnlinkFail()
	{
		Debug.LogError("THERE WAS AN ERROR Unlinking YOUR ACCOUNT FROM FACEBOOK !!!!!");
	}
	
	
	//********************
	//**- Does Exist
	//********************
	public void LoadAlreadyExisting()
	{
		Debug.Log("");
		// Asks the server whether a game account already exists for the logged-in Facebook id.
		// With no session, it queues itself behind Login like the other flows; the answer arrives
		// in DoesAlreadyExistReturn.
		Debug.Log("*|-* FB.CONTROL - loadAlreadyExisting() ");
		
		//show loading
		SocialControl.ShowLoadingPopup();
		
		if(Facebook.Unity.FB.IsLoggedIn)
		{
			socialId = auth_token;
			//tie account to social
			Debug.Log("*|-* FB.CONTROL -  alredy logged in : " + socialId);
			
			//DOES ALRAEDY EXIST
			MonoSingletonNoCreate<NetworkControl>.instance.doesSocialAccountExist(
				"fb",
				socialId,
				DoesAlreadyExistReturn,
				DoesAlreadyExistFail
			);
		}
		else
		{
			Debug.Log("*|-* FB.CONTROL -  NOT logged in");
			SubscribeWaitForLogin(LoadAlreadyExisting);
			Login(); //- try to log in again
		}
		
		
		Debug.Log("*|-* FB.CONTROL ----------------------- ");
		
		
		
	}
	/// <summary>
	/// Reads "r" from a successful response. "sAnE" means no account exists, so the no-account
	/// popup is shown and the session is logged out. "sAaE" with an "stST" string means an account
	/// exists: the string is unescaped and decoded by SocialTTIdentity.DeProcess into a dictionary,
	/// and its ConstantDef.BV_ID entry is kept in potentialBvIdOnResumeExisting before the confirm
	/// popup opens. A missing entry or an empty id falls through to DoesAlreadyExistFail.
	/// </summary>
	private void DoesAlreadyExistReturn(object dataObj = null, string binary = "")
	{
		Debug.Log("");
		Debug.LogWarning(" doesAlreadyExistReturn() ********** ");
		SocialControl.HideLoadingPopup();
		
		
		Dictionary< string, object > recievedDict = (Dictionary< string, object >)dataObj;
		
		if(!recievedDict.ContainsKey("s") || !(bool)recievedDict["s"]) 
		{
			DoesAlreadyExistFail(dataObj);
			return;
		}
		
		
		//s=true&r=sAnE  <-- account didnt exist
		if(recievedDict["r"].ToString() == "sAnE")
		{
			Popup_Error_No_Account tempPopup = (Popup_Error_No_Account)HUDManager.instance.GetPopupPrefabWithName("MM_Error_No_Account");
			tempPopup.socialAccountType = "fb";
			// Reads _profile.socialId, so this relies on the profile loaded during the login that
			// preceded the request.
			tempPopup.socialAccountId = _profile.socialId;
			tempPopup.subscribeToPopupClose(this, CloseErrorNoAccount);
			HUDManager.instance.ShowPopup("MM_Error_No_Account", false, true);
			// Logout runs only after the popup has read the profile, because it sets _profile to
			// null.
			Logout();
			return;
		}
		//s=true&r=sAaE&stST=...  <-- account did exist - prompt to switch
		if(recievedDict["r"].ToString() == "sAaE")
		{
			if(recievedDict.ContainsKey("stST"))
			{
				string stString = (string)recievedDict["stST"];
				Dictionary< string , string >  tempDict =  SocialTTIdentity.DeProcess(WWW.UnEscapeURL(stString));
				
				if(tempDict != null && tempDict.ContainsKey(ConstantDef.BV_ID))
				{
					potentialBvIdOnResumeExisting = tempDict[ConstantDef.BV_ID];
					
					if(!string.IsNullOrEmpty(potentialBvIdOnResumeExisting))
					{
						Popup_Confirm_Account tempConfirmAccountPopup = (Popup_Confirm_Account)HUDManager.instance.GetPopupPrefabWithName("MM_Confirm_Account");
						tempConfirmAccountPopup.SetupPopup("fb", SocialControl.GetAdjustedSocialAlias(_profile.name), _profile.socialId, null, ConfirmAccountPopupType.LoadExisting);
						tempConfirmAccountPopup.subscribeToButtonRelease(this, "No", ConfirmExistingAccountNo);
						tempConfirmAccountPopup.subscribeToButtonRelease(this, "Yes", ConfirmExistingAccountYes);
						HUDManager.instance.ShowPopup("MM_Confirm_Account", false, true);
						return;
					}
				}
			}
		}
		
		DoesAlreadyExistFail(dataObj);
	}
	/// <summary>
	/// Declining to resume the existing account shows the logout notice and ends the Facebook
	/// session.
	/// </summary>
	private void ConfirmExistingAccountNo()
	{
		Popup_Notice_LogOut tempNoticeLogout = (Popup_Notice_LogOut)HUDManager.instance.GetPopupPrefabWithName("MM_Notice_LogOut");
		tempNoticeLogout.socialAccountType = "fb";
		HUDManager.instance.ShowPopup("MM_Notice_LogOut", false, true);
		Logout();
	}
	/// <summary>
	/// Moves the cached player id into UserControl along with the account type and socialId, then
	/// clears the cache. It then asks the main menu scene to load the main scene for that account,
	/// and sets the loading flag after that call returns.
	/// </summary>
	private void ConfirmExistingAccountYes()
	{
		//- WE NEED TO LOAD THE alreadyExistingBvId.... this should have been cached.
		UserControl.bvIdOfCurrentPlayer = potentialBvIdOnResumeExisting;
		potentialBvIdOnResumeExisting = string.Empty;
		UserControl.socialAccountTypeOfCurrentPlayer = "fb";
		UserControl.socialIdOfCurrentPlayer = socialId;
		MainMenuSceneControl mainMenuSceneControl = (MainMenuSceneControl)SceneControl.GetSceneControl(TTScene.MainMenu);
		mainMenuSceneControl.LoadMainSceneFromAlreadyExistingAccount();
		UserControl.isLoadingExistingSocialAccountFromServer = true;
	}
	public void DoesAlreadyExistFail(object dataObj = null, string binary = "")
	{
		Debug.LogError("doesAlreadyExistFAIL() ********** ");
		SocialControl.HideLoadingPopup();
		
        SocialControl.ShowWarningPopup(LocalizationData.GetString("4447"));
	}
	
	
	//******************
	//**--- CLOSERS! ---
	//******************
	void CloseConfirmAccount()
	{
		Debug.LogWarning(" ** closeConfirmAccount() ** ");
	}
	/// <summary>
	/// Close handler registered on the no-account popup in DoesAlreadyExistReturn; it only logs.
	/// </summary>
	void CloseErrorNoAccount()
	{
		Debug.LogWarning(" ** closeErrorNoAccount() ** ");
	}
	
	//-------
	//---- LOGOUT, Login?
	//-------
	public bool IsLoggedIn()
	{
		return Facebook.Unity.FB.IsLoggedIn;	
	}
	/// <summary>
	/// This clears the local profile and ends the SDK session, so a different account can log in
	/// next.
	/// </summary>
	private void Logout()
	{
		_profile = null;
		Facebook.Unity.FB.LogOut();
	}
	/// <summary>
	/// Asks for public_profile and user_friends when there is no session. When a session already
	/// exists, it calls LoginCallback directly with a null result; LoginCallback only checks
	/// FB.IsLoggedIn and never reads the result.
	/// </summary>
	private void Login()
	{
		if (!Facebook.Unity.FB.IsLoggedIn) 
		{
			List<string> perms = new List<string>(){
				"public_profile", //- traditional , used for pic , name
				"user_friends",
			};
			Facebook.Unity.FB.LogInWithReadPermissions(perms, LoginCallback);
		} 
		else 
		{
			LoginCallback(null);
		}
	}
	/// <summary>
	/// A live session leads to SetUserInfoAndRequestUserName, whose Graph callback fires the
	/// waiting success callbacks. Otherwise the login counts as cancelled: the notice is shown, the
	/// session is cleared, the existing-user popup is hidden and the fail callbacks run.
	/// </summary>
	void LoginCallback(Facebook.Unity.ILoginResult result)
	{
		if (Facebook.Unity.FB.IsLoggedIn) 
		{
			Facebook.Unity.AccessToken aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
			Debug.Log("**** Logged in with userId=" + aToken.UserId + " **** ");
			
			SetUserInfoAndRequestUserName();
		} 
		else 
		{
			SocialControl.HideLoadingPopup();
			Popup_Notice_LogOut tempNoticeLogout = (Popup_Notice_LogOut)HUDManager.instance.GetPopupPrefabWithName("MM_Notice_LogOut");
			tempNoticeLogout.socialAccountType = "fb";
			
			// The last ShowPopup argument follows whether the splash screen is currently shown.
			HUDManager.instance.ShowPopup("MM_Notice_LogOut", false, MonoSingletonNoCreate<SplashScreen>.instance.IsShown()); //- show the notice if the player cancels login
			
			Logout();
			
			Debug.Log("**** User cancelled login ****");
			Popup_Existing_User tempPopup = (Popup_Existing_User)HUDManager.instance.GetPopupPrefabWithName("MM_Existing_User");
			tempPopup.Hide();
			TriggerWaitForLoginFail();
		}
	}
	
	//-----------------
	//---- Post Permissions
	//-----------------
	public void PublishPermsCallBack(Facebook.Unity.ILoginResult results)
	{
		// Only logs the result; no posting flow waits for this callback.
		Debug.Log("Publish Perms Callback");
		
		if (string.IsNullOrEmpty(results.Error))
	    {
			foreach(string key in results.ResultDictionary.Keys)
			{
				Debug.Log("Key: " + key + " Result: " + results.ResultDictionary[key]);
			}
	    }
	    else
	    {
	    	Debug.Log("Error: " + results.Error);
		}
	}
	
	//-----------------
	//---- BUDDY FRIEND BUT MUST BE CONNECTED TO BVILLE
	//-----------------
	public void RequestBuddyList(bool forceNoCache = false)
	{
		// Without a linked Facebook account, BuddyControl gets an empty list and nothing is
		// requested.
		if(UserControl.VerifySocialAccount("fb"))
		{
			System.DateTime fullListExpireDate = MonoSingleton<DataStateControl>.instance.UpdateTimeElapsedPlayerPref("FacebookBuddyListExpire");
			// Age in seconds of the stored FacebookBuddyListExpire stamp, computed from UTC epoch
			// seconds.
			double secondsSinceExpireStamp = EpochUtils.getNowUTCSeconds() - EpochUtils.getSeconds(fullListExpireDate);
			
			// Fetches a fresh list when forced, when the stamp is at most one second old
			// (including a stamp at or after now), or when it is at least
			// BuddyControl.FULL_LIST_EXPIRE_TIME old. With a limit of 3600, for example, a
			// 4000-second-old stamp refetches while a 600-second-old one uses the cache. The fetch
			// goes through Login, so success and failure both arrive through the wait-for-login
			// stacks.
			if(forceNoCache || secondsSinceExpireStamp <= 1 || secondsSinceExpireStamp >= BuddyControl.FULL_LIST_EXPIRE_TIME)
			{
				Debug.Log("Get the normal way");
				SubscribeWaitForLogin(RequestBuddyListSuccess);
				SubscribeWaitForLoginFail(RequestBuddyListFailure);
				Login();
			}
			else
			{
				Debug.Log("Get from cache");
				ParseBuddiesFromCache();
			}
		}
		else
		{
			MonoSingleton<BuddyControl>.instance.facebookBuddies = new List<FacebookPlayerObj>();
		}
	}
	
	/// <summary>
	/// Calls GetFriends only when the session is live and socialId still matches the linked
	/// Facebook account; a different or missing user falls back to the cache.
	/// </summary>
	void RequestBuddyListSuccess()
	{
		Debug.Log("FB.RequestBuddyListSuccess() :) " + socialId);
		if(IsLoggedIn() && UserControl.VerifySocialAccount("fb", socialId))
		{
			Debug.LogWarning("pass get friends");
			GetFriends();
		}
		else
		{
			Debug.LogWarning("fail use cache");
			ParseBuddiesFromCache();
		}
	}
	void RequestBuddyListFailure()
	{
		Debug.Log("FB.RequestBuddyListFailure() :( ");	
		ParseBuddiesFromCache();
	}
	
	//-- image
	public void GetSocialAccountProfileImage(delegateTextureLoaded callBack, string socialId)
    {
		// The first caller stores its callback and marks its id for the large size before loading.
		// While that callback is pending, any new caller gets null at once.
		if(_getSocialAccountProfileCallBack == null)
		{
			_getSocialAccountProfileCallBack = callBack;
			_largeProfileSocialId = socialId;
			LoadBuddyImage(socialId);
		}
		else
		{
			//already waiting on a callback
			callBack(null);
		}
    }
	
	/// <summary>
	/// Clears both the local cache and BuddyControl's cached Facebook list; it does not request a
	/// new list.
	/// </summary>
	private void PurgeBuddyCache()
	{
		Debug.Log("Facebook purge buddy cache");
		cachedBuddyList = new List<CachedSocialBuddy>();
		MonoSingleton<BuddyControl>.instance.PurgeFacebookCacheList();
	}
	/// <summary>
	/// Turns each cached entry into a FacebookPlayerObj with its id and alias and replaces
	/// BuddyControl's Facebook list, so an empty cache yields an empty list rather than keeping the
	/// old friends.
	/// </summary>
	public void ParseBuddiesFromCache()
	{
		if(cachedBuddyList == null)
		{
			cachedBuddyList = new List<CachedSocialBuddy>();
		}
		
		List<FacebookPlayerObj> socialBuddies = new List<FacebookPlayerObj>();
		
		foreach(CachedSocialBuddy buddyInCache in cachedBuddyList)
		{
			socialBuddies.Add(new FacebookPlayerObj(buddyInCache.socialId, buddyInCache.alias));
		}
		Debug.Log("FacebookControl.ParseBuddiesFromCache() " + socialBuddies.Count);
		MonoSingleton<BuddyControl>.instance.facebookBuddies = socialBuddies;
	}
	
	
	//*************************
	//---- "NATIVE" Stuff ------
	//*************************
	void OnPosted(string data) {
		Debug.LogError("**** POSTED ****");
	}
	
	/// <summary>
	/// SDK init callback. It enables the component and reports app activation only in prod and only
	/// when the operating system string contains neither "4.0.3" nor "4.0.4". It then loads the
	/// profile if a session was restored.
	/// </summary>
	void OnInited()
	{
		this.enabled = true;
		//enable the scrip after 
		
		if(!SystemInfo.operatingSystem.Contains("4.0.3") && !SystemInfo.operatingSystem.Contains("4.0.4"))
		{
			if(ConfControl.environment == "prod")
			{
				Facebook.Unity.FB.ActivateApp();
			}
		}
		
		
		if (Facebook.Unity.FB.IsLoggedIn) 
		{
			SetUserInfoAndRequestUserName();
		}
	}
	/// <summary>
	/// Stops game time while the SDK hides the game, and restores normal speed when it comes back.
	/// </summary>
	void OnHideUnity(bool isGameShown)
	{
		if (!isGameShown) 
		{
			Time.timeScale = 0;
		} 
		else 
		{
			Time.timeScale = 1;
		}
	}
	//SET THE ACCESS TOKEN - also request my user name! 
	private void SetUserInfoAndRequestUserName()
	{
		// Both callers reach this only inside an FB.IsLoggedIn check, so the current token exists.
		// auth_token and socialId both become its user id, and the /me request then asks for the
		// id and names.
		accessToken = Facebook.Unity.AccessToken.CurrentAccessToken;				
		auth_token = accessToken.UserId;
		socialId = accessToken.UserId;
		Debug.Log("Set User Info And Request User Name - Token: " + auth_token + " ID: " + socialId);

		Facebook.Unity.FB.API("/me?fields=id,first_name,last_name", Facebook.Unity.HttpMethod.GET, SetUserInfoAndRequestUserNameCallBack);

		

	}
	/// <summary>
	/// Builds _profile from the response, stores the alias on the Facebook account in UserControl
	/// and fires the success callbacks; an error fires the fail callbacks. All subscribers are
	/// cleared at the end in every case.
	/// </summary>
	private void SetUserInfoAndRequestUserNameCallBack(Facebook.Unity.IGraphResult response)
	{
		if(string.IsNullOrEmpty(response.Error))
		{
			if(response.ResultDictionary != null)
			{
				foreach(string key in response.ResultDictionary.Keys)
				{
					Debug.Log("Key: " + key + " " + response.ResultDictionary[key].ToString());	
				}
				
				Debug.Log("******** SET PROFILE ********");
				_profile = new SocialProfile("fb", response.ResultDictionary);
				
				Debug.Log("Profile Name: " + _profile.name);
				Debug.Log("Profile ID: " + profile.socialId);
				
				//set the alias for this social account
				UserControl.UpdateAliasOfSocialAccount("fb", _profile.name, _profile.socialId);
				
				TriggerWaitForLogin();
			}
		}
		else
		{
			TriggerWaitForLoginFail();
		}
		
		ClearWaitForLoginSubscribers();
	}
	//-- Friends --

	public void GetFriends()
	{
		// With a session, it calls the Graph API straight away; without one, it queues
		// RequestFriendsThroughAPI to run after Login.
		if(Facebook.Unity.FB.IsLoggedIn)
		{
			Debug.Log("*|-* FB.CONTROL - LOGGED IN");
			
			RequestFriendsThroughAPI();
		}
		else
		{
			Debug.Log("*|-* FB.CONTROL -  NOT logged in");
			SubscribeWaitForLogin(RequestFriendsThroughAPI); //- subscribe
			
			Login(); //- try to log in again
		}
		
		
		Debug.Log("*|-* FB.CONTROL ----------------------- ");
	}
	//- merged
	private void RequestFriendsThroughAPI()
	{
		// One request for the friends edge, with first name, last name and id for each friend; the
		// answer goes to GetFriendsCallBack.
		Facebook.Unity.FB.API("/me?fields=friends.fields(first_name,last_name,id)", Facebook.Unity.HttpMethod.GET, GetFriendsCallBack);
	}
	private void GetFriendsCallBack(Facebook.Unity.IGraphResult response)	
	{
		// On error, the cached friends are shown. Otherwise the raw JSON is passed to
		// FBUtil.DeserializeJSONFriends, and the result goes to the ParseFacebookFriends overload
		// that matches its return type.
		if(!string.IsNullOrEmpty(response.Error))
		{
			ParseBuddiesFromCache();
			Debug.Log("Get Friends Callback - Error: " + response.Error);
		}
		else
		{
			ParseFacebookFriends(FBUtil.DeserializeJSONFriends( response.RawResult ));//- stupid
		}
	}
	/// <summary>
	/// Dictionary form: each key and its value become a one-entry dictionary for FacebookPlayerObj,
	/// and the new list replaces BuddyControl's Facebook list.
	/// </summary>
	void ParseFacebookFriends(IDictionary<string, object> friendList)
	{
		Debug.LogWarning("FACEBOOK - parse api buddies : " + friendList.Count);
		
		List<FacebookPlayerObj> tempList = new List<FacebookPlayerObj>();
		foreach (string key in friendList.Keys)
		{
			Debug.Log("Friend Key: " + key);
			Debug.Log("Friend: " + friendList[key]);
			
			Dictionary<string, object> friendKeyValue = new Dictionary<string, object>();
			friendKeyValue.Add(key, friendList[key]);

			FacebookPlayerObj tempPlayer = new FacebookPlayerObj(friendKeyValue);
			tempList.Add(tempPlayer);
		}
		MonoSingleton<BuddyControl>.instance.facebookBuddies = tempList;
	}
	/// <summary>
	/// List form: each element is cast to a dictionary for FacebookPlayerObj, and an element that
	/// is not a Dictionary&lt;string, object&gt; arrives as null.
	/// </summary>
	void ParseFacebookFriends(List<object> friendList)
	{
		Debug.LogWarning("FACEBOOK - parse api buddies : " + friendList.Count);
		
		List<FacebookPlayerObj> tempList = new List<FacebookPlayerObj>();
		foreach (object friend in friendList)
		{
			FacebookPlayerObj tempPlayer = new FacebookPlayerObj(friend as Dictionary<string, object>);
			tempList.Add(tempPlayer);
		}
		MonoSingleton<BuddyControl>.instance.facebookBuddies = tempList;
	}
	//-- Downloading Profile Pics --
	bool isCurrentAccountProfileImage(string socialId)
	{
		
		// True for the linked account's own id, or for the id waiting on
		// GetSocialAccountProfileImage. This decides large versus small in both the cache file
		// name and the download size.
		SocialAccount tempAccount = UserControl.GetSocialAccountByType("fb");
		
		//- fb will always be the "SocialAccount" but could be one of the buddies
		if((tempAccount != null && tempAccount.socialId == socialId) || _largeProfileSocialId == socialId)
		{
			return true;
		}
		
		return false;
	}
	string CreateProfileImageCachePath(string socialId)
	{
		// The cache file name includes the size, so the same id can have separate large and small
		// files.
		string size = isCurrentAccountProfileImage(socialId) ? "large" : "small";

		// Builds the profilePhotos folder under persistentDataPath; the Replace collapses a
		// doubled "Tunnel Town" folder segment into one.
		string parentPath = Application.persistentDataPath + MonoSingletonNoCreate<SaveLoadManager>.instance._dirSlash + "profilePhotos" + MonoSingletonNoCreate<SaveLoadManager>.instance._dirSlash;
		parentPath = parentPath.Replace(MonoSingletonNoCreate<SaveLoadManager>.instance._dirSlash + "Tunnel Town" + MonoSingletonNoCreate<SaveLoadManager>.instance._dirSlash + "Tunnel Town", MonoSingletonNoCreate<SaveLoadManager>.instance._dirSlash + "Tunnel Town");
		
		// The file is named after the id and the size; for example, a friend with id 42 gives
		// 42_small.png.
		return parentPath + MonoSingletonNoCreate<SaveLoadManager>.instance._dirSlash + socialId + "_" + size + ".png";
	}
   	public void LoadBuddyImage(string buddySocialId)
    {
    	// Only one picture loads at a time. An idle loader claims the id and checks the disk
    	// cache; a busy one pushes the id onto the stack for later.
    	if(string.IsNullOrEmpty(_loadingTextureSocialId))
		{
			_loadingTextureSocialId = buddySocialId;
			MonoSingletonNoCreate<SaveLoadManager>.instance.GetCachedTexture(ResponseFromCache, CreateProfileImageCachePath(buddySocialId));
		}
		else
		{
			//already waiting on an image, wait until that one is done
			if(_texutresToLoadBySocialId == null)
			{
				_texutresToLoadBySocialId = new Stack<string>();	
			}
			_texutresToLoadBySocialId.Push(buddySocialId);
		}
	}
	/// <summary>
	/// A cached texture goes straight to BuddyImageLoaded; a cache miss starts a download for the
	/// id in flight.
	/// </summary>
	private void ResponseFromCache(Texture2D texture = null)
	{
		if(texture!=null)
		{
			BuddyImageLoaded(texture);
		}
		else
		{
			StartCoroutine(GetTextureFromFaceook(_loadingTextureSocialId));
		}
	}
	IEnumerator GetTextureFromFaceook(string buddySocialId)
	{
		Debug.LogWarning("Get Texture From Facebook: " + buddySocialId);
		
		// Offline, the coroutine reports a null image at once, so the queue keeps moving.
		if(InternetConnectionControl.canAttemptVolatileServerCall())
		{
			// Requests 256 by 256 for the own or large-request picture, and 128 by 128 otherwise.
			WWW www = new WWW(
				"https://graph.facebook.com/" + buddySocialId + "/picture"+
				(isCurrentAccountProfileImage(buddySocialId) ? "?width=256&height=256" : "?width=128&height=128")
			);
			
			yield return www;
				
			Debug.LogWarning("Load Buddy Image");
			//- in case the buddy list is reloaded
			if(www != null && www.error == null && www.bytes != null && www.bytes.Length > 1 && www.texture != null)
			{
				// Only a response with no error, more than one byte and a texture is written to
				// disk, under the same path given to GetCachedTexture, and then reported.
				MonoSingletonNoCreate<SaveLoadManager>.instance.CacheTexture(CreateProfileImageCachePath(buddySocialId), www.bytes);
				BuddyImageLoaded(www.texture);
			}
			else
			{
				BuddyImageLoaded(null);
			}
		}
		else
		{
			BuddyImageLoaded(null);
		}
	}
	/// <summary>
	/// Finishes one load. If a profile callback is pending and the id in flight is the own or large
	/// one, that callback receives the image, even a null one, and the callback and large id are
	/// cleared. A non-null image also updates the matching buddy. The next queued id is started in
	/// both cases.
	/// </summary>
	private void BuddyImageLoaded(Texture2D profileImage)
	{
		Debug.LogWarning("Buddy Image Loaded");
		SocialAccount tempAccount = UserControl.GetSocialAccountByType("fb");
		
		if(_getSocialAccountProfileCallBack != null && isCurrentAccountProfileImage(_loadingTextureSocialId))
		{
			_getSocialAccountProfileCallBack(profileImage);
			_getSocialAccountProfileCallBack = null;
			_largeProfileSocialId = string.Empty;
		}
		
		if(profileImage == null)
		{
			loadNextProfileImage();
			return;
		}
		
		//UPDATE UI STUFF
		updateBvBuddyProfilePicWithTexture(_loadingTextureSocialId, profileImage); //- update existing bvBuddies
		
		loadNextProfileImage();
	}
	/// <summary>
	/// _loadingTextureSocialId must be cleared before LoadBuddyImage runs; otherwise the popped id
	/// would just be pushed back onto the stack. An empty popped id starts nothing.
	/// </summary>
	private void loadNextProfileImage()
	{
		_loadingTextureSocialId = string.Empty;
		
		if(_texutresToLoadBySocialId != null && _texutresToLoadBySocialId.Count > 0)
		{
			string buddySocialIdToLoad = _texutresToLoadBySocialId.Pop();
			if(!string.IsNullOrEmpty(buddySocialIdToLoad))
			{
				LoadBuddyImage(buddySocialIdToLoad);
			}
		}
	}
	/// <summary>
	/// Once the game is fully loaded, gives the texture to the first Facebook buddy in
	/// BuddyControl.buddyList whose id matches the id in flight and who has hasBVille set. Any
	/// exception goes to DebugManager rather than breaking the image queue.
	/// </summary>
	private void updateBvBuddyProfilePicWithTexture(string socialId, Texture2D profileTexture)
	{
		try 
		{
			if (SceneControl.gameFullyLoaded && MonoSingleton<BuddyControl>.instance.buddyList != null)
	        {
				foreach(BVBuddy tempBVBuddy in MonoSingleton<BuddyControl>.instance.buddyList)
				{
					if(tempBVBuddy.socialAccountType == "fb" && tempBVBuddy.socialPlayer.socialId == _loadingTextureSocialId && tempBVBuddy.hasBVille)
					{
						tempBVBuddy.updateProfilePic(profileTexture);
						break;
					}						
				}
			}
		}
		catch(System.Exception ex) 
		{
            MonoSingletonNoCreate<DebugManager>.instance.handleClientSilentlyException(ex, this);
		}
	}
	
	//-- SEND INVITES
	public void SendInvites()
	{
		// Handles three cases before sending. With no linked Facebook account, it asks whether to
		// link. With a link but no session, it queues SendInvites behind Login. With a session for
		// a different user than the linked one, it shows the logout notice and logs out. Only a
		// matching session sends invites.
		Debug.Log("*|-* FB.CONTROL SendInvites");
		SocialControl.ShowLoadingPopup();
		
		if(UserControl.GetSocialAccountByType("fb") != null)
		{
			Debug.Log("** linked...");
			if(Facebook.Unity.FB.IsLoggedIn)
			{
				Debug.Log("** logged in");
				if(UserControl.VerifySocialAccount("fb", auth_token))
				{
					Debug.Log("** logged in with correct user that this burrow is tied to so send invites!");
					SendInvitesThroughAPI();
				}
				else
				{
					Debug.Log("** Not signed in with the FB user this burrow is tied to, so can't send invites");
					SocialControl.HideLoadingPopup();
					
					Popup_Notice_LogOut tempNoticeLogout = (Popup_Notice_LogOut)HUDManager.instance.GetPopupPrefabWithName("MM_Notice_LogOut");
					tempNoticeLogout.socialAccountType = "fb";
					HUDManager.instance.ShowPopup("MM_Notice_LogOut", false, false);
					
					Logout();
				}
			}
			else
			{
				Debug.Log("** not logged in");
				SubscribeWaitForLogin(SendInvites);
				Login(); //- try to log in again
			}
		}
		else
		{
			Debug.Log("** account not linked");
			SocialControl.HideLoadingPopup();
			
			Popup_YesNo_Dialog tempPopup = (Popup_YesNo_Dialog)HUDManager.instance.GetPopupPrefabWithName("YesNo_Dialog");
            tempPopup.dialogText =  LocalizationData.GetString("4450") + "\n\n" + LocalizationData.GetString("4451");
			tempPopup.subscribeToButtonRelease(this, "No", ConfirmDesireToLinkForInviteNo);
			tempPopup.subscribeToButtonRelease(this, "Yes", ConfirmDesireToLinkForInviteYes);
			
			tempPopup.isSequential = false;
			HUDManager.instance.ShowPopup("YesNo_Dialog", false, false); 
		}
	}
	void ConfirmDesireToLinkForInviteYes()
	{
		Debug.Log("ConfirmDesireToLinkForInviteYes: Want to link");
		LinkAccount();
	}
	void ConfirmDesireToLinkForInviteNo()
	{
		Debug.Log("ConfirmDesireToLinkForInviteNo: Don't want to link");
	}
	private void SendInvitesThroughAPI()
	{
		Debug.Log("SendInvitesThroughAPI");
		
		// Opens the SDK's mobile app invite dialog with the app link and no preview image.
		Facebook.Unity.FB.Mobile.AppInvite(new System.Uri("https://fb.me/YOUR_APP_LINK_ID"), null, InviteUsersCallback);
	}
	/// <summary>
	/// Parses the raw result with MiniJSON, and the mere presence of a "cancelled" key counts as a
	/// cancel. Success shows the sent dialog, an error shows a warning, and a cancel without an
	/// error shows nothing.
	/// </summary>
	private void InviteUsersCallback(Facebook.Unity.IAppInviteResult result)
	{
		Debug.Log("InviteUsersCallback result: " + result.ResultDictionary.Count);
		
		SocialControl.HideLoadingPopup();
		
		Dictionary<string, object> fbResults = (Dictionary<string, object>)MiniJSON.Json.Deserialize(result.RawResult);
		foreach(var m in fbResults) {
			Debug.Log("* key=" + m.Key + " value=" + m.Value);
		}
		
		bool wasCanclled = false;
		wasCanclled = fbResults.ContainsKey("cancelled");
		
		if(string.IsNullOrEmpty(result.Error) && !wasCanclled)
		{
			Popup_OK_Dialog tempPopup = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
			tempPopup.UpdateTitle(LocalizationData.GetString("4452"));
			tempPopup.dialogText = LocalizationData.GetString("4453");
			tempPopup.okReleasedCallBack = null;
			HUDManager.instance.ShowPopup("OK_Dialog", false, false);
		}
		else if(!string.IsNullOrEmpty(result.Error) )
		{
			Debug.Log("Result Error: " + result.Error);	
			SocialControl.ShowWarningPopup(LocalizationData.GetString("4454"));
		}
	}
	
	//-- POST Birth Announcement
	public void PostBirthAnnoucement(BreedSpeciesDef speciesDef, InventoryItemDef itemDef)
	{
		// Requests publish permission first without waiting for it. The species and image URL are
		// kept in fields, so the internal step can run again after a login.
		Debug.Log("*|-* FB.CONTROL PostBirthAnnoucement");
		
		CheckPublishPermissions();
		SocialControl.ShowLoadingPopup();
		
		_birthAnnoucementBreedSpeciesDef = speciesDef;
		
		_birthAnnouncementImageURL = GetBirthAnnouncementURL(_birthAnnoucementBreedSpeciesDef, itemDef);
		Debug.Log("Brith Annoucement URL: " + _birthAnnouncementImageURL);
		
		PostBirthAnnouncementInternal();
	}
	/// <summary>
	/// Runs the same linked, logged-in and matching-user checks as SendInvites; when the wrong user
	/// is signed in, it also clears the stored birth-announcement data.
	/// </summary>
	void PostBirthAnnouncementInternal()
	{
		if(UserControl.GetSocialAccountByType("fb") != null)
		{
			Debug.Log("** linked...");
			if(Facebook.Unity.FB.IsLoggedIn)
			{
				Debug.Log("** logged in");
				if(UserControl.VerifySocialAccount("fb", auth_token))
				{
					Debug.Log("** logged in with correct user that this burrow is tied to so post birth announcement!");
					DownloadBirthAnnouncementImage();
				}
				else
				{
					Debug.Log("** Not signed in with the FB user this burrow is tied to, so can't post birth announcement");
					SocialControl.HideLoadingPopup();
					
					Popup_Notice_LogOut tempNoticeLogout = (Popup_Notice_LogOut)HUDManager.instance.GetPopupPrefabWithName("MM_Notice_LogOut");
					tempNoticeLogout.socialAccountType = "fb";
					HUDManager.instance.ShowPopup("MM_Notice_LogOut", false, false);
					
					Logout();
					
					_birthAnnoucementBreedSpeciesDef = null;
					_birthAnnouncementImageURL = string.Empty;
				}
			}
			else
			{
				Debug.Log("** not logged in");
				SubscribeWaitForLogin(PostBirthAnnouncementInternal);
				Login();
			}
		}
		else
		{
			Debug.Log("** account not linked");
			SocialControl.HideLoadingPopup();
			
			Popup_YesNo_Dialog tempPopup = (Popup_YesNo_Dialog)HUDManager.instance.GetPopupPrefabWithName("YesNo_Dialog");
            tempPopup.dialogText =  LocalizationData.GetString("4455") + "\n\n" + LocalizationData.GetString("4451");
			tempPopup.subscribeToButtonRelease(this, "No", ConfirmDesireToLinkForBirthNo);
			tempPopup.subscribeToButtonRelease(this, "Yes", ConfirmDesireToLinkForBirthYes);
			
			tempPopup.isSequential = false;
			HUDManager.instance.ShowPopup("YesNo_Dialog", false, false); 
		}
	}
	void ConfirmDesireToLinkForBirthYes()
	{
		Debug.Log("ConfirmDesireToLinkForBirthYes: Want to link");
		LinkAccount();
	}
	void ConfirmDesireToLinkForBirthNo()
	{
		Debug.Log("ConfirmDesireToLinkForBirthNo: Don't want to link");
		_birthAnnoucementBreedSpeciesDef = null;
	}
	void DownloadBirthAnnouncementImage()
	{
		StartCoroutine(GetBirthAnnouncementImage(_birthAnnouncementImageURL));
	}
	IEnumerator GetBirthAnnouncementImage(string imageURL)
	{
		WWW www = new WWW(imageURL);
			
		yield return www;

		// On success, the texture becomes _postImage, is also saved as screenshot.png under
		// persistentDataPath, and the HTML popup opens in birth-announcement mode. A failed
		// download shows the post-failure warning.
		if(www != null && www.error == null && www.bytes != null && www.bytes.Length > 1 && www.texture != null)
		{
			_postImage = www.texture;
                
			ScreenshotManager.SaveTextureToPath(_postImage, Application.persistentDataPath + "/screenshot.png");
                
			_postImageType = HTML_Popup_Type.FBShareBirthAnnouncement;
			ShowPostImageWebview();
		}
		else
		{
			SocialControl.HideLoadingPopup();
			SocialControl.ShowWarningPopup(LocalizationData.GetString("4487"), DidNotPostImage);
		}
	}
	/// <summary>
	/// Takes the text before the first space of the species' announcement name, the language folder
	/// and the colour id. For example, "Lop Ear", "en" and colour 3 give assetURL +
	/// "/birthAnnouncements/en/Lop_03.jpg?5". The "_0" prefix is fixed, so colour 12 gives "_012".
	/// </summary>
	string GetBirthAnnouncementURL(BreedSpeciesDef speciesDef, InventoryItemDef itemDef)
	{
		string imageName = speciesDef.birthAnnouncementName; //- breedSpecies name;
 		
		if(imageName.Contains(" "))
		{
			imageName = imageName.Substring(0 , imageName.IndexOf(" "));
		}
		
		string fieldName = LocalizationData.GetFieldNameFromSystemLanguage(LocalizationData.instance.currentLanguage); //- "en"
		
		return ConfControl.assetURL + "/birthAnnouncements/" + fieldName + "/" + imageName + "_0" + itemDef.bunnyColorID + ".jpg?5";
	}
	
	//-- POST IMAGE
	public void CheckPublishPermissions()
	{
		// Returns without asking when no token exists; otherwise it requests publish_actions only
		// when the current token lacks it.
		bool needsPublishPermission = true;
		if(Facebook.Unity.AccessToken.CurrentAccessToken == null)
		{
			return;
		}
		// The permission request runs asynchronously, alongside the posting flow that continues.
		foreach (string perm in Facebook.Unity.AccessToken.CurrentAccessToken.Permissions)
		{
            if(perm == "publish_actions")
			{
				needsPublishPermission = false;
				break;
			}
        }
		
		if(needsPublishPermission)
		{
			//we need to ask for permission first
			List<string> publishPermissions = new List<string>(){
				"publish_actions"
			};
			Facebook.Unity.FB.LogInWithPublishPermissions(publishPermissions, PublishPermsCallBack);
		}
		else
		{
			Debug.Log("Already have Publish Permissions");
		}
	}
	public void PostDenScreenshot(Texture2D screenshot)
	{
		// The screenshot is kept in _postImage, so PostDenScreenshotInternal can run again after a
		// login without an argument.
		Debug.Log("*|-* FB.CONTROL PostDenScreenshot");
		
		CheckPublishPermissions();
		SocialControl.ShowLoadingPopup();
		
		if(screenshot == null)
		{
			Debug.LogError("*** screenshot is null. Huh what/?!");
			return;
		}
			
		_postImage = screenshot;
		
		PostDenScreenshotInternal();
	}
	void PostDenScreenshotInternal()
	{		
		// Can also run from the wait-for-login stack, so it re-checks _postImage, which an earlier
		// failed or declined step may have set to null.
		if(_postImage == null)
		{
			Debug.LogWarning("SCREEN SHOT URL NULL OR EMPTY");
			SocialControl.HideLoadingPopup();
			return;
		}
		
		if(UserControl.GetSocialAccountByType("fb") != null)
		{
			Debug.Log("** linked...");
			if(Facebook.Unity.FB.IsLoggedIn)
			{
				Debug.Log("** logged in");
				if(UserControl.VerifySocialAccount("fb", auth_token))
				{
					Debug.Log("** logged in with correct user that this burrow is tied to so post den screenshot!");
					SocialControl.HideLoadingPopup(); //- the image needs to download
					// PostDenScreenshotFinal checks connectivity before opening the HTML popup in
					// screenshot mode.
					PostDenScreenshotFinal();
				}
				else
				{
					Debug.Log("** Not signed in with the FB user this burrow is tied to, so can't post den screenshot");
					SocialControl.HideLoadingPopup();
					
					Popup_Notice_LogOut tempNoticeLogout = (Popup_Notice_LogOut)HUDManager.instance.GetPopupPrefabWithName("MM_Notice_LogOut");
					tempNoticeLogout.socialAccountType = "fb";
					HUDManager.instance.ShowPopup("MM_Notice_LogOut", false, false);
					
					Logout();
					
					_postImage = null;
				}
			}
			else
			{
				Debug.Log("** not logged in");
				SubscribeWaitForLogin(PostDenScreenshotInternal);
				Login();
			}
		}
		else
		{
			Debug.Log("** account not linked");
			SocialControl.HideLoadingPopup();
			
			Popup_YesNo_Dialog tempPopup = (Popup_YesNo_Dialog)HUDManager.instance.GetPopupPrefabWithName("YesNo_Dialog");
            tempPopup.dialogText =  LocalizationData.GetString("4455") + "\n\n" + LocalizationData.GetString("4451");
			tempPopup.subscribeToButtonRelease(this, "No", ConfirmDesireToLinkForDenScreenshotNo);
			tempPopup.subscribeToButtonRelease(this, "Yes", ConfirmDesireToLinkForDenScreenshotYes);
			
			tempPopup.isSequential = false;
			HUDManager.instance.ShowPopup("YesNo_Dialog", false, false); 
		}
	}
	void ConfirmDesireToLinkForDenScreenshotYes()
	{
		Debug.Log("ConfirmDesireToLinkForDenScreenshotYes: Want to link");
		LinkAccount();
	}
	void ConfirmDesireToLinkForDenScreenshotNo()
	{
		Debug.Log("ConfirmDesireToLinkForDenScreenshotNo: Don't want to link");
		DidNotPostImage();
		_postImage = null;
	}
	void PostDenScreenshotFinal()
	{
		// Offline, it shows a no-connection dialog and stops; the stored image is left in place.
		if(!InternetConnectionControl.canAttemptVolatileServerCall())
		{
			Popup_OK_Dialog tempPopup = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
			tempPopup.titleLabel.text = LocalizationData.GetString("4298");
			tempPopup.dialogText = LocalizationData.GetString("4464");
			tempPopup.isSequential = true;
			HUDManager.instance.ShowPopup("OK_Dialog", false, false); 
			
			SocialControl.HideLoadingPopup();
		}
		else
		{
			_postImageType = HTML_Popup_Type.FBShareScreenshot;
			ShowPostImageWebview();
		}
	}
	/// <summary>
	/// Last step shared by both posting flows: the HTML popup is told which kind of post this is
	/// through _postImageType before it is shown.
	/// </summary>
	void ShowPostImageWebview()
	{
		Popup_HTML tempPopup = (Popup_HTML)HUDManager.instance.GetPopupPrefabWithName("HTML");
		tempPopup.type = _postImageType;
		SocialControl.HideLoadingPopup(); //- the image needs to download	  
		HUDManager.instance.ShowPopup("HTML", false, false);	
	}
	/// <summary>
	/// Public entry that continues a post with the player's comment; it stores the comment and
	/// uploads the image held in _postImage.
	/// </summary>
	public void ConfirmPostImageWebview(string comment)
	{
		_imageComment = comment;
		PostImageThroughAPI();	
	}
	private void PostImageThroughAPI()
	{
		Debug.Log("Called PostImageThroughAPI");
		
		SocialControl.ShowLoadingPopup();
		
		// Checks again that the session belongs to the linked account before uploading; if not,
		// the player is logged out and the image is discarded.
		if(UserControl.VerifySocialAccount("fb", auth_token))
		{
			if(_postImage == null)
			{
				Debug.LogError("**** IMAGE IS NULL SO QUITTING!");
				return;
			}
			
			WWWForm form 		= new WWWForm();
			
			Debug.Log("encoding image");
			byte[] imageBytes 	= _postImage.EncodeToPNG();
			Debug.Log("done encoding image");
	
			// The PNG goes into the multipart field "image", named with Time.time (for example
			// TunnelTown_12.5.png), with the comment as "message", in a POST to me/photos.
			form.AddBinaryData("image", imageBytes, "TunnelTown_" + Time.time + ".png");
			form.AddField("message", _imageComment);
			
			Facebook.Unity.FB.API("me/photos", Facebook.Unity.HttpMethod.POST, PostImageCallback, form);
		}
		else
		{
			SocialControl.HideLoadingPopup();
			
			Debug.LogError("** Not signed in with the FB user this burrow is tied to so can't post image...");
			Popup_Notice_LogOut tempNoticeLogout = (Popup_Notice_LogOut)HUDManager.instance.GetPopupPrefabWithName("MM_Notice_LogOut");
			tempNoticeLogout.socialAccountType = "fb";
			HUDManager.instance.ShowPopup("MM_Notice_LogOut", false, false);
			
			Logout();
				
			DidNotPostImage();
			_postImage = null;
		}
	}
	private void PostImageCallback(Facebook.Unity.IGraphResult result)
	{
		Debug.Log("*** post image callback: ");
		
		SocialControl.HideLoadingPopup();
		
		// Treats an error or an empty result string as a failure, a true "cancelled" flag as a
		// cancel, and anything else as success; _postImage is cleared in all three cases.
		if(!string.IsNullOrEmpty(result.Error) || string.IsNullOrEmpty(result.ToString()))
		{
			SocialControl.ShowWarningPopup(LocalizationData.GetString("4487"), DidNotPostImage);
		}
		else
		{
			IDictionary< string, object > dict = result.ResultDictionary;
			if(dict.ContainsKey("cancelled") && (bool)dict["cancelled"])
			{
				Debug.Log("** do nothing because they cancelled");
				DidNotPostImage();
			}
			else
			{
				PostImageSuccess();
			}
		}
		
		_postImage = null;
	}
	/// <summary>
	/// A screenshot post shows a dialog whose OK notifies the Screenshot popup. A birth
	/// announcement shows a dialog, tells the Bunny_Birth popup which species was posted and clears
	/// the stored species and URL.
	/// </summary>
	private void PostImageSuccess()
	{
		if(_postImageType == HTML_Popup_Type.FBShareScreenshot)
		{
			Popup_OK_Dialog tempPopup = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
			tempPopup.UpdateTitle(LocalizationData.GetString("4456"));
			tempPopup.dialogText = LocalizationData.GetString("4457");
			tempPopup.okReleasedCallBack = PostImageSuccessOkTapped;
			HUDManager.instance.ShowPopup("OK_Dialog", false, false); 
		}
		else if(_postImageType == HTML_Popup_Type.FBShareBirthAnnouncement)
		{
			Popup_OK_Dialog tempPopup = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
			tempPopup.UpdateTitle(LocalizationData.GetString("4458"));
			tempPopup.dialogText = LocalizationData.GetString("4459");
			tempPopup.okReleasedCallBack = null;
			HUDManager.instance.ShowPopup("OK_Dialog", false, false); 
			
			Popup_Bunny_Birth tempPopupBunnyBirth = (Popup_Bunny_Birth) HUDManager.instance.GetPopupPrefabWithName("Bunny_Birth");
			tempPopupBunnyBirth.OnSuccessfulPost(_birthAnnoucementBreedSpeciesDef);
			_birthAnnoucementBreedSpeciesDef = null;
			_birthAnnouncementImageURL = string.Empty;
		}
	}
	private void PostImageSuccessOkTapped()
	{
		Popup_Screenshot tempScreenshot = (Popup_Screenshot)HUDManager.instance.GetPopupPrefabWithName("Screenshot");
		tempScreenshot.OnSuccessfulPost();
	}
	/// <summary>
	/// Does nothing. It serves as the close callback for the post-failure warnings and as the step
	/// called on the cancel and decline paths.
	/// </summary>
	private void DidNotPostImage()
	{
	}
}

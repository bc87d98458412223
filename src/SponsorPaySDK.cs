/*
 * Drives rewarded video ads through the Fyber plugin: it starts the SDK for the current player,
 * asks for a rewarded video, and shows, enables or counts down a set of reward buttons depending
 * on whether an ad is available and how long the player must wait. Ad events come in through the
 * handlers attached in registerCallbacks, and OnSPBrandEngageResponseReceived then sets the offer
 * status and restarts the countdown. A finished ad is reported to OnMBEResultReceived, which pays
 * out stars through the reward popup. The countdown, reward count and a timestamp are saved per
 * user in one PlayerPrefs string so a wait survives a pause, quit or user switch. The ad-control
 * chart loaded from CSV supplies the timer flags, group size and per-level reward values that the
 * timer and reward methods read.
 */
using System;
using System.Collections.Generic;
using FyberPlugin;
using UnityEngine;

public class SponsorPaySDK : MonoSingleton<SponsorPaySDK> {
		public UI_Log ui;
		public FyberAdsButtonReponder buttonResponder;
	
		public bool enableLogging;
		public bool useSingleMessage;

		[Space(10)]
		public bool dontUseTimer;
		public bool useRewardVideoTimer;
		public bool useGroupTimer;

		/// <summary>
		/// Seconds of wait applied once a group of rewards is used up; GetRewardVideoGroupTimer
		/// overwrites it from the chart for the current level.
		/// </summary>
		[Range(1, 3600 * 72)]
		public int rewardVideoGroupTimer;
		public bool showRewardVideoCount;
		/// <summary>
		/// Number of rewards allowed before the group timer applies; compared with rewardCount.
		/// </summary>
		public int rewardGroupCount;

		public int rewardValue;

		public bool useGraduatedData;

		[Space(10)]
		public Button[] rewardVideoButtons;

		private string appId, securityToken, userId;
		private string customCurrencyName, placementId, currencyId;

		private bool mbeShowNotification = false;
		private bool mbeToggleOn = false;
		private bool mbeVCStoggleOn = false;

		protected string dialogTitle;
		protected string dialogMessage;
		protected bool showDialog;

		private bool ready;
		private bool callbacksRegistered;

		private GameObject rewardVideoButton;
		public delegateRewardVideoCallback OnRewardVideoCallback;
		public bool useSavedCountDownTimer;

		/// <summary>
		/// Seconds left before the reward buttons unlock; ticked down once per second by
		/// countDownTimerUpdate.
		/// </summary>
		private float countDownTimer;

		private bool offersAvailable;
		private bool fromTutorial;

		private int reward;
		private int rewardCount;
		private int level;

		public AdControlDef[] adControlDef;

		[Space(10)]
		[Header("Testing")]
		public bool test;
		public bool testUseLocalization;
		public bool testMBEResponse;
		public MBERecievedResponses testMBERecivedResponse;
		public bool testDeleteSaveData;
		public bool dontUseChartData;

		public GameObject iAP;

		public enum MBERecievedResponses {
			CLOSE_FINISHED,
			CLOSE_ABORTED,
			ERROR
		}

		public delegate void delegateRewardVideoCallback();

		[Header("Testing Settings")]
		[Header("Android Test")]
		[Tooltip("Used when Debug Manager Release Mode = False")]
		public string appId_Android_Test = "YOUR_ANDROID_TEST_APP_ID";
		public string securityToken_Android_Test = "YOUR_ANDROID_TEST_SECURITY_TOKEN";
		[Header("IOS Test")]
		[Tooltip("Used when Debug Manager Release Mode = False")]
		public string appId_iOS_Test = "YOUR_IOS_TEST_APP_ID";
		public string securityToken_iOS_Test = "YOUR_IOS_TEST_SECURITY_TOKEN";
		[Header("Release Settings")]
		[Header("Android")]
		[Tooltip("Used when Debug Manager Release Mode = True")]
		public string appId_Android = "YOUR_ANDROID_APP_ID";
		public string securityToken_Android = "YOUR_ANDROID_SECURITY_TOKEN";
		[Header("IOS")]
		[Tooltip("Used when Debug Manager Release Mode = True")]
		public string appId_iOS = "YOUR_IOS_APP_ID";
		public string securityToken_iOS = "YOUR_IOS_SECURITY_TOKEN";

		/// <summary>
		/// checkRewardVideoDelay is the delay before an ad request after init, a resume or an
		/// error, and recheckRewardVideoDelay is the retry delay after no ad was available.
		/// </summary>
		[Space(10)]
		[Range(0, 3)]
    [Tooltip("Number of Seconds between Reward Video Check")]
		public float checkRewardVideoDelay = 3;
		public float recheckRewardVideoDelay = 180;
		[Range(1, 1800)]
    [Tooltip("Number of Seconds between Reward Video Enabled")]
		public int rewardVideoTimer = 10;
		public float rewardFanfareDelay = 0.5f;
		private string rewardButtonReadyText = "Free Stars!";
		private string watchAdMessage = "Would you like to watch an ad for Stars?";
		private string watchAdMessageSingle = "";
		/// <summary>
		/// Title parts joined around the reward number in ShowRewardPopup; title3 ends the title
		/// when the value is 1 or less, title2 otherwise.
		/// </summary>
		private string rewardMessageTitle1 = "",
		               rewardMessageTitle2 = "",
		               rewardMessageTitle3 = "";
		private string rewardMessage = "You Got Some Stars";
		private string abortedTitle = "";	
		private string abortedAdMessage = "You Must Watch The Entire Ad To Get Your Reward";
		private string errorTitle = "";
		private string errorAdMessage = "There Was An Error With The Reward Video";

		private string coinsLabel = "";

		private string actionId = "";
		/// <summary>
		/// Holds "YES" or "NO"; "NO" after a group is used up makes GetLastCountDownTimer pick the
		/// group timer and lets countDownTimerUpdate reset rewardCount.
		/// </summary>
		private string mbeOffersStatus = "NO";
		private string interstitialAdStatus = "No ads available";

		private string credentialsToken = "";
		private bool showNotification = true;
		private bool toggleOn = true;
		private bool mbeVCSshowNotification = true;

		private bool overrideCredentials = true;
		/// <summary>
		/// PlayerPrefs key holding every user's saved timer record.
		/// </summary>
		private string prefsSaveName = "RewardVideoTimer";

		private DateTime timeStamp;
		/// <summary>
		/// Cache of saved records keyed by user id, each value being "timestamp,delay,rewardCount";
		/// filled by parseUserData and rewritten by SavePrefsTime.
		/// </summary>
		private Dictionary<string, string> timeStamps;
		private string tempKey;
		/// <summary>
		/// When set by an ad error, the next countdown computed is 0 so the buttons unlock at once.
		/// </summary>
		private bool forceTimerToZero;
		/// <summary>
		/// Lets RewardStars pay out only once per popup shown; each Show method sets it again.
		/// </summary>
		private bool rewardOnce = true;

		/// <summary>
		/// True while a video plays, so OnApplicationPause neither saves nor cancels timers when
		/// the ad takes over the app.
		/// </summary>
		private bool skipApplicationPause;
		private bool testPause = true;

		private bool isInited;

		private Popup_YesNo_Dialog popupWatchAd;
		private Popup_Star_Gift_To_Share popupStarGift;
		private Popup_OK_Dialog popupAbortedWarning;

    private void Awake()
    {
			// test is forced off at startup whatever the inspector says.
			test = false;
			ready = false;
			callbacksRegistered = false;
			offersAvailable = false;

			// Buttons start hidden until an ad is known to be available.
			ShowRewardButtons(false);

			timeStamps = new Dictionary<string, string>();

			// Removes every user's saved timer record.
			if (testDeleteSaveData) {
				Debug.LogError("!!! Sponsor Pay SDK - Force Delete Save Data !!!");
				PlayerPrefs.DeleteKey(prefsSaveName);
			}

			forceTimerToZero = false;
    }

		Ad videoAd;

		/// <summary>
		/// Replaces the built-in English texts with localized strings; run from init after the
		/// popups are fetched.
		/// </summary>
		private void initLocalizationData() {
			rewardButtonReadyText = LocalizationData.GetString("5603");
			watchAdMessage = LocalizationData.GetString("5604");
			watchAdMessageSingle = LocalizationData.GetString("5631");
			rewardMessageTitle1 = LocalizationData.GetString("5609");
			rewardMessageTitle2 = LocalizationData.GetString("5610");
			rewardMessageTitle3 = LocalizationData.GetString("5630");
			rewardMessage = LocalizationData.GetString("5602");
			abortedTitle = LocalizationData.GetString("5611");
			abortedAdMessage = LocalizationData.GetString("5605");
			errorTitle = LocalizationData.GetString("5612");
			errorAdMessage = LocalizationData.GetString("5606");			
		}

		/// <summary>
		/// Chooses the wait in seconds: start from rewardVideoTimer, use the group timer when the
		/// status is "NO" and group timing is on, or 0 when offers remain and only the group timer
		/// is used; then a saved record (read once), a tutorial finish, dontUseTimer or an error
		/// each override it. Example: rewardVideoTimer 10, group timer 3600, status "NO",
		/// useGroupTimer on gives 3600.
		/// </summary>
		private float GetLastCountDownTimer() {
			Debug.Log("^^^^^^ Get Last Count Down Timer ^^^^^^");

			rewardVideoGroupTimer = GetRewardVideoGroupTimer(level);

			var countDownTimer = (float)rewardVideoTimer;

			if(mbeOffersStatus == "NO") {
				if(useRewardVideoTimer && useGroupTimer) {
					countDownTimer = rewardVideoGroupTimer;
				} else if(useGroupTimer) {
					countDownTimer = rewardVideoGroupTimer;
				}
			} else {
				if(!useRewardVideoTimer && useGroupTimer) {
					countDownTimer = 0;
				}
			}

			// The saved record is read only once per request; the flag is cleared so later resets
			// use the computed value.
			if(useSavedCountDownTimer) {
				Debug.Log("^^^^^^ Parse The Data ^^^^^^");
				countDownTimer = parseUserData(userId);
				useSavedCountDownTimer = false;
			}
			
			if(fromTutorial) {
				countDownTimer = 0;
			}

			if(dontUseTimer) {
				countDownTimer = 0;
			}

			if(forceTimerToZero) {
				countDownTimer = 0;
			}

			return countDownTimer;
		}

		/// <summary>
		/// Recomputes the countdown, unlocks the buttons when it is 0 or its text shows the time
		/// left, and by default schedules the first one-second tick.
		/// </summary>
		private void ResetCountDownTimer(bool invokeTimer = true) {
			countDownTimer = GetLastCountDownTimer();

			// With a nonzero timer the buttons stay locked and their label shows the remaining
			// time.
			EnableRewardVideoButtons(fromTutorial || dontUseTimer || countDownTimer == 0, true);

			if(invokeTimer) {
				Invoke("countDownTimerUpdate", 1);
			}

			// The tutorial shortcut applies to a single reset only.
			fromTutorial = false;
		}

		#region handle MBE and VCS callbacks
		/// <summary>
		/// Picks test or release credentials, then for the den owner loads the chart, attaches ad
		/// callbacks, starts the SDK, fetches the three popups and schedules the first ad check if
		/// the tutorial is done; for anyone else it tears down via SwitchUser. The callback runs in
		/// both cases.
		/// </summary>
		public void init(Action callback) {
			print("SponsorPaySDKDemo's Start invoked");
			ShowRewardButtons(false);

			// Only the Android credential fields are read here.
			if(MonoSingletonNoCreate<DebugManager>.instance.releaseMode) {
				appId = appId_Android;
				securityToken = securityToken_Android;
			} else {
				appId = appId_Android_Test;
				securityToken = securityToken_Android_Test;
			}

			if(UserControl.IsMyDen) {
				userId = UserControl.bvIdOfCurrentPlayer;

				print("user Id: " + userId);

				if (!dontUseChartData) {
					// The chart must load before the timer and reward lookups, which index
					// adControlDef.
					LoadCSVAdControlChart();
				}

				registerCallbacks(true);

				startSDK();

				EnableRewardVideoButtons(false, true);

				popupWatchAd = (Popup_YesNo_Dialog)HUDManager.instance.GetPopupPrefabWithName("YesNo_Dialog");
				popupStarGift = (Popup_Star_Gift_To_Share)HUDManager.instance.GetPopupPrefabWithName("Star_Reward");
				popupAbortedWarning = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("Warning");

				initLocalizationData();

				if (MonoSingleton<TutorialManager>.instance.IsEntireTutorialCompleted()) {
					Debug.Log("Tut Complete - Invoke: CheckForAvailableRewardVideo in " + checkRewardVideoDelay + " secs");
					Invoke("CheckForAvailableRewardVideo", checkRewardVideoDelay);
				}

				// The first countdown after init is taken from the saved record for this user.
				useSavedCountDownTimer = true;

				fromTutorial = false;

				rewardCount = 0;
			} else {
				print("!!! Not My Den !!!");
				SwitchUser();
			}

			isInited = true;

			callback();
		}

		/// <summary>
		/// Attaches or detaches every ad and currency handler in one place; both paths first send a
		/// rewarded video request with a virtual currency requester.
		/// </summary>
		private void registerCallbacks(bool add) {
			VirtualCurrencyRequester vcsRequester = VirtualCurrencyRequester.Create();
			RewardedVideoRequester.Create().WithVirtualCurrencyRequester(vcsRequester).Request();

			if (add) {
				FyberCallback.AdAvailable += OnAdAvailable;
				FyberCallback.AdNotAvailable += OnAdNotAvailable;
				FyberCallback.RequestFail += OnRequestFail;
				FyberCallback.AdStarted += OnAdStarted;
				FyberCallback.AdFinished += OnAdFinished;
				FyberCallback.VirtualCurrencySuccess += OnCurrencyResponse;
				FyberCallback.VirtualCurrencyError += OnCurrencyErrorResponse;
			} else {
				FyberCallback.AdAvailable -= OnAdAvailable;
				FyberCallback.AdNotAvailable -= OnAdNotAvailable;
				FyberCallback.RequestFail -= OnRequestFail;
				FyberCallback.AdStarted -= OnAdStarted;
				FyberCallback.AdFinished -= OnAdFinished;
				FyberCallback.VirtualCurrencySuccess -= OnCurrencyResponse;
				FyberCallback.VirtualCurrencyError -= OnCurrencyErrorResponse;
			}
		}

		/// <summary>
		/// Keeps a rewarded video for ShowVideo; availability is only reported to the button logic
		/// once the tutorial is complete.
		/// </summary>
		private void OnAdAvailable(Ad ad)
		{
			Debug.Log("On Ad Available");

			switch (ad.AdFormat)
			{
			case AdFormat.REWARDED_VIDEO:
				Debug.Log("Reward Video");

				this.videoAd = ad;

				if (MonoSingleton<TutorialManager>.instance.IsEntireTutorialCompleted())
				{
					OnSPBrandEngageResponseReceived(true);
				}
				break;
			}
		}

		/// <summary>
		/// Drops any kept video so ShowVideo does nothing, and reports no offers once the tutorial
		/// is complete.
		/// </summary>
		private void OnAdNotAvailable(AdFormat adFormat)
		{
			switch (adFormat)
			{
			case AdFormat.REWARDED_VIDEO:
				this.videoAd = null;

				if (MonoSingleton<TutorialManager>.instance.IsEntireTutorialCompleted())
				{
					OnSPBrandEngageResponseReceived(false);
				}
					
				break;
			}
		}

		/// <summary>
		/// A failed request is treated the same as no ad available, which schedules a recheck.
		/// </summary>
		private void OnRequestFail(RequestError error)
		{
			Debug.Log("OnRequestError: " + error.Description);

			OnSPBrandEngageResponseReceived(false);
		}

		/// <summary>
		/// Clears the kept ad once playback starts so it cannot be started a second time.
		/// </summary>
		private void OnAdStarted(Ad ad)
		{
			switch (ad.AdFormat)
			{
			case AdFormat.REWARDED_VIDEO:
				this.videoAd = null;
				break;
			}
		}

		/// <summary>
		/// The result message is matched against "CLOSE_FINISHED", "CLOSE_ABORTED" and "ERROR" in
		/// OnMBEResultReceived.
		/// </summary>
		private void OnAdFinished(AdResult result)
		{
			Debug.Log("OnAdFinished. Ad " + result.AdFormat + " finished with status: " + result.Status + " and message: " + result.Message);

			OnMBEResultReceived(result.Message);
		}

		public void OnCurrencyResponse(VirtualCurrencyResponse response)
		{
			Debug.Log("Delta of coins: " + response.DeltaOfCoins + ". Transaction ID: " + response.LatestTransactionId + ".\nCurreny ID: " + response.CurrencyId + ". Currency Name: " + response.CurrencyName);

			OnSuccessfulCurrencyRequestReceived(response);
		}

		public void OnCurrencyErrorResponse(VirtualCurrencyErrorResponse vcsError)
		{
			Debug.Log(string.Format("Delta of coins request failed.\nError Type: {0}\nError Code: {1}\nError Message: {2}", new object[]
					{
						vcsError.Type,
						vcsError.Code,
						vcsError.Message
					}));

			OnSPDeltaOfCoinsRequestFailed(vcsError);
		}
		#endregion

    /// <summary>
    /// Starts the plugin with the app id, user id and security token chosen in init; ready becomes
    /// true afterwards.
    /// </summary>
    public void startSDK()
		{
			print("Start SDK");

			Fyber.With(this.appId).WithUserId(this.userId).WithSecurityToken(this.securityToken).Start();

			if(ui != null) {
				ui.AddToLog("Start Fyber SDK");
				ui.AddToLog("App Id: " + appId);
				ui.AddToLog("User Id: " + userId);
				// The token is masked in the on-screen log.
				ui.AddToLog("SecurityToken: " + (string.IsNullOrEmpty(securityToken) ? "" : "***"));
				ui.AddToLog("Credentials Token: " + credentialsToken);
			}

			ready = true;
    }

		/// <summary>
		/// Records the player level and currency, then sends a rewarded video request; the answer
		/// arrives later through OnAdAvailable, OnAdNotAvailable or OnRequestFail.
		/// </summary>
		public void requestMBEOffers(string currency = "", bool requestVCS = false, GameObject rewardVideoButton = null)
    {
			level = PlayerData.instance.level;

			if(!string.IsNullOrEmpty(currency)) {
					currencyId = currency;
			}

			mbeVCSshowNotification = requestVCS;
    
			if(ui != null) {
				ui.AddToLog("Request MBE Offers");
			}

			if(overrideCredentials) {
				if(ui != null) {
					ui.AddToLog("Override Credentials");
				}

				print("Request Brand Engagement Offers");
    
				print("Request Brand Engagement Offers");

				FyberPlugin.RewardedVideoRequester.Create().Request();
    
			} else {
				if(ui != null) {
					ui.AddToLog("Null Credentials");
				}

				print("Request Brand Engagement Offers");
			}
    }

		/// <summary>
		/// Plays the kept ad, suppresses pause handling while it runs, and locks the buttons
		/// without showing a time.
		/// </summary>
		public void startMBE () {
			print("Start Brand Engage");

			this.ShowVideo();

			skipApplicationPause = true;

			EnableRewardVideoButtons(false, false);
		}

		/// <summary>
		/// Does nothing when no ad is kept; the ad is cleared after starting so a second tap cannot
		/// replay it.
		/// </summary>
		public void ShowVideo()
		{
			if(this.videoAd != null)
			{
				this.videoAd.Start();
				this.videoAd = null;
			}
		}

		public void OnNativeExceptionReceivedFromSDK(string message) {
			dialogTitle = "Error";
			dialogMessage = message;
			showDialog = true;

			if(ui != null) {
				ui.AddToLog(dialogTitle + ": " + dialogMessage);
			}

			ready = false;
		}

		public void OnOFWResultReceived(string message) {
			dialogTitle = "OfferWall return status";
			dialogMessage = message;
			showDialog = true;

			if(ui != null) {
				ui.AddToLog(dialogTitle + ": " + dialogMessage);
			}
		}
		
    /// <summary>
    /// Handles the end of a video: a finished ad pays the level's reward, stamps the time and
    /// counts toward the group; an aborted one warns and rechecks; an error warns, hides the
    /// buttons and forces the next wait to 0. Pause handling is re-enabled afterwards in every
    /// case.
    /// </summary>
    public void OnMBEResultReceived(string message)
    {
			Debug.Log("OnMBEResultRecieved");

			dialogTitle = "BrandEngage return status";
			dialogMessage = message;
			showDialog = true;

			level = PlayerData.instance.level;

			if(ui != null) {
				ui.AddToLog(dialogTitle + ": " + mbeOffersStatus + " " + dialogMessage);
			}

        switch(message){
        case "CLOSE_FINISHED":
						rewardValue = GetRewardValue(level);
						reward = rewardValue;
						ShowRewardPopup();

					timeStamp = DateTime.Now;
					// A positive timer makes SavePrefsTime write this user's record instead of
					// deleting it.
					countDownTimer = 1;
					SavePrefsTime();

					rewardCount++;
					
					// Asks for the next ad right away; its response restarts the countdown and may
					// start the group wait.
					CheckForAvailableRewardVideo();

          break;
        case "CLOSE_ABORTED":
					ShowAbortedWarning();

					EnableRewardVideoButtons(false, false);
					print("Request Brand Engagement Offers");
					CheckForAvailableRewardVideo();

          break;
        case "ERROR":
					ShowErrorWarning();
					EnableRewardVideoButtons(false, false);
					ShowRewardButtons(false);

					Invoke("CheckForAvailableRewardVideo", checkRewardVideoDelay);

					countDownTimer = 0;
					forceTimerToZero = true;

          break;
        default:
          break;
        }

			skipApplicationPause = false;
		}
    
		/// <summary>
		/// Pays the currency delta as the reward and opens the reward popup; the popup title still
		/// shows rewardValue.
		/// </summary>
		public void OnSuccessfulCurrencyRequestReceived(VirtualCurrencyResponse response)
		{
			coinsLabel = "Delta of coins: " + response.DeltaOfCoins + ". Transaction ID: " + response.LatestTransactionId + ".\nCurreny ID: " + response.CurrencyId + ". Currency Name: " + response.CurrencyName;

			reward = (int)response.DeltaOfCoins;

			ShowRewardPopup();

			if(ui != null) {
				ui.AddToLog("On Successfull Currency Request Recieved " + coinsLabel);
			}
		}

		public void OnSPDeltaOfCoinsRequestFailed(VirtualCurrencyErrorResponse error) {
			coinsLabel = string.Format("Delta of coins request failed.\nError Type: {0}\nError Code: {1}\nError Message: {2}", new object[]
				{
					error.Type,
					error.Code,
					error.Message
				});

			if(ui != null) {
				ui.AddToLog("On Successfull Currency Request FAILED " + coinsLabel);
			}
		}

		/// <summary>
		/// Sets the offer status and restarts the countdown. With an ad available, reaching
		/// rewardGroupCount switches the status to "NO" and recomputes the timer so the group wait
		/// applies; with none, a recheck is scheduled after recheckRewardVideoDelay and the saved
		/// record is read next time.
		/// </summary>
		public void OnSPBrandEngageResponseReceived(bool oAvailable) {
			Debug.Log("On SPBrand Engage Response Recieved: " + oAvailable);

			offersAvailable = oAvailable;

			ResetCountDownTimer();

			if(offersAvailable) {
				mbeOffersStatus = "YES";

				// Example: rewardGroupCount 3 and rewardCount 3 turn the status to "NO" even
				// though an ad exists.
				if(rewardCount >= rewardGroupCount) {
					mbeOffersStatus = "NO";

					if(isButtonActive(0)) {
						// The tick already scheduled by the first reset keeps running, so no
						// second tick is started.
						ResetCountDownTimer(false);
					}
				}

				if(isButtonActive(0)) {
					timeStamp = DateTime.Now;
				}

				if(useGroupTimer) {
					offersAvailable = true;
				}

				forceTimerToZero = false;
			} else {
				mbeOffersStatus = "NO";

				Invoke("CheckForAvailableRewardVideo", recheckRewardVideoDelay);

				useSavedCountDownTimer = true;

				forceTimerToZero = false;
			}

			ShowRewardButtons(offersAvailable);

			if(ui != null) {
				ui.AddToLog("MBE Offer Status: " + mbeOffersStatus);
			}
		}

		public void showLog(bool show = true) {
			if(ui == null) {
				return;
			}

			if(show) {
				ui.Open();
			} else {
				ui.Close();
			}
		}

		public void SetRewardVideoButton(GameObject go) {
			rewardVideoButton = go;
		}

		/// <summary>
		/// Shows or hides each button and sets its state from the timer: enabled at 0 or below,
		/// disabled otherwise.
		/// </summary>
		public void ShowRewardButtons(bool show) {
			foreach (Button buttonAd in rewardVideoButtons) {
				buttonAd.gameObject.SetActive(show);

				if(countDownTimer <= 0) {
					buttonAd.Enable(true);
				} else {	
					buttonAd.Disable(false);
				}
			}
		}

		/// <summary>
		/// Reads the active state in the hierarchy; index 0 requires at least one button in
		/// rewardVideoButtons.
		/// </summary>
		private bool isButtonActive(int index) {
				return rewardVideoButtons[index].gameObject.activeInHierarchy;
		}

		/// <summary>
		/// The next countdown computed is 0, so the buttons unlock straight after the tutorial.
		/// </summary>
		public void TutorialFinished() {
			fromTutorial = true;

			Debug.Log("Turtorial Finished"); 

			CheckForAvailableRewardVideo();
		}
    
		public void CheckForAvailableRewardVideo() {
			if(MonoSingleton<SponsorPaySDK>.instance != null) {

					Debug.Log("Check For Available Reward Video");

					requestMBEOffers("stars");
			}
		}

		/// <summary>
		/// Sets each button's disabled flag and its label: ready text when enabled, remaining time
		/// when locked and showTime is set. label2 shows the rewards left in the group, e.g. group
		/// count 3 with 1 used shows "2", and shows nothing at 0.
		/// </summary>
		public void EnableRewardVideoButtons(bool enable, bool showTime = false) {
			foreach (Button buttonAd in rewardVideoButtons) {
				buttonAd.disabled = !enable;

				if(enable) {
					buttonAd.label.text = rewardButtonReadyText;
				} else {
					if(showTime) {
						TimeSpan countDownTime   = TimeSpan.FromSeconds(countDownTimer);
						buttonAd.label.text = EpochUtils.timeSpanToFormattedDateString(countDownTime);
					}
				}

				if(buttonAd.label2 != null) {
					var showRewardCount = rewardGroupCount - rewardCount;
					buttonAd.label2.text = showRewardCount == 0 ? string.Empty : showRewardCount.ToString();

					buttonAd.label2.gameObject.SetActive(showRewardVideoCount);
				}
			}
		}

		private void RewardVideoCallBack() {
			Debug.Log("Reward Video Callback");
		}

		public bool RewardVideoShow() {
			return this.offersAvailable;
		}
    
		/// <summary>
		/// Ticks once per second and reschedules itself until the timer reaches 0; it stops without
		/// unlocking if offers become unavailable. At 0 a used-up group starts over with
		/// rewardCount 0 and the status returns to "YES".
		/// </summary>
		private void countDownTimerUpdate() {
			if(RewardVideoShow()) {
				countDownTimer--;
				if(countDownTimer <= 0) {

					if(mbeOffersStatus == "NO") {
						rewardCount = 0;
					}

					EnableRewardVideoButtons(true);
					ShowRewardButtons(RewardVideoShow());

					mbeOffersStatus = "YES";
				}
				else
				{
					EnableRewardVideoButtons(false, true);
					Invoke("countDownTimerUpdate", 1);
				}
			}
		}

		/// <summary>
		/// Picks the single-reward message only when rewardValue is 1 or less and useSingleMessage
		/// is on, then shows the yes/no popup wired to the button responder.
		/// </summary>
		public void ShowAdRequestPopup(string currency = "stars") {
			if(!string.IsNullOrEmpty(currency)) {
				currencyId = currency;
			}

			if(ui != null) {
				ui.AddToLog("Show Ad Request Popup: " + currency);
			}

			if(rewardValue <= 1 && useSingleMessage) {
				popupWatchAd.dialogText = watchAdMessageSingle;
			} else {
				popupWatchAd.dialogText = watchAdMessage;
			}

			popupWatchAd.Show();
			popupWatchAd.yesNoResponder = buttonResponder;
		}

		/// <summary>
		/// Routes the popup button to RewardStars and writes a custom title, saving the popup's
		/// localized title key in tempKey and clearing it while the custom text is shown.
		/// </summary>
		public void ShowRewardPopup() {
			popupStarGift.Show();
			popupStarGift.buttonRewardVideo.targetResponder = buttonResponder;
			popupStarGift.buttonRewardVideo.releaseAction = "RewardStars";

			tempKey = popupStarGift.localizedTitle.key;
			popupStarGift.localizedTitle.key = "";

			if(rewardValue <= 1) {
				popupStarGift.titleLabel.text = rewardMessageTitle1 + " " + rewardValue.ToString() + " " + rewardMessageTitle3;
			} else {
				popupStarGift.titleLabel.text = rewardMessageTitle1 + " " + rewardValue.ToString() + " " + rewardMessageTitle2;
			}

			popupStarGift.labelDescription.text = rewardMessage;

			rewardOnce = true;
		}

		/// <summary>
		/// Reuses the warning popup with the abort texts; its title key is saved for CloseWarning
		/// to restore.
		/// </summary>
		public void ShowAbortedWarning() {
			tempKey = popupAbortedWarning.localizedTitle.key;
			popupAbortedWarning.localizedTitle.key = "";

			popupAbortedWarning.titleLabel.text = abortedTitle;
			popupAbortedWarning.dialogText = abortedAdMessage;
			popupAbortedWarning.Show();

			popupAbortedWarning.buttonRewardVideo.targetResponder = buttonResponder;

			rewardOnce = true;
		}

		/// <summary>
		/// Same popup as the abort warning, filled with the error texts.
		/// </summary>
		public void ShowErrorWarning() {
			tempKey = popupAbortedWarning.localizedTitle.key;
			popupAbortedWarning.localizedTitle.key = "";

			popupAbortedWarning.titleLabel.text = errorTitle;
			popupAbortedWarning.dialogText = errorAdMessage;
			popupAbortedWarning.Show();

			popupAbortedWarning.buttonRewardVideo.targetResponder = buttonResponder;

			rewardOnce = true;
		}

		/// <summary>
		/// Adds the pending reward once, restores the saved title key and points the popup button
		/// back to its usual action.
		/// </summary>
		public void RewardStars() {
			if(rewardOnce) {
				Debug.Log("Reward Stars");

				popupStarGift.localizedTitle.key = tempKey;
				PlayerData.instance.AddStars(reward, true, rewardFanfareDelay);
			}

			rewardOnce = false;

			popupStarGift.buttonRewardVideo.targetResponder = null;
			popupStarGift.buttonRewardVideo.releaseAction = "BreedFinishNow";
		}

		public void CloseWarning() {
			popupAbortedWarning.localizedTitle.key = tempKey;
			popupAbortedWarning.buttonRewardVideo.targetResponder = null;
		}

		/// <summary>
		/// Saves and detaches through OnApplicationQuit, cancels every pending Invoke, hides the
		/// buttons and forgets cached user records.
		/// </summary>
		public void SwitchUser() {
			OnApplicationQuit();

			CancelInvoke();
			
			ShowRewardButtons(false);

			countDownTimer = 0;
			timeStamps.Clear();
		}

		/// <summary>
		/// Reads the chart only when the asset bundle returns data; the first row supplies every
		/// flag, and graduated data is on when that row's minLevel is nonzero.
		/// </summary>
		public void LoadCSVAdControlChart() {
			level = PlayerData.instance.level;

			var uri = MonoSingleton<AssetBundleControl>.instance.GetCSVData("AdControlChart");
			if (!string.IsNullOrEmpty(uri)) {
				adControlDef = CSVReader<AdControlDef>.LoadCSV("AdControl_1", uri).ToArray();
				dontUseTimer = adControlDef[0].dontUseTimer;
				useRewardVideoTimer = adControlDef[0].useRewardTimer;
				useGroupTimer = adControlDef[0].useGroupTimer;
				showRewardVideoCount = adControlDef[0].showRewardCount;
				useGraduatedData = adControlDef[0].minLevel == 0 ? false : true;
				rewardGroupCount = adControlDef[0].rewardGroupCount;
				rewardValue = GetRewardValue(level);
				rewardVideoTimer = adControlDef[0].rewardVideoTimer;
				rewardVideoGroupTimer = GetRewardVideoGroupTimer(level);
			}
		}

		/// <summary>
		/// Starts from the first row and takes the last row in array order whose minLevel is at or
		/// below the level. Example: rows with minLevel 0, 5, 10 and values 1, 2, 3 give 2 for
		/// level 7.
		/// </summary>
		private int GetRewardValue(int level) {
			int value = adControlDef[0].rewardValue;

			if(useGraduatedData) {
				foreach (AdControlDef t in adControlDef) {
					if (level >= t.minLevel) {
						value = t.rewardValue;
					}
				}
			}
			
			return value;
		}

		/// <summary>
		/// Same row choice as GetRewardValue, but returns 0 when the chart has no rows.
		/// </summary>
		private int GetRewardVideoGroupTimer(int level) {
			int value = 0;

			if(adControlDef.Length > 0) {

			value = adControlDef[0].rewardGroupTimer;

			print("Get Reward Video Group Timer - Level: " + level);

			if(useGraduatedData) {
				foreach (AdControlDef t in adControlDef) {
					if (level >= t.minLevel) {
						value = t.rewardGroupTimer;
					}
				}
			}

			print("Reward Video Group Timer: " + value);
		}
			
			return value;
		}

		/// <summary>
		/// Ignored before init or while the in-app purchase object is active. On pause it saves
		/// only the current user's record with the group timer and stops ticking and rechecks; on
		/// resume after the tutorial it reads the saved record and schedules a check.
		/// </summary>
		private void OnApplicationPause(bool paused) {

			if(!isInited || iAP.activeInHierarchy) {
				return;
			}

			if(!skipApplicationPause) {
				print("()()()()()()()()()()()()() On Applciation Pause: " + paused + "()()()()()()()()()()()()()");

				print("Count Down Timer: " + countDownTimer);

				if(paused) {
					var savedTimer = rewardVideoGroupTimer.ToString();

					print("Save Pref - Pref Name: " + prefsSaveName + ", User Id: " + userId + ", Timer: " + timeStamp + ", Delay Time" + savedTimer + ", Reward Count: " + rewardCount + "?");

					// Record layout: userId,timestamp,delay,rewardCount, ended by '?'.
					PlayerPrefs.SetString(prefsSaveName, userId + "," + timeStamp.ToString() + "," + savedTimer + "," + rewardCount + "?");

					CancelInvoke("CheckForAvailableRewardVideo");
					CancelInvoke("countDownTimerUpdate");

					ShowRewardButtons(false);
			} else {

				if(MonoSingleton<TutorialManager>.instance.IsEntireTutorialCompleted()) {
					useSavedCountDownTimer = true;

					Invoke("CheckForAvailableRewardVideo", checkRewardVideoDelay);
				}
			}

			print("()()()()()()()()()()()()() On Applciation Pause ()()()()()()()()()()()()()");
			}
		}

		/// <summary>
		/// Detaches callbacks first; saving is skipped when there is no user or the tutorial is
		/// still in progress.
		/// </summary>
		private void OnApplicationQuit() {
			registerCallbacks (false);

			if(userId == null) {
				return;
			}

			if(MonoSingleton<TutorialManager>.instance != null) {
			if(!MonoSingleton<TutorialManager>.instance.IsEntireTutorialCompleted()) {
				Debug.Log("Still Doing Tutorial So Skip Saving To Prefs");
				return;
			}
		}
	
			print("Sponsor Pay SDK - On Application Quit");

			SavePrefsTime();
		}
		
		/// <summary>
		/// Saves the delay as the group timer whenever group timing is on, otherwise
		/// rewardVideoTimer. A running timer writes or replaces this user's record next to the
		/// cached ones; a finished timer drops this user's record and deletes the key when nothing
		/// remains.
		/// </summary>
		private void SavePrefsTime() {
			print("Save Prefs Time");
			print("Current Timer: " + timeStamp);

			rewardVideoGroupTimer = GetRewardVideoGroupTimer(level);

			var savedTimer = rewardVideoTimer.ToString();

			if(useRewardVideoTimer && useGroupTimer) {
				savedTimer = rewardVideoGroupTimer.ToString();
			} else {
				if(!useRewardVideoTimer && useGroupTimer) {
					savedTimer = rewardVideoGroupTimer.ToString();
				}
			}

			if(countDownTimer > 0 )
			{
				if(timeStamps.Count == 0) {
					PlayerPrefs.SetString(prefsSaveName, userId + "," + timeStamp.ToString() + "," + savedTimer + "," + rewardCount + "?");
				} else {
					string records = "";

					var userHasNoRecord = true;

					foreach (var key in timeStamps.Keys) {
						if(key ==  userId) {
							records += key + "," + timeStamp.ToString() + "," + savedTimer + "," + rewardCount + "?";
							userHasNoRecord = false;
						} else {
							records += key + "," + timeStamps[key] + "?";
						}
					}

					// userHasNoRecord stays true when the current user had no cached record, so a
					// record is added for that user.
					if(userHasNoRecord) {
						records += userId + "," + timeStamp.ToString() + "," + savedTimer + "," + rewardCount + "?";
					}

					PlayerPrefs.SetString(prefsSaveName, records);
				}
			}
			else
			{
				if(timeStamps.Count > 0) {
					string records = "";

					foreach(var key in timeStamps.Keys) {
						if(key != userId) {
							records += key + "," + timeStamps[key] + "?";
						}
					}

					if(!string.IsNullOrEmpty(records)) {
						PlayerPrefs.SetString(prefsSaveName, records);
					} else {
							PlayerPrefs.DeleteKey(prefsSaveName);
					}
				} else {
					PlayerPrefs.DeleteKey(prefsSaveName);
				}
			}
		}

		/// <summary>
		/// Takes "timestamp,delay,rewardCount", restores timeStamp and rewardCount, and returns the
		/// seconds still left. Example: delay 600 with 250 seconds elapsed returns 350; once the
		/// delay has passed it returns 0.
		/// </summary>
		private int parseSavedTimer(string savedTimer) {
		int value = 0;

		var parseString = savedTimer.Split (',');

		if (parseString.Length > 2) {
			timeStamp = DateTime.Parse (parseString [0]);
			
			Debug.Log("Parse Saved Time: " + timeStamp);
			
			var delayTimer = Int32.Parse (parseString [1]);

			rewardCount = Int32.Parse (parseString [2]);
			
			var elapsedTime = DateTime.Now.Subtract (timeStamp);
			var delayTime = new TimeSpan (0, 0, delayTimer);

			var countDownTime = delayTime.Subtract (elapsedTime);

			if (countDownTime.TotalSeconds > 0) {
				value = (int)countDownTime.TotalSeconds;
			}
		}
		 
			return value;
		}

		/// <summary>
		/// Splits the saved string into '?' records and ',' fields, caches each user's record once
		/// in timeStamps, and returns the time left for the given user, or 0 if that user has no
		/// record.
		/// </summary>
		private int parseUserData(string userId) {
			var value = 0;

			var timerString = PlayerPrefs.GetString(prefsSaveName);

			if(!string.IsNullOrEmpty(timerString)) {

				var records = timerString.Split('?');

				foreach(var element in records) {
				if(!string.IsNullOrEmpty(element)) {
					var fields = element.Split(',');
					
					if(fields.Length > 0) {
							var tempData = fields[1] + "," + fields[2] + "," + fields[3];

							if(!timeStamps.ContainsKey(fields[0])) {
								timeStamps.Add(fields[0], tempData);
							}

						if(fields[0] == userId) {
								print("Saved Data: " + tempData);

								value = parseSavedTimer(tempData);
						}
					}
					}
				}
			}

			return value;
		}

		// test methods
		private void TestEngagementResponse()
		{
			// Feeds the inspector test value into the availability handler as if the ad network
			// had answered.
			OnSPBrandEngageResponseReceived (this.testMBEResponse);
		}


		/// <summary>
		/// Sends the chosen enum name as the result message, matching the strings
		/// OnMBEResultReceived switches on.
		/// </summary>
		private void TestMBEResultReceived()
		{
			var name = Enum.GetName (typeof(MBERecievedResponses), testMBERecivedResponse);

			Debug.Log("TestMBEResultRecieved");

			OnMBEResultReceived (name);
		}

		private void TestSuccessfulCurrencyRequestReceived()
		{
		}

		/// <summary>
		/// Each call alternates between a pause and a resume.
		/// </summary>
		public void TestPause() {
			OnApplicationPause(testPause);
			testPause = !testPause;
		}
}

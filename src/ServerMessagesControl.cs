/*
 * Queues client messages sent by the server, each a dictionary with a numeric type under "cMt" and
 * a payload under "cMm", and dispatches them by type. Handlers cover gifts, bonuses, debug and
 * interval settings, config URLs, asset-version checks and new-client notices. queueClientMessages
 * adds messages to the main list, or to a pending list while a parse is in progress.
 * RequestParseMessages stores a callback and starts a parse, either at once or after 2.5 seconds.
 * parseServerMessages walks the main list and clears it, then parses any pending messages
 * recursively; only when none remain does it run and clear the stored callbacks and drop the
 * processing flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// This class handles client messages sent to the client
public class ServerMessagesControl : MonoSingletonNoCreate<ServerMessagesControl>
{
	public bool useHelpCenter = false;		// Temp solution to figuring out if we should be using zendesk's help center or not..

	/// <summary>
	/// Static so other code can read it; it is set when the new-client popup is queued and cleared
	/// only by Reset.
	/// </summary>
	static public bool newClientAvailable = false;

	/// <summary>
	/// Messages waiting for the next parse; after each pass this is replaced by a fresh list rather
	/// than cleared in place.
	/// </summary>
	private List<object> _clientMessages;
	/// <summary>
	/// Holds messages that arrive while processing is true; they are moved into _clientMessages and
	/// parsed once the current pass ends.
	/// </summary>
	private List<object> _pendingMessagesFromLock;
	/// <summary>
	/// True from the moment a parse is requested until the callbacks branch runs; it decides both
	/// where queued messages go and whether a request starts a new parse.
	/// </summary>
	private bool processing = false;
	/// <summary>
	/// Set once a new-client message carrying "fR" is handled, so later ones are ignored until
	/// Reset.
	/// </summary>
	private bool waitingForInput = false;
	/// <summary>
	/// Callbacks gathered across requests; created lazily in RequestParseMessages and replaced with
	/// an empty list after they run.
	/// </summary>
	private List<System.Action> _processCallBacks;
	
	public override void InitFromSingleton()
	{
		// The message lists are created only in Reset, so queueClientMessages needs this to have
		// run first.
		Reset();
	}
	
	/// <summary>
	/// Clears both flags and replaces both message lists; callbacks already stored in
	/// _processCallBacks are kept.
	/// </summary>
	public void Reset()
	{
		newClientAvailable = false;
		processing = false;
		waitingForInput = false;
		_clientMessages = new List<object>();
		_pendingMessagesFromLock = new List<object>();
	}

	public void queueClientMessages(List<object> newMessages)
	{
		// The foreach casts each entry to Dictionary<string,object>, so every entry must be of
		// that type.
		if (newMessages.Count > 0)
		{
			// While a parse is running, the main list may be under enumeration, and adding to it
			// then would throw, so new messages go to the pending list instead.
			if(!processing)
			{
				foreach(Dictionary<string,object> message in newMessages)
				{
					_clientMessages.Add(message);
				}
			}
			else
			{
				foreach(Dictionary<string,object> message in newMessages)
				{
					_pendingMessagesFromLock.Add(message);
				}
			}
		}
	}
	
	public void RequestParseMessages(System.Action callBack = null, bool delay = true)
	{
		// Created lazily because Reset does not create this list.
		if (_processCallBacks == null)
		{
			_processCallBacks = new List<System.Action>();
		}
		// A callback equal to one already stored is kept once, so repeating a request with the
		// same method runs it only once.
		if (callBack != null && ! _processCallBacks.Contains(callBack))
		{
			_processCallBacks.Add(callBack);
		}

		// If a parse is already running, only the callback is recorded; it runs when that parse
		// finishes.
		if (!processing)
		{
			processing = true;
			// Once the game is fully loaded, the parse waits in delayProcess; before that, or with
			// delay false, it runs synchronously inside this call.
			if (delay && SceneControl.gameFullyLoaded)
			{
				StartCoroutine(delayProcess());
			}
			else
			{
				parseServerMessages();
			}
		}
	}
	/// <summary>
	/// Coroutine that waits 2.5 seconds of scaled game time before parsing.
	/// </summary>
	IEnumerator delayProcess()
	{
		yield return new WaitForSeconds(2.5f);
		parseServerMessages();
	}

	/// <summary>
	/// Each message is handled in its own try, so a malformed message is logged by the outer catch
	/// and the loop moves on to the next.
	/// </summary>
	private void parseServerMessages()
	{
		if (_clientMessages != null && _clientMessages.Count > 0)
		{
			foreach (Dictionary<string, object> message in _clientMessages)
			{
				try
				{
					// Initial structure is all the same for each row .. so
					if (message != null
					    && message.ContainsKey("cMt")
					    && message["cMt"] != null)
					{
						// A type of -1 is skipped; other values are cast to ClientMessageTypeEnum,
						// and values no case matches pass through the switch with no effect.
						int messageType = int.Parse(message["cMt"].ToString());
						if(messageType == -1)
						{
							continue;
						}
						switch((ClientMessageTypeEnum)messageType)
						{
						//this only handles the gift bundle specific logic
						case ClientMessageTypeEnum.MESSAGE_TYPE_GEM_BONUS:
							// Only sets a flag on the gem spawner; the payload is not read.
							MonoSingleton<GemSpawner>.instance.gemSpawnBonus = true;
							break;
						case ClientMessageTypeEnum.MESSAGE_TYPE_STARS_TO_GIVE:
							// The payload must be a dictionary holding "cMnS"; its value goes
							// through ToString and int.Parse, so both 50 and "50" award 50 stars.
							if(message["cMm"] is Dictionary<string, object>
							   && (message["cMm"] as Dictionary<string, object>).ContainsKey("cMnS"))
							{
								int stars = int.Parse((message["cMm"] as Dictionary<string, object>)["cMnS"].ToString ());
								MonoSingletonNoCreate<GiftingControl>.instance.addAward(stars);
							}
							break;
						case ClientMessageTypeEnum.MESSAGE_TYPE_DAILY_BONUS:
							if(message["cMm"] is Dictionary<string, object>
							   && (message["cMm"] as Dictionary<string, object>).ContainsKey("cMBl"))
							{
								try
								{
									// The level is passed one lower, so a "cMBl" of 3 shows daily
									// bonus 2; a failure here is reported silently instead of
									// reaching the outer catch.
									int bonusLevel = int.Parse((message["cMm"] as Dictionary<string, object>)["cMBl"].ToString());
									DailyBonusControl.ShowDailyBonus( bonusLevel - 1 );
								}
								catch(System.Exception e)
								{
									MonoSingletonNoCreate<DebugManager>.instance.handleClientSilentlyException(e, this);
								}
							}
							break;
						case ClientMessageTypeEnum.MESSAGE_TYPE_SHARE_SCREEN_SHOT_BONUS:
							if(message["cMm"] is Dictionary<string, object>
							   && (message["cMm"] as Dictionary<string, object>).ContainsKey("cMBl"))
							{
								int bonusLevel = int.Parse((message["cMm"] as Dictionary<string, object>)["cMBl"].ToString());
								// The star count shown comes from the share-screenshot gift
								// definition, not from the message payload.
								GiftDef def = MonoSingleton<QuestData>.instance.GetGiftDefWithID(GiftDefIds.SHARE_SCREENSHOT_ON_FB);
								int stars = def.giveStars;
								SequentialPopupItem item = new SequentialPopupItem();
								item.seqType = SequentialPopupType.StarRewardFromFacebookLike;
								item.value = stars;
								item.titleText = LocalizationData.GetString("4291");
								item.dialogText = LocalizationData.GetString("4234");
								MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(item, false);
							}
							break;
						case ClientMessageTypeEnum.MESSAGE_TYPE_GIFT:
							if(message["cMm"] is Dictionary<string, object>)
							{
								// The whole payload dictionary goes to GiftingControl; gifts are
								// processed by processGifts at the end of the pass.
								MonoSingletonNoCreate<GiftingControl>.instance.addGift(message["cMm"] as Dictionary<string, object>);
							}
							break;
						case ClientMessageTypeEnum.MESSAGE_TYPE_SYSTEM_PROPERTIES:
							if(message is Dictionary<string, object>)
							{
								// Each payload key sets one setting and unknown keys are ignored;
								// the boolean keys are unboxed directly, so they must hold bools,
								// while the numeric ones go through int.Parse.
								foreach(KeyValuePair<string, object> kvp in (Dictionary<string, object>)message["cMm"])
								{
									switch(kvp.Key)
									{
									case "sePA":
										MonoSingletonNoCreate<DebugManager>.instance.showServerErrorPopups = (bool)kvp.Value;
										break;
									case "cePA":
										MonoSingletonNoCreate<DebugManager>.instance.showClientErrorPopups = (bool)kvp.Value;
										break;
									case "chPA":
										MonoSingletonNoCreate<DebugManager>.instance.showCheaterPopups = (bool)kvp.Value;
										break;
									case "afA":
										AnalyticsControl.recordAnalytics = (bool)kvp.Value;
										break;
									case "mfA":
										LoggingControl.recordMetrics = (bool)kvp.Value;
										break;
									case "svToDsk":
										MonoSingleton<DataStateControl>.instance.toggleDiskIntervalRate((int.Parse(kvp.Value.ToString())));
										break;
									case "svToNet":
										MonoSingleton<DataStateControl>.instance.toggleNetworkIntervalRate((int.Parse(kvp.Value.ToString())));
										break;
									case "svToStat":
										MonoSingleton<DataStateControl>.instance.toggleMetricAnalyticIntervalRate((int.Parse(kvp.Value.ToString())));
										break;
									case "biRt":
										// Both expiry keys call SetBuddyIntervals again after
										// changing the static value.
										BuddyControl.BI_EXPIRE_TIME = int.Parse(kvp.Value.ToString());
										MonoSingleton<BuddyControl>.instance.SetBuddyIntervals();
										break;
									case "blRt":
										BuddyControl.FULL_LIST_EXPIRE_TIME = int.Parse(kvp.Value.ToString());
										MonoSingleton<BuddyControl>.instance.SetBuddyIntervals();
										break;
									case "disPImg":
										BuddyControl.SOCIAL_PROFILE_IMAGES_DISABLED =  int.Parse(kvp.Value.ToString());
										break;
									default:
										break;
									}
								}
							}
							break;
						case ClientMessageTypeEnum.MESSAGE_TYPE_GIFT_BLACKLIST:
							// Only a List payload is applied; any other payload leaves the
							// blacklist as it was.
							if(message is Dictionary<string, object>
							   && message.ContainsKey("cMm")
							   && message["cMm"] is List<object>)
							{
								MonoSingletonNoCreate<GiftingControl>.instance.setGiftingPermissionsBlackList((List<object>)message["cMm"]);
							}
							break;
						case ClientMessageTypeEnum.MESSAGE_TYPE_ASSET_BUNDLES:
							// Only check the asset version if we're the current player
							if(UserControl.IsMyDen
							   && message is Dictionary<string, object>
							   && MonoSingleton<AssetBundleControl>.instance.assetVersions != null)
							{
								// the value part of the message is a dictionary containing
								// the names of the asset bundles and their versions
								// This ugly bit of code goes through each of the values and
								// compares them to the versions we have locally...
								// If we don't have a match it displays a popup warning and restarts the game...
								bool pleaseRestartGame = false;
								// Each server key is mapped to a local bundle name, and the stored
								// version must equal that name with the server value appended, so
								// name "x" with value 7 must match "x7"; a missing or different
								// entry sets the restart flag.
								foreach(KeyValuePair<string, object> kvp2 in (Dictionary<string, object>)message["cMm"])
								{
									string fullKeyName = MonoSingleton<AssetBundleControl>.instance.translateAssetName(kvp2.Key);
									Debug.Log ("***XX  fullKeyName=" + fullKeyName + "   kvp2.Key=" + kvp2.Key);
									if(!MonoSingleton<AssetBundleControl>.instance.assetVersions.ContainsKey(fullKeyName)
									   || (MonoSingleton<AssetBundleControl>.instance.assetVersions[fullKeyName] != (fullKeyName + kvp2.Value)))
									{
										bool contains = MonoSingleton<AssetBundleControl>.instance.assetVersions.ContainsKey(fullKeyName);
										string assetVersion = contains ? MonoSingleton<AssetBundleControl>.instance.assetVersions[fullKeyName] : string.Empty;
										Debug.LogError ("*** ERROR ERROR ERROR --- TAKE SCREENSHOT!!!!  ---  count=" + MonoSingleton<AssetBundleControl>.instance.assetVersions.Count + "  contains=" + contains + "  assetVersion=" + assetVersion + "  fullKeyName=" + fullKeyName + "  kvp2.Value=" + kvp2.Value  );
										pleaseRestartGame = true;
									}
								}
								// One popup is shown however many bundles differ, and its OK
								// button calls reloadState.
								if(pleaseRestartGame)
								{
									Popup_OK_Dialog popup = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("Warning");
									if(popup != null)
									{
										popup.dialogText = "An update to Tunnel Town has been downloaded.  Your game has been saved and will now restart.";
										popup.okReleasedCallBack = reloadState;
										HUDManager.instance.ShowPopup("Warning");
									}
								}
							}
							break;
						case ClientMessageTypeEnum.MESSAGE_TYPE_NEWSPAPER:
							if(message is Dictionary<string, object>)
							{
								// "npU" sets the news URL and "npV" the version; any other keys
								// are ignored.
								foreach(KeyValuePair<string, object> kvp in (Dictionary<string, object>)message["cMm"])
								{
									if(kvp.Key == "npU")
									{
										ConfControl.NewsURL = (string)kvp.Value;
									}
									else if(kvp.Key == "npV")
									{
										ConfControl.newsVersion = kvp.Value.ToString();
									}
								}
								// check if we should display the newspaper
								if(SceneControl.gameFullyLoaded)
								{
									// The newspaper check runs only once the game is fully loaded.
									HTMLManager.showNewspaperIfNew();
								}
							}
							break;
						case ClientMessageTypeEnum.MESSAGE_TYPE_FEEDBACK:
							// The payload is cast straight to string, so a non-string "cMm" throws
							// and is logged by the outer catch.
							if(message is Dictionary<string, object>
							   && !string.IsNullOrEmpty((string)message["cMm"]))
							{
								ConfControl.FeedbackURL = (string)message["cMm"];
							}
							break;
						case ClientMessageTypeEnum.MESSAGE_TYPE_FACE_BOOK_SHARE_IMAGE:
							if(message is Dictionary<string, object>
							   && !string.IsNullOrEmpty((string)((Dictionary<string, object>)message["cMm"])["cMFSiHtml"]))
							{
								// The HTML is URL-unescaped before it is written to the share
								// file.
								string fbHTMLText = WWW.UnEscapeURL((string)((Dictionary<string, object>)message["cMm"])["cMFSiHtml"]);
								ScreenshotManager.WriteFacebookShareFile(fbHTMLText);
							}
							break;
						case ClientMessageTypeEnum.MESSAGE_TYPE_SUPPORT:
							if(message is Dictionary<string, object>
							   && !string.IsNullOrEmpty((string)message["cMm"]))
							{
								ConfControl.SupportURL = (string)message["cMm"];
								if(useHelpCenter)
								{
									// With useHelpCenter set, "/hc/" is appended to the URL from
									// the server.
									ConfControl.SupportURL += "/hc/";
								}
							}
							break;
						case ClientMessageTypeEnum.MESSAGE_TYPE_NEW_CLIENT:
							// Handled only after the game is fully loaded, and only once per Reset
							// because waitingForInput stays true.
							if(SceneControl.gameFullyLoaded
							   && !waitingForInput
							   && (message is Dictionary<string, object>))
							{
								Dictionary<string,object> returnData = message["cMm"] as Dictionary<string, object>;
								if(returnData.ContainsKey("fR"))
								{
									// waitingForInput is set whenever "fR" is present, even when
									// its value is not "ncA", so every later new-client message is
									// ignored.
									waitingForInput = true;
									if((string)returnData["fR"] == "ncA")
									{
										if(returnData.ContainsKey("aU"))
										{
											ConfControl.AppUpdateURL = (string)returnData["aU"];
										}
										MonoSingletonNoCreate<SplashScreen>.instance.Show(true);
										newClientAvailable = true;

										SequentialPopupItem secondItem = new SequentialPopupItem();
										secondItem.seqType = SequentialPopupType.SplashSingleButton;
										secondItem.titleText = LocalizationData.GetString("4399");
										secondItem.dialogText = LocalizationData.Format("4400", new object[] { "App Store" });
										secondItem.buttonText = LocalizationData.GetString("4190");
										secondItem.okReleasedCallback = OnNewVersionClicked;
										secondItem.saveMe = false;
										secondItem.closeOnOkReleased = false;
										MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(secondItem, true);
										// Returning here leaves the rest of the list unparsed and
										// uncleared, leaves processing true and runs no callbacks.
										return;
									}
								}
							}
							break;
						}
					}
				}
				catch (System.Exception e)
				{
					Debug.LogError("ServerMessagesControl.parseServerMessages msg: " + e.Message + "/nstack:" + e.StackTrace + " \ne: " + e);
				}
			}
			
			// The list is replaced only after the loop, since messages queued during the pass were
			// sent to the pending list.
			_clientMessages = new List<object>();

			// Handle messages received while atually parsing messages!
			if(_pendingMessagesFromLock != null && _pendingMessagesFromLock.Count > 0)
			{
				// Pending messages are moved over and parsed by a recursive call, which runs the
				// callbacks once nothing more is pending; this level runs none itself.
				foreach(Dictionary<string,object> cm in _pendingMessagesFromLock)
				{
					_clientMessages.Add(cm);
				}
				_pendingMessagesFromLock = new List<object>();
				parseServerMessages();
				
			}
			else if (_processCallBacks != null)
			{
				// Callbacks run only after every pending message is drained, and processing is
				// cleared only in this branch.
				foreach (System.Action cb in _processCallBacks)
				{
					cb();
				}
				_processCallBacks = new List<System.Action>();
				processing = false;
			}
			// Gifts gathered by this pass are processed once the game is fully loaded; each nested
			// pass that had messages does this again.
			if(SceneControl.gameFullyLoaded)
			{
				MonoSingletonNoCreate<GiftingControl>.instance.processGifts();	
			}
		}
		else if (_pendingMessagesFromLock != null && _pendingMessagesFromLock.Count > 0)
		{
			// Handle messages received while waiting to parse
			_clientMessages = new List<object>(_pendingMessagesFromLock);
			_pendingMessagesFromLock = new List<object>();
			parseServerMessages();
		}
		else if (_processCallBacks != null)
		{
			// With nothing to parse, stored callbacks still run and processing is cleared, so a
			// request on an empty queue still completes.
			foreach (System.Action cb in _processCallBacks)
			{
				cb();
			}
			_processCallBacks = new List<System.Action>();
			processing = false;
		}
	}

	/// <summary>
	/// Loads the main menu scene; used as the OK callback of the asset-version popup.
	/// </summary>
	private void reloadState()
	{
		SceneControl.LoadScene( TTScene.MainMenu , false, false);
	}

	/// <summary>
	/// Opens the URL stored from the "aU" field of the new-client message.
	/// </summary>
	private void OnNewVersionClicked()
	{
		Application.OpenURL(ConfControl.AppUpdateURL);
	}
}

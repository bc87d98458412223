/*
 * Shows game popups one at a time, and only in the player's own den. QueuePopupItem initializes
 * each item, adds it to the FIFO queue and records it in SeqPopUpStateDataControl so it can be
 * restored later; until the game is fully loaded, items are parked in a separate list instead.
 * Every frame, Update moves parked items into the queue and, when nothing is active, dequeues the
 * next item, fills in the popup prefab for its type and shows it. The popup then calls NextPopup,
 * which grants the item's reward, removes its saved record, clears the active item and runs Update
 * straight away. restorePopUps rebuilds the queue from the saved records.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SequentialPopupManager : MonoSingleton<SequentialPopupManager>
{
	/// <summary>
	/// The popup currently on screen. While it is set, Update will not dequeue another item.
	/// </summary>
	private SequentialPopupItem activeItem;

	public Queue<SequentialPopupItem> itemQueue = new Queue<SequentialPopupItem>();
	
	/// <summary>
	/// Items queued before SceneControl.gameFullyLoaded. Update moves them into itemQueue once
	/// loading finishes.
	/// </summary>
	private List<SequentialPopupItem> _popupsTryingToComeUpDuringInit = new List<SequentialPopupItem>();
	
	/// <summary>
	/// Parked items in _popupsTryingToComeUpDuringInit are not counted, so this can return true
	/// while popups are still waiting on loading.
	/// </summary>
	public bool IsInactive()
	{
		return this.itemQueue.Count == 0 
			&& this.activeItem == null;
	}
	
	/// <summary>
	/// The callback is invoked on every path, including early exits when there are no saved records
	/// or the player is not in their own den.
	/// </summary>
	public void restorePopUps(Action callBack)
	{
		if (SeqPopUpStateDataControl.instance.dataManager.voItems.serializableItems.Count <= 0)
		{
			callBack.Invoke();
			return;
		}
		if (!UserControl.IsMyDen)
		{
			callBack.Invoke();
			return;
		}
		SequentialPopupItem[] restoredItems = new SequentialPopupItem[SeqPopUpStateDataControl.instance.dataManager.voItems.serializableItems.Count + 1];
		int slot = 0;
		foreach (KeyValuePair<int, BVModels.SeqPopUpState> current in SeqPopUpStateDataControl.instance.dataManager.voItems.serializableItems)
		{
			// The GUID counter is set to each restored item's guid in turn, so it ends at the guid
			// of the last record enumerated.
			MonoSingletonNoCreate<NetworkControl>.instance.guidControl.lastAssignedPopUpGUID = current.Value.guid;
			SequentialPopupItem sequentialPopupItem = new SequentialPopupItem
			{
				guid = current.Value.guid,
				seqType = (SequentialPopupType)current.Value.seqType,
				titleText = current.Value.titleText,
				value = current.Value.value,
				dialogText = current.Value.dialogText
			};
			// Items whose saveMe is false after construction are skipped and take no slot in
			// restoredItems.
			if (!sequentialPopupItem.saveMe)
			{
				continue;
			}
			// Quest-complete items need a resolvable quest def, and gift items need a resolvable
			// gift def. When a lookup fails, the error is logged and the slot is left null so the
			// item is dropped.
			if (sequentialPopupItem.seqType == SequentialPopupType.QuestComplete)
			{
				if (string.IsNullOrEmpty(current.Value.questID) && current.Value.questID != " ")
				{
					Debug.LogError("*** QuestId is null for sequential popup with title=" + sequentialPopupItem.titleText + " dialogText=" + sequentialPopupItem.dialogText);
					restoredItems[slot] = null;
					slot++;
					continue;
				}
				QuestDef questDefWithDefID = MonoSingleton<QuestData>.instance.GetQuestDefWithDefID(current.Value.questID);
				if (questDefWithDefID == null)
				{
					Debug.LogError("*** QuestDef is null for sequential popup with title=" + sequentialPopupItem.titleText + " dialogText=" + sequentialPopupItem.dialogText);
					restoredItems[slot] = null;
					slot++;
					continue;
				}
				sequentialPopupItem.questDef = questDefWithDefID;
			}
			if (sequentialPopupItem.seqType == SequentialPopupType.Gift)
			{
				if (current.Value.giftID == string.Empty)
				{
					Debug.LogError("*** giftID is null for sequential popup with title=" + sequentialPopupItem.titleText + " dialogText=" + sequentialPopupItem.dialogText);
					restoredItems[slot] = null;
					slot++;
					continue;
				}
				GiftDef giftDefWithID = MonoSingleton<QuestData>.instance.GetGiftDefWithID(current.Value.giftID);
				if (giftDefWithID == null)
				{
					Debug.LogError("*** giftDef is null for sequential popup with title=" + sequentialPopupItem.titleText + " dialogText=" + sequentialPopupItem.dialogText);
					restoredItems[slot] = null;
					slot++;
					continue;
				}
				sequentialPopupItem.giftDef = giftDefWithID;
			}
			// Items of any type with a gift id other than empty or "-1" get their giftDef looked
			// up. Here a null result is kept rather than rejected.
			if (current.Value.giftID != string.Empty && current.Value.giftID != "-1")
			{
				sequentialPopupItem.giftDef = MonoSingleton<QuestData>.instance.GetGiftDefWithID(current.Value.giftID);
			}
			sequentialPopupItem.Init(true);
			restoredItems[slot] = sequentialPopupItem;
			slot++;
		}
		// Restored items are queued in saved order, skipping null slots. With forceInit false they
		// go to the parked list if the game has not fully loaded yet.
		for (int i = 0; i < restoredItems.Length; i++)
		{
			if (restoredItems[i] != null)
			{
				this.QueuePopupItem(restoredItems[i], false);
			}
		}
		callBack.Invoke();
	}
	
	/// <summary>
	/// Items are dropped silently outside the player's own den. forceInit skips the wait for
	/// loading and is also passed to the item's Init.
	/// </summary>
	public void QueuePopupItem(SequentialPopupItem inItem, bool forceInit = false)
	{
		if (!UserControl.IsMyDen) return;
		
		if (SceneControl.gameFullyLoaded || forceInit) {
			inItem.Init(forceInit);
			this.itemQueue.Enqueue(inItem);
			SeqPopUpStateDataControl.instance.dataManager.addChild(inItem);
		}
		else {
			_popupsTryingToComeUpDuringInit.Add(inItem);
		}
	}

	private void Awake()
	{
		this.activeItem = null;
	}

	/// <summary>
	/// Nothing happens before the game is fully loaded, so parked and queued items wait until then.
	/// </summary>
	private void Update()
	{
		if (!SceneControl.gameFullyLoaded) return;
		
		// Parked items are resubmitted through QueuePopupItem. Since the game is now loaded, each
		// one is initialized, enqueued and saved. The list is cleared only after the loop.
		if(_popupsTryingToComeUpDuringInit.Count > 0) {
			for(int i=0;i<_popupsTryingToComeUpDuringInit.Count;++i) {
				QueuePopupItem(_popupsTryingToComeUpDuringInit[i]);
			}
			_popupsTryingToComeUpDuringInit.Clear();
		}
		
		// Only one popup is shown at a time. Each case configures the shared prefab returned by
		// GetPopupPrefabWithName before ShowPopup is called with the same name.
		if (this.itemQueue.Count != 0 && this.activeItem == null)
		{
			this.activeItem = this.itemQueue.Dequeue();
			switch (this.activeItem.seqType)
			{
			case SequentialPopupType.QuestComplete:
			{
				Popup_Quest_Complete popup_Quest_Complete = (Popup_Quest_Complete)HUDManager.instance.GetPopupPrefabWithName("Quest_Complete");
				popup_Quest_Complete.questDef = this.activeItem.questDef;
				popup_Quest_Complete.isSequential = true;
				HUDManager.instance.ShowPopup("Quest_Complete", false, false);
				break;
			}
			case SequentialPopupType.Gift:
			{
				Popup_Gift popup_Gift = (Popup_Gift)HUDManager.instance.GetPopupPrefabWithName("Gift");
				popup_Gift.giftDef = this.activeItem.giftDef;
				popup_Gift.isSequential = true;
				HUDManager.instance.ShowPopup("Gift", false, false);
				break;
			}
			case SequentialPopupType.LevelUp:
			{
				// A level-up item drops its saved record and its saveMe flag as soon as it is
				// shown, so it is not restored if the game stops while it is open.
				SeqPopUpStateDataControl.instance.dataManager.removeChild(this.activeItem);
				this.activeItem.saveMe = false;
				Popup_Level_Up popup_Level_Up = (Popup_Level_Up)HUDManager.instance.GetPopupPrefabWithName("Level_Up");
				popup_Level_Up.levelNum = this.activeItem.value;
				popup_Level_Up.isSequential = true;
				HUDManager.instance.ShowPopup("Level_Up", false, false);
				break;
			}
			case SequentialPopupType.TutorialDialog:
			{
				Popup_Tutorial_Dialog popup_Tutorial_Dialog = (Popup_Tutorial_Dialog)HUDManager.instance.GetPopupPrefabWithName("Tutorial_Dialog");
				popup_Tutorial_Dialog.dialogText = this.activeItem.dialogText;
				popup_Tutorial_Dialog.isSequential = true;
				popup_Tutorial_Dialog.analyticURI = this.activeItem.analyticURI;
				// The character-width clear only happens for the item whose guid is 1.
				if (this.activeItem.guid == 1)
				{
					WordWrap.clearCharWidth();
				}
				HUDManager.instance.ShowPopup("Tutorial_Dialog", false, false);
				break;
			}
			case SequentialPopupType.TutorialDialogNoOk:
			{
				Popup_Tutorial_Dialog_No_Ok popup_Tutorial_Dialog_No_Ok = (Popup_Tutorial_Dialog_No_Ok)HUDManager.instance.GetPopupPrefabWithName("Tutorial_Dialog_No_Ok");
				popup_Tutorial_Dialog_No_Ok.dialogText = this.activeItem.dialogText;
				popup_Tutorial_Dialog_No_Ok.isSequential = true;
				HUDManager.instance.ShowPopup("Tutorial_Dialog_No_Ok", false, false);
				break;
			}
			case SequentialPopupType.YesNoDialog:
			{
				Popup_YesNo_Dialog popup_YesNo_Dialog = (Popup_YesNo_Dialog)HUDManager.instance.GetPopupPrefabWithName("YesNo_Dialog");
				popup_YesNo_Dialog.dialogText = this.activeItem.dialogText;
				popup_YesNo_Dialog.yesNoOption = this.activeItem.yesNoOption;
				popup_YesNo_Dialog.yesNoResponder = this.activeItem.targetResponder;
				popup_YesNo_Dialog.isSequential = true;
				HUDManager.instance.ShowPopup("YesNo_Dialog", false, false);
				break;
			}
			case SequentialPopupType.NoMoney:
			{
				Popup_OK_Dialog popup_OK_Dialog = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
				popup_OK_Dialog.titleLabel.text = this.activeItem.titleText;
				popup_OK_Dialog.dialogText = this.activeItem.dialogText;
				popup_OK_Dialog.isSequential = true;
				HUDManager.instance.ShowPopup("OK_Dialog", false, false);
				break;
			}
			case SequentialPopupType.StarGiftFromFriend:
			{
				Popup_Gift_From_Friend popup_Gift_From_Friend = (Popup_Gift_From_Friend)HUDManager.instance.GetPopupPrefabWithName("Gift_From_Friend");
				popup_Gift_From_Friend.dialogText = this.activeItem.dialogText;
				popup_Gift_From_Friend.isSequential = true;
				popup_Gift_From_Friend.isStars = true;
				if (this.activeItem.iconTexture != null)
				{
					popup_Gift_From_Friend.iconUserImage.gameObject.GetComponent<Renderer>().material.mainTexture = this.activeItem.iconTexture;
				}
				HUDManager.instance.ShowPopup("Gift_From_Friend", false, false);
				break;
			}
			case SequentialPopupType.GemsGiftFromFriend:
			{
				Popup_Gift_From_Friend popup_Gift_From_Friend2 = (Popup_Gift_From_Friend)HUDManager.instance.GetPopupPrefabWithName("Gift_From_Friend");
				popup_Gift_From_Friend2.dialogText = this.activeItem.dialogText;
				popup_Gift_From_Friend2.isSequential = true;
				popup_Gift_From_Friend2.isStars = false;
				if (this.activeItem.iconTexture != null)
				{
					popup_Gift_From_Friend2.iconUserImage.gameObject.GetComponent<Renderer>().material.mainTexture = this.activeItem.iconTexture;
				}
				HUDManager.instance.ShowPopup("Gift_From_Friend", false, false);
				break;
			}
			case SequentialPopupType.StarGiftToShare:
			{
				Popup_Star_Gift_To_Share popup_Star_Gift_To_Share = (Popup_Star_Gift_To_Share)HUDManager.instance.GetPopupPrefabWithName("Star_Gift_To_Share");
				popup_Star_Gift_To_Share.labelDescription.text = this.activeItem.dialogText;
				popup_Star_Gift_To_Share.isSequential = true;
				HUDManager.instance.ShowPopup("Star_Gift_To_Share", false, false);
				break;
			}
			// Unlike most cases, this one passes true as ShowPopup's third argument. Button
			// visibility is set after the popup is shown.
			case SequentialPopupType.SplashSingleButton:
			{
				Popup_OK_Dialog popup_OK_Dialog2 = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
				popup_OK_Dialog2.titleLabel.text = this.activeItem.titleText;
				popup_OK_Dialog2.dialogText = this.activeItem.dialogText;
				if (!string.IsNullOrEmpty(this.activeItem.buttonText))
				{
					popup_OK_Dialog2.SetButtonText(this.activeItem.buttonText);
				}
				popup_OK_Dialog2.isSequential = true;
				popup_OK_Dialog2.closeOnOkReleased = this.activeItem.closeOnOkReleased;
				popup_OK_Dialog2.okReleasedCallBack = this.activeItem.okReleasedCallback;
				HUDManager.instance.ShowPopup("OK_Dialog", false, true);
				if (this.activeItem.hideButtons)
				{
					popup_OK_Dialog2.hideOkButton();
				}
				else
				{
					popup_OK_Dialog2.showOkButton();
				}
				break;
			}
			case SequentialPopupType.SplashAlertNoCloseButton:
			{
				Popup_OK_Dialog popup_OK_Dialog3 = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("No_OK_Dialog");
				popup_OK_Dialog3.titleLabel.text = this.activeItem.titleText;
				popup_OK_Dialog3.dialogText = this.activeItem.dialogText;
				popup_OK_Dialog3.isSequential = true;
				popup_OK_Dialog3.okReleasedCallBack = this.activeItem.okReleasedCallback;
				HUDManager.instance.ShowPopup("No_OK_Dialog", false, true);
				break;
			}
			case SequentialPopupType.StarRewardFromFacebookLike:
			{
				Popup_Star_Gift_To_Share popup_Star_Gift_To_Share2 = (Popup_Star_Gift_To_Share)HUDManager.instance.GetPopupPrefabWithName("Star_Reward");
				popup_Star_Gift_To_Share2.titleLabel.text = this.activeItem.titleText;
				popup_Star_Gift_To_Share2.labelDescription.text = this.activeItem.dialogText;
				popup_Star_Gift_To_Share2.gameObject.SetActive(true);
				// The description is wrapped to a width of 500 here. The birth-announcement case
				// below wraps to 400, and the screenshot case does not wrap.
				popup_Star_Gift_To_Share2.labelDescription.text = WordWrap.WrapText(this.activeItem.dialogText, popup_Star_Gift_To_Share2.labelDescription, 500, false);
				popup_Star_Gift_To_Share2.isSequential = true;
				HUDManager.instance.ShowPopup("Star_Reward", false, false);
				break;
			}
			case SequentialPopupType.StarRewardFromBirthAnnouncement:
			{
				Popup_Star_Gift_To_Share popup_Star_Gift_To_Share3 = (Popup_Star_Gift_To_Share)HUDManager.instance.GetPopupPrefabWithName("Star_Reward");
				popup_Star_Gift_To_Share3.titleLabel.text = this.activeItem.titleText;
				popup_Star_Gift_To_Share3.labelDescription.text = this.activeItem.dialogText;
				popup_Star_Gift_To_Share3.labelDescription.text = WordWrap.WrapText(this.activeItem.dialogText, popup_Star_Gift_To_Share3.labelDescription, 400, false);
				popup_Star_Gift_To_Share3.isSequential = true;
				HUDManager.instance.ShowPopup("Star_Reward", false, false);
				break;
			}
			case SequentialPopupType.StarRewardFromFacebookScreenshot:
			{
				Popup_Star_Gift_To_Share popup_Star_Gift_To_Share4 = (Popup_Star_Gift_To_Share)HUDManager.instance.GetPopupPrefabWithName("Star_Reward");
				popup_Star_Gift_To_Share4.titleLabel.text = this.activeItem.titleText;
				popup_Star_Gift_To_Share4.labelDescription.text = this.activeItem.dialogText;
				popup_Star_Gift_To_Share4.isSequential = true;
				HUDManager.instance.ShowPopup("Star_Reward", false, false);
				break;
			}
			case SequentialPopupType.DailyBonus:
			{
				Popup_Daily_Bonus popup_Daily_Bonus = (Popup_Daily_Bonus)HUDManager.instance.GetPopupPrefabWithName("Daily_Bonus");
				popup_Daily_Bonus.currentDailyItem = this.activeItem.value;
				popup_Daily_Bonus.isSequential = true;
				HUDManager.instance.ShowPopup("Daily_Bonus", false, false);
				break;
			}
			}
			// Set for every dequeued item once its case has run.
			this.activeItem.hasBeenShown = true;
		}
	}

	/// <summary>
	/// Called when the active popup finishes. The reward is granted before the saved record is
	/// removed.
	/// </summary>
	public void NextPopup()
	{
		if (this.activeItem != null)
		{
			switch (this.activeItem.seqType)
			{
			case SequentialPopupType.QuestComplete:
				// A quest reward gives stars when giveStars is above zero, otherwise it gives
				// giveGems. Experience is added in both cases.
				if (this.activeItem.questDef.giveStars > 0)
				{
					PlayerData.instance.AddStars(this.activeItem.questDef.giveStars, true, 0f);
					LoggingControl.logCurrencyAction(LogCurrencyType.Stars, this.activeItem.questDef.giveStars, PlayerData.instance.stars, LogCurrencySourceType.GoalComplete, LogCurrencySourceId.None, "-1");
				}
				else
				{
					PlayerData.instance.AddGems(this.activeItem.questDef.giveGems, true, 0f);
					LoggingControl.logCurrencyAction(LogCurrencyType.Gems, this.activeItem.questDef.giveGems, PlayerData.instance.gems, LogCurrencySourceType.GoalComplete, LogCurrencySourceId.None, this.activeItem.questDef.defID);
				}
				PlayerData.instance.AddExperience(this.activeItem.questDef.giveExp, true);
				LoggingControl.logGoalAction(this.activeItem.questDef.defID);
				break;
			case SequentialPopupType.Gift:
			{
				string giftID = this.activeItem.giftDef.GetGiftID();
				// A gift id of "-1" means no inventory item. The gift then pays out stars if
				// giveStars is above zero, else gems if giveGems is above zero, else nothing.
				if (giftID != "-1")
				{
					PlayerData.instance.AddInventoryItemWithDefID(this.activeItem.giftDef.GetGiftID(), true, -1);
				}
				else
				{
					if (this.activeItem.giftDef.giveStars > 0)
					{
						PlayerData.instance.AddStars(this.activeItem.giftDef.giveStars, true, 0f);
					}
					else if (this.activeItem.giftDef.giveGems > 0)
					{
						PlayerData.instance.AddGems(this.activeItem.giftDef.giveGems, true, 0f);
					}
				}
				break;
			}
			case SequentialPopupType.StarGiftFromFriend:
				PlayerData.instance.AddStars(this.activeItem.giftCount, true, 0f);
				break;
			case SequentialPopupType.GemsGiftFromFriend:
				PlayerData.instance.AddGems(this.activeItem.giftCount, true, 0f);
				LoggingControl.logCurrencyAction(LogCurrencyType.Gems, this.activeItem.giftCount, PlayerData.instance.gems, LogCurrencySourceType.UserGemGift, LogCurrencySourceId.None, "-1");
				break;
			case SequentialPopupType.StarGiftToShare:
				PlayerData.instance.AddStarGifts(this.activeItem.value);
				LoggingControl.logCurrencyAction(LogCurrencyType.Stars, this.activeItem.giftCount, PlayerData.instance.stars, LogCurrencySourceType.UserStarGift, LogCurrencySourceId.None, "-1");
				break;
			case SequentialPopupType.StarRewardFromFacebookLike:
				PlayerData.instance.AddStars(this.activeItem.value, true, 0f);
				LoggingControl.logCurrencyAction(LogCurrencyType.Stars, this.activeItem.value, PlayerData.instance.stars, LogCurrencySourceType.LikingTTFB, LogCurrencySourceId.None, "-1");
				break;
			case SequentialPopupType.StarRewardFromBirthAnnouncement:
				PlayerData.instance.AddStars(this.activeItem.value, true, 0f);
				LoggingControl.logCurrencyAction(LogCurrencyType.Stars, this.activeItem.value, PlayerData.instance.stars, LogCurrencySourceType.BirthAnnouncement, LogCurrencySourceId.Bunny, this.activeItem.yesNoOption);
				break;
			case SequentialPopupType.StarRewardFromFacebookScreenshot:
				PlayerData.instance.AddStars(this.activeItem.value, true, 0f);
				LoggingControl.logCurrencyAction(LogCurrencyType.Stars, this.activeItem.value, PlayerData.instance.stars, LogCurrencySourceType.ScreenShot, LogCurrencySourceId.None, "-1");
				break;
			// Level-up and yes/no items grant nothing here. Their saved record is still removed
			// below.
			case SequentialPopupType.LevelUp:
			case SequentialPopupType.YesNoDialog:
				break;
			}
			SeqPopUpStateDataControl.instance.dataManager.removeChild(this.activeItem);
		}
		// Cleared even when no item was active. The immediate Update shows the next queued popup
		// without waiting a frame.
		this.activeItem = null;
		this.Update();
	}
	
	/// <summary>
	/// Empties the queue, the active item and the parked list. Saved records in
	/// SeqPopUpStateDataControl are left untouched.
	/// </summary>
	public void DeInit() {
		MonoSingleton<SequentialPopupManager>.instance.itemQueue.Clear();
		MonoSingleton<SequentialPopupManager>.instance.activeItem = null;
		_popupsTryingToComeUpDuringInit.Clear();
	}
}

/*
 * Serves as the scene-wide registry and presenter for HUD popups, templates and scene prefabs,
 * reached through the static instance set in Awake. Inspector lists are copied into name-keyed
 * dictionaries by InitDict, which runs in Start and again before every lookup, so lookups work
 * even before Start. ShowPopup is the main path. It applies gating rules, then either replaces the
 * single active popup (for hidesUI items) or overlays the new one. After that it clears the zone
 * selection, records analytics page views, moves the popup onto the splash or HUD render layer and
 * shows it. Other classes reach it through GetPopupPrefabWithName to configure a prefab, followed
 * by ShowPopup with the same name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inspector entry for one popup. hidesUI decides whether showing it replaces the active popup,
/// useModalBackdrop sets its backdrop handling, and option is copied into the popup's managerOption
/// on each show.
/// </summary>
[Serializable]
public class HUDPopupItem
{
	public string name = string.Empty;

	public Popup popupPrefab;

	public GameObject UGUI_Popup;

	public bool hidesUI = true;

	public bool useModalBackdrop = true;

	public string option = string.Empty;
}

/// <summary>
/// Inspector entry tying a template name to a prefab, looked up through GetTemplatePrefabWithName.
/// </summary>
[Serializable]
public class HUDTemplateItem
{
	public string name = string.Empty;

	public GameObject templatePrefab;
}

/// <summary>
/// Inspector entry tying a scene item name to a prefab, looked up through
/// GetSceneItemPrefabWithName.
/// </summary>
[Serializable]
public class HUDSceneItem
{
	public string name = string.Empty;

	public GameObject scenePrefab;
}

[Serializable]
public class HUDManager : ButtonResponder
{
	/// <summary>
	/// The popup that currently owns the HUD. It is set only for hidesUI items in ShowPopup and
	/// cleared by ClearActivePopup.
	/// </summary>
	private Popup _activePopup;

	/// <summary>
	/// Registry entry for the active popup; ShowPopup compares against it to turn a repeat show of
	/// the same item into a no-op.
	/// </summary>
	private HUDPopupItem activePopupItem;

	/// <summary>
	/// Assigned in Awake and cleared in OnDestroy, except while the application is closing.
	/// </summary>
	public static HUDManager instance = null;

	public List<HUDPopupItem> popupList = new List<HUDPopupItem>();

	/// <summary>
	/// Filled from popupList by InitDict, keyed by item name.
	/// </summary>
	private Dictionary<string, HUDPopupItem> popupDict = new Dictionary<string, HUDPopupItem>();

	public List<HUDTemplateItem> templateList = new List<HUDTemplateItem>();

	private Dictionary<string, HUDTemplateItem> templateDict = new Dictionary<string, HUDTemplateItem>();

	public List<HUDSceneItem> sceneItemList = new List<HUDSceneItem>();

	private Dictionary<string, HUDSceneItem> sceneItemDict = new Dictionary<string, HUDSceneItem>();

	public TouchBlocker modalPopupBG;

	private bool aboveGround = true;

	/// <summary>
	/// Popups that ShowPopup hides when a hidesUI item without a modal backdrop opens, and that
	/// ClearActivePopup shows again.
	/// </summary>
	public Popup[] modalPopups;

	public GameObject buttonFood;

	public GameObject buttonDig;

	public GameObject buttonDecorate;

	public HUD_LeftButtons leftButtons;

	public HUD_RightButtons rightButtons;

	public GameObject visitDenButtons;

	public GameObject globalIconRejectDrag;

	public TextureLoader bunnyFurnitureTextureLoader;

	public string audioButtonFlip;

	public float userMusicVolume;

	public float userSFXVolume;

	public TextMesh fontSetup;

	public int maxNameLength;

	/// <summary>
	/// Copied from the buildVersion text asset in Start; it stays null until Start runs.
	/// </summary>
	public static string versionNumber;

	public TextAsset buildVersion;

	public bool useSilhouette;

	public bool showNewSaleSilhouette;

	public bool showAllBreeingSilhouettes;

	public bool showOnlyRareSilhouettes;

	public Popup activePopup
	{
		get
		{
			return this._activePopup;
		}
	}

	/// <summary>
	/// Builds the lookup dictionaries, then word-wraps fontSetup's text at width 800 and hides that
	/// object. buildVersion must be assigned, otherwise reading its text throws.
	/// </summary>
	public void Start()
	{
		this.InitDict();
		if (this.fontSetup != null)
		{
			this.fontSetup.text = WordWrap.WrapText(this.fontSetup.text, this.fontSetup, 800, false);
			this.fontSetup.gameObject.SetActive(false);
		}
		HUDManager.versionNumber = this.buildVersion.text;
	}

	/// <summary>
	/// Each dictionary is filled only while it is empty, so the repeated calls from the getters
	/// cost one Count check. Dictionary.Add throws on a duplicate key, so names within each list
	/// must be unique.
	/// </summary>
	private void InitDict()
	{
		if (this.popupDict.Count == 0)
		{
			foreach (HUDPopupItem popupItem in this.popupList)
			{
				this.popupDict.Add(popupItem.name, popupItem);
			}
		}
		
		if (this.templateDict.Count == 0)
		{
			foreach (HUDTemplateItem templateItem in this.templateList)
			{
				this.templateDict.Add(templateItem.name, templateItem);
			}
		}
		
		if (this.sceneItemDict.Count == 0)
		{
			foreach (HUDSceneItem sceneItem in this.sceneItemList)
			{
				this.sceneItemDict.Add(sceneItem.name, sceneItem);
			}
		}
	}

	public void Awake()
	{
		HUDManager.instance = this;
	}

	/// <summary>
	/// While the application is closing, neither the static instance is cleared nor the base
	/// OnDestroy called.
	/// </summary>
	public override void OnDestroy()
	{
		if (!DataStateControl.applicationClosing)
		{
			HUDManager.instance = null;
			base.OnDestroy();
		}
	}

	/// <summary>
	/// Deactivates the active popup and every registered prefab still flagged as shown, setting
	/// shown to false directly instead of calling Hide. Every popupList entry needs a non-null
	/// popupPrefab. _activePopup itself keeps its reference.
	/// </summary>
	public void DeInit()
	{
		if (this._activePopup != null)
		{
			this._activePopup.shown = false;
			this._activePopup.gameObject.SetActiveRecursively(false);
		}
		
		this.activePopupItem = null;
		foreach (HUDPopupItem current in HUDManager.instance.popupList)
		{
			Popup popupPrefab = current.popupPrefab;
			if (popupPrefab.shown)
			{
				popupPrefab.shown = false;
				popupPrefab.gameObject.SetActiveRecursively(false);
			}
		}
	}

	public void SetAboveGround(bool inAbove)
	{
		
	}

	public void SetQuestButtonBadge(int activeQuestCount)
	{
		this.leftButtons.questLogBtn.SetBadgeText(activeQuestCount.ToString());
	}

	public void SetStarGiftButtonBadge(int starGiftCount)
	{
		this.leftButtons.buddyListBtn.SetBadgeText("0");
	}

	/// <summary>
	/// The visit-den buttons are always set to the opposite of the main buttons. On hide, the left
	/// and right button objects stay active and only their Hide is called.
	/// </summary>
	public void SetMainButtonsVisible(bool visible)
	{
		if (visible)
		{
			this.leftButtons.gameObject.SetActive(true);
			this.leftButtons.Show();
			this.rightButtons.gameObject.SetActive(true);
			this.rightButtons.Show();
		}
		else
		{
			this.leftButtons.Hide();
			this.rightButtons.Hide();
		}
		this.visitDenButtons.gameObject.SetActiveRecursively(!visible);
	}

	/// <summary>
	/// An unknown name logs an error and yields null; the Prefab, template and scene variants below
	/// log a second error in that case.
	/// </summary>
	public HUDPopupItem GetPopupItemWithName(string inName)
	{
		this.InitDict();
		if (!this.popupDict.ContainsKey(inName))
		{
			Debug.LogError("PopupItem " + inName + " Not found");
			return null;
		}
		return this.popupDict[inName];
	}

	public Popup GetPopupPrefabWithName(string inName)
	{
		this.InitDict();
		HUDPopupItem popupItemWithName = this.GetPopupItemWithName(inName);
		if (popupItemWithName == null)
		{
			Debug.LogError("PopupItem " + inName + " Not found In GetPopupWithName");
			return null;
		}
		return popupItemWithName.popupPrefab;
	}

	public HUDTemplateItem GetTemplateItemWithName(string inName)
	{
		this.InitDict();
		if (!this.templateDict.ContainsKey(inName))
		{
			Debug.LogError("TemplateItem " + inName + " Not found");
			return null;
		}
		return this.templateDict[inName];
	}

	public GameObject GetTemplatePrefabWithName(string inName)
	{
		this.InitDict();
		HUDTemplateItem templateItemWithName = this.GetTemplateItemWithName(inName);
		if (templateItemWithName == null)
		{
			Debug.LogError("TemplateItem " + inName + " Not found In GetTemplateWithName");
			return null;
		}
		return templateItemWithName.templatePrefab;
	}

	public HUDSceneItem GetSceneItemWithName(string inName)
	{
		this.InitDict();
		if (!this.sceneItemDict.ContainsKey(inName))
		{
			Debug.LogError("SceneItem " + inName + " Not found");
			return null;
		}
		return this.sceneItemDict[inName];
	}

	public GameObject GetSceneItemPrefabWithName(string inName)
	{
		this.InitDict();
		HUDSceneItem sceneItemWithName = this.GetSceneItemWithName(inName);
		if (sceneItemWithName == null)
		{
			Debug.LogError("SceneItem " + inName + " Not found In GetSceneItemWithName");
			return null;
		}
		return sceneItemWithName.scenePrefab;
	}

	/// <summary>
	/// Does nothing when no hidesUI popup is active.
	/// </summary>
	public void HideActivePopup()
	{
		if (this._activePopup != null)
		{
			this._activePopup.Hide();
			this.ClearActivePopup(true);
		}
	}

	/// <summary>
	/// Re-shows every entry in modalPopups, which restores any that ShowPopup hid, then forgets the
	/// active popup and its item.
	/// </summary>
	public void ClearActivePopup(bool inHideUI = true)
	{
		Popup[] array = this.modalPopups;
		for (int i = 0; i < array.Length; i++)
		{
			Popup popup = array[i];
			if (popup is HUD_Buttons)
			{
				popup.Show();
			}
			else
			{
				popup.Show();
			}
		}
		
		this._activePopup = null;
		this.activePopupItem = null;
	}

	/// <summary>
	/// Returns the prefab that was shown, the already active prefab when the request is absorbed,
	/// or null when the request is refused or the name is unknown.
	/// </summary>
	public Popup ShowPopup(string inName, bool fromDrillDown = false, bool inIsSplash = false)
	{
		// The bunny mode bar is refused until the whole tutorial is complete and the player is in
		// their own den.
		if (inName == "ModeBar_Bunnies" && (!MonoSingleton<TutorialManager>.instance.IsEntireTutorialCompleted() || !UserControl.IsMyDen))
		{
			return null;
		}
		
		HUDPopupItem popupItemWithName = this.GetPopupItemWithName(inName);
		// While the Food mode bar is active and its object still carries an iTween component, a
		// request for the Seed mode bar returns the Food popup and changes nothing.
		if (this.activePopupItem != null && popupItemWithName != null && popupItemWithName.name == "ModeBar_Seed" && this.activePopupItem.name == "ModeBar_Food" && this.activePopupItem.popupPrefab.gameObject.GetComponent<iTween>())
		{
			return this.activePopupItem.popupPrefab;
		}
		
		// Showing the item that is already active returns early, so analytics, layering and Show
		// are not repeated.
		if (popupItemWithName != null && popupItemWithName == this.activePopupItem)
		{
			return this.activePopupItem.popupPrefab;
		}
		
		if (popupItemWithName == null)
		{
			Debug.LogError("PopupItem " + inName + " Not found In ShowPopup");
			return null;
		}
		
		// A prefab that is already shown is hidden first, so the Show call at the end starts it
		// again.
		if (popupItemWithName.popupPrefab.shown)
		{
			popupItemWithName.popupPrefab.Hide();
		}
		
		// hidesUI items become the single active popup and the previous one is hidden. Other items
		// overlay it without touching _activePopup, and their hasModalBackdrop mirrors
		// useModalBackdrop.
		if (popupItemWithName.hidesUI)
		{
			if (this._activePopup != null)
			{
				this._activePopup.Hide();
			}
			
			this._activePopup = popupItemWithName.popupPrefab;
			this.activePopupItem = popupItemWithName;
			popupItemWithName.popupPrefab.isManaged = true;
			popupItemWithName.popupPrefab.managerOption = popupItemWithName.option;
			
			if (popupItemWithName.useModalBackdrop)
			{
				
			}
			else
			{
				// Without a modal backdrop, every modal popup is hidden until ClearActivePopup
				// shows them again.
				Popup[] array = this.modalPopups;
				for (int i = 0; i < array.Length; i++)
				{
					Popup popup = array[i];
					popup.Hide();
				}
			}
		}
		else
		{
			if (popupItemWithName.useModalBackdrop)
			{
				popupItemWithName.popupPrefab.hasModalBackdrop = true;
			}
			else
			{
				popupItemWithName.popupPrefab.hasModalBackdrop = false;
			}
			
			popupItemWithName.popupPrefab.isManaged = false;
			popupItemWithName.popupPrefab.managerOption = popupItemWithName.option;
		}
		
		// Every popup except the listed overlay-style ones deselects the zone's current touchable.
		// This needs the Zone to exist and be initialised.
		if (Zone.instance != null && Zone.initted && inName != "Bunny_Description" && inName != "Bunny_Name" && inName != "YesNo_Dialog" && inName != "Debug" && inName != "Tutorial_Dialog" && inName != "Quest_Complete" && inName != "Level_Up" && inName != "Gift" && inName != "Bunny_Card" && inName != "Upsell")
		{
			Zone.instance.SelectTouchable(null);
		}
		
		// Maps popup names to analytics page paths; unlisted names keep the empty string and are
		// not tracked.
		string pageURI = string.Empty;
		
		if (inName != null)
		{
			if (inName == "Shop")
			{
				pageURI = "/store";
			}
			else if (inName == "Bunny_Card")
			{
				pageURI = "/bunnyCard";
			}
			else if (inName == "ModeBar_Bunnies")
			{
				pageURI = "/inv#bunnies";
			}
			else if (inName == "ModeBar_Food")
			{
				pageURI = "/inv#food";
			}
			else if (inName == "ModeBar_Seed")
			{
				pageURI = "/farm#seeds";
			}
			else if (inName == "ModeBar_Digging")
			{
				pageURI = "/digFill#dig";
			}
			else if (inName == "ModeBar_Filling")
			{
				pageURI = "/digFill#fill";
			}
			else if (inName == "ModeBar_Dig")
			{
				pageURI = "/digFill";
			}
			else if (inName == "ModeBar_Paint")
			{
				pageURI = "/decorate";
			}
		}
		
		if (pageURI != string.Empty)
		{
			// Opening the Dig or Paint bar directly pushes a modal and tracks its page. Reaching
			// it by drill-down only pops one, so ShowPopup("ModeBar_Dig", true) calls popModal and
			// nothing else.
			if (inName == "ModeBar_Dig" || inName == "ModeBar_Paint")
			{
				if (!fromDrillDown)
				{
					AnalyticsControl.pushModal();
					AnalyticsControl.trackModal(pageURI, false);
				}
				else
				{
					AnalyticsControl.popModal();
				}
			}
			else
			{
				AnalyticsControl.pushModal();
				AnalyticsControl.trackModal(pageURI, false);
			}
		}
		
		// A splash show moves the popup and its children to the HUDSplash layer; a normal show
		// moves them to HUD. Each move happens only when the root's layer differs, which avoids
		// walking the children on every show.
		if (inIsSplash && popupItemWithName.popupPrefab.gameObject.layer != LayerMask.NameToLayer("HUDSplash"))
		{
			popupItemWithName.popupPrefab.transform.SetAllChildLayers(LayerMask.NameToLayer("HUDSplash"));
		}
		else
		{
			if (!inIsSplash)
			{
				if (popupItemWithName.popupPrefab.gameObject.layer != LayerMask.NameToLayer("HUD"))
				{
					popupItemWithName.popupPrefab.transform.SetAllChildLayers(LayerMask.NameToLayer("HUD"));
				}
			}
		}
		
		if (inIsSplash)
		{
			popupItemWithName.popupPrefab.usesTouchLayerName = "HUDSplashOnly";
		}
		else
		{
			popupItemWithName.popupPrefab.usesTouchLayerName = "HUD";
		}
		
		// When a UGUI object is assigned, that object is activated instead of calling Show on the
		// prefab, yet the prefab is still returned.
		if (popupItemWithName.UGUI_Popup == null)
		{
			popupItemWithName.popupPrefab.Show();
		}
		else
		{
			popupItemWithName.UGUI_Popup.SetActive(true);
		}
		
		return popupItemWithName.popupPrefab;
	}

	public void HideModalBackdrop()
	{
		
	}

	/// <summary>
	/// Parses "Command:Name" strings, so "Show:Shop" opens the Shop popup, "Hide" hides the active
	/// popup and "Go" goes home. Other commands are ignored. "Show" with no name passes an empty
	/// name, which logs not found and shows nothing.
	/// </summary>
	public override void ButtonRelease(string inLine)
	{
		string[] parts = inLine.Split(new char[]
		{
			':'
		});
		string command = parts[0];
		string inName = string.Empty;
		if (parts.Length > 1)
		{
			inName = parts[1];
		}
		if (command != null)
		{
			if (!(command == "Show"))
			{
				if (!(command == "Hide"))
				{
					if (command == "Go")
					{
						SceneControl.GoHome();
					}
				}
				else
				{
					this.HideActivePopup();
				}
			}
			else
			{
				this.ShowPopup(inName, false, false);
			}
		}
	}

	public void ShowOkPopupLocalized(string titleTextId, string bodyTextId, string buttonTextId, Action okReleasedCallback)
	{
		this.ShowOkPopup(LocalizationData.GetString(titleTextId), LocalizationData.GetString(bodyTextId), LocalizationData.GetString(buttonTextId), okReleasedCallback);
	}

	/// <summary>
	/// Turns literal backslash-n pairs in the body into real line breaks. The dialog closes when OK
	/// is released and then runs the callback. It is placed on the splash layer whenever the splash
	/// screen is showing.
	/// </summary>
	public void ShowOkPopup(string titleText, string bodyText, string buttonText, Action okReleasedCallback)
	{
		Popup_OK_Dialog popup_OK_Dialog = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");
		popup_OK_Dialog.titleLabel.text = titleText;
		popup_OK_Dialog.dialogText = bodyText.Replace("\\n", "\n");
		popup_OK_Dialog.SetButtonText(buttonText);
		popup_OK_Dialog.isSequential = false;
		popup_OK_Dialog.closeOnOkReleased = true;
		popup_OK_Dialog.okReleasedCallBack = okReleasedCallback;
		HUDManager.instance.ShowPopup("OK_Dialog", false, MonoSingletonNoCreate<SplashScreen>.instance.IsShown());
	}

	/// <summary>
	/// Always shown on the splash layer; the body text is used as given, without the newline
	/// conversion done by ShowOkPopup.
	/// </summary>
	public void ShowSplashNoButtonPopup(string titleText, string bodyText)
	{
		Popup_OK_Dialog popup_OK_Dialog = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("No_Button_Dialog");
		popup_OK_Dialog.titleLabel.text = titleText;
		popup_OK_Dialog.dialogText = bodyText;
		popup_OK_Dialog.isSequential = false;
		popup_OK_Dialog.closeOnOkReleased = true;
		HUDManager.instance.ShowPopup("No_Button_Dialog", false, true);
	}
}

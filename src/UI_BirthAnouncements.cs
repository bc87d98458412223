/*
 * Drives a birth-announcement panel. Start builds one toggle per species that has an announcement
 * name, then syncs the language toggles. OnBunnyToggle records the selected species, label and
 * index. ShowAnnoucement looks up the bunny item for that species and gender, posts it through the
 * Facebook control, points the HTML popup's close callback at IncrementBithAnnoucement and hides
 * the panel. That callback steps gender, language or species, reselects a toggle and in auto mode
 * schedules the next post; Close clears the callback and any pending invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_BirthAnouncements : MonoBehaviour
{
	public Toggle toggleFemale;

	public Text currentBunny;

	public ToggleGroup bunnyGroup;

	public int currentBunnyIndex;

	public Toggle[] languages;

	public LocalizationData localization;

	public Toggle auto;

	public float autoTime;

	public Toggle toggleIncrementLanguage;

	public Toggle toggleIncrementGender;

	public GameObject togglePrefab;

	public BreedSpeciesDef currentDef;

	public Toggle currentToggle;

	/// <summary>
	/// Set from the layout group's spacing in initBunnyToggles and used as the height of each row.
	/// </summary>
	private float textHeight;

	private void Start()
	{
		initBunnyToggles();
		SetLanguageToggles();
	}

	private void initBunnyToggles()
	{
		bool isFirstShown = true;
		int shownCount = 0;
		// Species whose birthAnnouncementName is "-1" get no toggle, so index counts only shown
		// species, in the order they are parented under bunnyGroup.
		foreach (BreedSpeciesDef speciesDef in BreedData.instance.speciesDefs)
		{
			Debug.Log("Birth Announcement Name: " + speciesDef.birthAnnouncementName);
			if (speciesDef.birthAnnouncementName != "-1")
			{
				GameObject toggleObject = Object.Instantiate(togglePrefab);
				toggleObject.transform.parent = bunnyGroup.gameObject.transform;
				toggleObject.name = speciesDef.birthAnnouncementName;
				Text label = toggleObject.GetComponentInChildren<Text>();
				label.text = speciesDef.birthAnnouncementName;
				toggleObject.name = label.text;
				ToggleBirthAnnouncement announcementToggle = toggleObject.GetComponent<ToggleBirthAnnouncement>();
				announcementToggle.uiBirthAnnouncement = this;
				announcementToggle.def = speciesDef;
				announcementToggle.index = shownCount;
				shownCount++;
				Toggle toggle = toggleObject.GetComponent<Toggle>();
				toggle.group = bunnyGroup;
				toggle.isOn = false;
				// Only the first shown toggle starts on, which gives the group an initial
				// selection.
				if (isFirstShown)
				{
					toggle.isOn = true;
				}
				isFirstShown = false;
			}
		}
		RectTransform groupRect = bunnyGroup.gameObject.GetComponent<RectTransform>();
		textHeight = bunnyGroup.gameObject.GetComponent<VerticalLayoutGroup>().spacing;
		// Panel height is rows times spacing; for example, 6 shown species with spacing 40 give
		// 240, while the width stays at 718.
		float panelHeight = (float)shownCount * textHeight;
		groupRect.sizeDelta = new Vector2(718f, panelHeight);
	}

	public void OnBunnyToggle(ToggleBirthAnnouncement tb)
	{
		// Ignoring calls while the toggle is off keeps a deselected toggle from overwriting the
		// current selection.
		if (tb.toggle.isOn)
		{
			currentDef = tb.def;
			currentBunny.text = tb.def.birthAnnouncementName;
			currentBunnyIndex = tb.index;
		}
	}

	public void ShowAnnoucement()
	{
		// The gender code is 0 when the female toggle is off and 1 when it is on, and it goes to
		// the item lookup with the species defID.
		int genderCode = 0;
		if (toggleFemale.isOn)
		{
			genderCode = 1;
		}
		print("Show Annoucement: " + currentBunny.text + "_" + genderCode);
		BreedSpeciesDef breedSpeciesDef = currentDef;
		InventoryItemDef bunnyItemDefWithSpeciesID = MonoSingleton<ItemData>.instance.GetBunnyItemDefWithSpeciesID(breedSpeciesDef.defID, genderCode);
		FacebookControl.instance.PostBirthAnnoucement(breedSpeciesDef, bunnyItemDefWithSpeciesID);
		Popup_HTML popup_HTML = (Popup_HTML)HUDManager.instance.GetPopupPrefabWithName("HTML");
		// Closing the HTML popup then advances to the next announcement; Close sets this back to
		// null.
		popup_HTML.CloseMeCallback = IncrementBithAnnoucement;
		base.gameObject.SetActive(value: false);
	}

	public void IncrementBithAnnoucement()
	{
		// lastIndex is the last valid child index; past it the index wraps to 0.
		int lastIndex = bunnyGroup.gameObject.transform.GetChildCount() - 1;
		// With gender stepping on, a male announcement is followed by the female one for the same
		// species and language; after the female one it resets to male and moves on the language
		// or the species.
		if (toggleIncrementGender.isOn)
		{
			if (toggleFemale.isOn)
			{
				toggleFemale.isOn = false;
				if (toggleIncrementLanguage.isOn)
				{
					// Portuguese is last in the language cycle, so at Portuguese the species
					// advances while the language wraps to English; for example, index 2 in
					// Portuguese becomes index 3 in English.
					if (localization.currentLanguage == SystemLanguage.Portuguese)
					{
						currentBunnyIndex = ((currentBunnyIndex < lastIndex) ? (currentBunnyIndex + 1) : 0);
					}
					IncrementLanguage();
				}
				else
				{
					currentBunnyIndex = ((currentBunnyIndex < lastIndex) ? (currentBunnyIndex + 1) : 0);
				}
			}
			else
			{
				toggleFemale.isOn = true;
			}
		}
		else if (toggleIncrementLanguage.isOn)
		{
			if (localization.currentLanguage == SystemLanguage.Portuguese)
			{
				currentBunnyIndex = ((currentBunnyIndex < lastIndex) ? (currentBunnyIndex + 1) : 0);
			}
			IncrementLanguage();
		}
		else
		{
			currentBunnyIndex = ((currentBunnyIndex < lastIndex) ? (currentBunnyIndex + 1) : 0);
		}
		base.gameObject.SetActive(value: true);
		// Turning on the toggle at the new index selects that species in the group.
		bunnyGroup.gameObject.transform.GetChild(currentBunnyIndex).gameObject.GetComponent<Toggle>().isOn = true;
		SetLanguageToggles();
		if (auto.isOn)
		{
			// Auto mode calls ShowAnnoucement again after autoTime seconds, so the cycle continues
			// without input.
			Invoke("ShowAnnoucement", autoTime);
		}
	}

	private void IncrementLanguage()
	{
		// Steps through English, French, German, Spanish and Portuguese, then back to English; any
		// other language is left unchanged.
		switch (localization.currentLanguage)
		{
		case SystemLanguage.English:
			localization.currentLanguage = SystemLanguage.French;
			break;
		case SystemLanguage.French:
			localization.currentLanguage = SystemLanguage.German;
			break;
		case SystemLanguage.German:
			localization.currentLanguage = SystemLanguage.Spanish;
			break;
		case SystemLanguage.Spanish:
			localization.currentLanguage = SystemLanguage.Portuguese;
			break;
		case SystemLanguage.Portuguese:
			localization.currentLanguage = SystemLanguage.English;
			break;
		}
	}

	private void SetLanguageToggles()
	{
		// Indexes 0 to 4 of languages follow the same order as IncrementLanguage; any other
		// language turns no toggle on.
		switch (localization.currentLanguage)
		{
		case SystemLanguage.English:
			languages[0].isOn = true;
			break;
		case SystemLanguage.French:
			languages[1].isOn = true;
			break;
		case SystemLanguage.German:
			languages[2].isOn = true;
			break;
		case SystemLanguage.Spanish:
			languages[3].isOn = true;
			break;
		case SystemLanguage.Portuguese:
			languages[4].isOn = true;
			break;
		}
	}

	public void SetLocalizationLanguage(int index)
	{
		// Sets the shared LocalizationData instance rather than the localization field; indexes
		// outside 0 to 4 change nothing.
		switch (index)
		{
		case 0:
			LocalizationData.instance.currentLanguage = SystemLanguage.English;
			break;
		case 1:
			LocalizationData.instance.currentLanguage = SystemLanguage.French;
			break;
		case 2:
			LocalizationData.instance.currentLanguage = SystemLanguage.German;
			break;
		case 3:
			LocalizationData.instance.currentLanguage = SystemLanguage.Spanish;
			break;
		case 4:
			LocalizationData.instance.currentLanguage = SystemLanguage.Portuguese;
			break;
		}
	}

	public void Close()
	{
		base.gameObject.SetActive(value: false);
		Popup_HTML popup_HTML = (Popup_HTML)HUDManager.instance.GetPopupPrefabWithName("HTML");
		popup_HTML.CloseMeCallback = null;
		// Drops a pending auto ShowAnnoucement so that no queued announcement is posted after
		// closing.
		CancelInvoke();
	}
}

// The pet popups' prefab parts (3_Core HUD): a tapped pet's actions (rename, info card, put away,
// sell), the card with next and previous, the name entry, the pets bar (ModeBar_Bunnies: the pets
// in the inventory, opened by the right bar's pet button) and the den's active pets list (opened by
// a button beside it); a dance floor's breeding popups, the birth popup and the debug popup's birth
// announcement panel; each button apart from the others of its popup.
using UnityEngine;

public static partial class Scenes
{
	static void PetPopups(HUDManager hudManager)
	{
		Popup_Bunny_Actions actions = (Popup_Bunny_Actions)hudManager.popupList.Find(p => p.name == "Object_Bunny").popupPrefab;
		TapButton(Placeholders.Blank<Button>(actions.gameObject, "buttonName"), "EditName", -300f, 200f).closesParent = false;
		TapButton(Placeholders.Blank<Button>(actions.gameObject, "buttonCard"), "Show:Bunny_Card", 0f, 200f).targetResponder = hudManager;
		TapButton(actions.descriptionButton, "Description", 300f, 200f).closesParent = false;
		TapButton(actions.putAwayButton, "ReturnToInventory", -300f, -200f);
		TapButton(actions.sellButton, "Sell", 300f, -200f).closesParent = false;
		foreach (TextureLoader icon in new[] { actions.iconLoader, actions.iconHabitatLoader }) icon.gameObject.AddComponent<Renderer>();

		Popup_Bunny_Card card = (Popup_Bunny_Card)hudManager.popupList.Find(p => p.name == "Bunny_Card").popupPrefab;
		TapButton(Placeholders.Blank<Button>(card.gameObject, "buttonPrev"), "PrevBunny", -300f, 300f).closesParent = false;
		TapButton(Placeholders.Blank<Button>(card.gameObject, "buttonNext"), "NextBunny", 300f, 300f).closesParent = false;
		TapButton(card.buttonNameEdit, "EditName", 0f, 300f).closesParent = false;
		TapButton(card.descriptionButton, "Description", 0f, 100f).closesParent = false;
		TapButton(card.putAwayButton, "ReturnToInventory", -300f, -300f);
		TapButton(card.sellButton, "Sell", 0f, -300f).closesParent = false;
		TapButton(Placeholders.Blank<Button>(card.gameObject, "buttonClose"), "Hide", 300f, -300f);
		card.iconHabitatLoader.gameObject.AddComponent<Renderer>();
		// The pet's preview: the viewport's box on the card, its camera under a base that follows the pet.
		card.viewportCam.gameObject.AddComponent<BoxCollider>().size = new Vector3(300f, 300f, 10f);
		card.viewportCam.baseTransform = new GameObject("viewportBase").transform;
		card.viewportCam.cam = Placeholders.Blank<Camera>(card.viewportCam.baseTransform.gameObject, "viewportCamera");
		card.viewportCam.cam.enabled = false;

		// The name entry, the species text and the sell question show over the card, which keeps its pet.
		foreach (string name in new[] { "Bunny_Name", "Bunny_Description", "YesNo_Dialog" })
			hudManager.popupList.Find(p => p.name == name).hidesUI = false;
		// The buttons of the popups that follow a pet stand in front of the HUD's bars they may come over.
		foreach (Popup popup in new Popup[] { actions, card })
			foreach (Button button in popup.GetComponentsInChildren<Button>(true)) button.transform.localPosition += Vector3.back * 5f;
		Popup_Bunny_Name rename = (Popup_Bunny_Name)hudManager.popupList.Find(p => p.name == "Bunny_Name").popupPrefab;
		rename.nameField.gameObject.AddComponent<BoxCollider>();

		InventoryModeBar(hudManager, "ModeBar_Bunnies", "Bunny", "4494", InventoryType.Bunny);
		TapButton(hudManager.rightButtons.bunnyBtn, "Show:ModeBar_Bunnies", 400f, 200f).targetResponder = hudManager;
		hudManager.rightButtons.bunnyBtn.closesParent = false;

		Popup_ActiveBunnies active = (Popup_ActiveBunnies)hudManager.popupList.Find(p => p.name == "ActiveBunnies").popupPrefab;
		active.buttons = active.scroller.buttonsGroup.gameObject;
		// The den's pets group is a scene object the list finds by its tag, not a part of the popup.
		Object.Destroy(active.activeBunniesInScene);
		active.activeBunniesInScene = null;
		active.scroller.transform.localPosition = Vector3.zero;
		TapButton(active.close, "Hide", 0f, -300f);
		Button activeButton = TapButton(Placeholders.Blank<Button>(hudManager.rightButtons.gameObject, "activeBunniesBtn"), "Show:ModeBar_Bunnies", 400f, 400f);
		activeButton.targetResponder = active;
		activeButton.closesParent = false;
		Button_Inventory listButton = active.buttonTemplate.GetComponent<Button_Inventory>();
		if (listButton.iconQuad.GetComponent<Renderer>() == null) listButton.iconQuad.AddComponent<Renderer>();
		// Its box is the button's own, one cell of the list wide.
		Object.DestroyImmediate(listButton.boxCollider.gameObject);
		listButton.boxCollider = listButton.GetComponent<BoxCollider>();
		listButton.boxCollider.size = new Vector3(140f, 140f, 10f);
		BreedPopups(hudManager);
	}

	/// <summary>A dance floor's popups: the possible offspring (six places, an icon, a name and a rare mark each) with the
	/// price and the start button; the time left with finish-now; the birth with its close and share buttons.</summary>
	static void BreedPopups(HUDManager hudManager)
	{
		Popup_Breed_Start start = (Popup_Breed_Start)hudManager.popupList.Find(p => p.name == "Object_BreedStart").popupPrefab;
		start.possibleGroups = new GameObject[6];
		start.possibleRareIcons = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			start.possibleGroups[i] = Placeholders.Blank<GameObject>(start.gameObject, "possible" + i);
			start.possibleGroups[i].transform.localPosition = new Vector3(-250f + 100f * i, 100f, 0f);
			start.possibleGroups[i].AddComponent<Renderer>();
			start.possibleGroups[i].AddComponent<TextureLoader>();
			start.labelName.Add(Placeholders.Blank<TextMesh>(start.possibleGroups[i], "labelName"));
			start.possibleRareIcons[i] = Placeholders.Blank<GameObject>(start.possibleGroups[i], "iconRare");
		}
		TapButton(start.buttonBreed, "BreedStart", 0f, -200f).closesParent = false;

		Popup_Breeding breeding = (Popup_Breeding)hudManager.popupList.Find(p => p.name == "Object_Breeding").popupPrefab;
		TapButton(breeding.buttonFinishNow, "FinishNowConfirmation", 0f, -200f).closesParent = false;
		foreach (Popup popup in new Popup[] { start, breeding })
			foreach (Button button in popup.GetComponentsInChildren<Button>(true)) button.transform.localPosition += Vector3.back * 5f;

		Popup_Bunny_Birth birth = (Popup_Bunny_Birth)hudManager.popupList.Find(p => p.name == "Bunny_Birth").popupPrefab;
		TapButton(birth.buttonClose.AddComponent<Button>(), "Hide", 200f, -250f);
		TapButton(birth.buttonFB.AddComponent<Button>(), "FBShare", -200f, -250f).closesParent = false;
		birth.iconLoader.gameObject.AddComponent<Renderer>();
		// The offspring shown: a silhouette until a species is first born (HUD settings as the debug popup toggles them).
		hudManager.useSilhouette = true;
		hudManager.showAllBreeingSilhouettes = true;
		if (!Game.showParts.Contains(ShowOffspring)) Game.showParts.Add(ShowOffspring);
		BirthAnnouncements(hudManager);
	}

	/// <summary>The debug popup's birth announcement panel (a UI canvas of its own, hidden until the debug popup shows it): a toggle for
	/// each species from its prefab, the gender, language, step and auto toggles, and the chosen species' name.</summary>
	static void BirthAnnouncements(HUDManager hudManager)
	{
		Popup_Debug debug = (Popup_Debug)hudManager.popupList.Find(p => p.name == "Debug").popupPrefab;
		Object.DestroyImmediate(debug.birthAnnoucementUI);
		GameObject canvas = new GameObject("UI_BirthAnouncements");
		canvas.SetActive(false);
		canvas.transform.parent = hudManager.transform;
		UI_BirthAnouncements ui = canvas.AddComponent<UI_BirthAnouncements>();
		ui.currentBunny = Placeholders.Blank<UnityEngine.UI.Text>(canvas, "currentBunny");
		ui.bunnyGroup = Placeholders.Blank<UnityEngine.UI.ToggleGroup>(canvas, "bunnyGroup");
		ui.bunnyGroup.gameObject.AddComponent<UnityEngine.UI.VerticalLayoutGroup>().spacing = 40f;
		ui.bunnyGroup.gameObject.AddComponent<RectTransform>();
		ui.toggleFemale = Placeholders.Blank<UnityEngine.UI.Toggle>(canvas, "toggleFemale");
		ui.auto = Placeholders.Blank<UnityEngine.UI.Toggle>(canvas, "auto");
		ui.toggleIncrementLanguage = Placeholders.Blank<UnityEngine.UI.Toggle>(canvas, "toggleIncrementLanguage");
		ui.toggleIncrementGender = Placeholders.Blank<UnityEngine.UI.Toggle>(canvas, "toggleIncrementGender");
		ui.languages = Placeholders.Children<UnityEngine.UI.Toggle>(canvas, "language", 5);
		ui.localization = LocalizationData.instance;
		ui.togglePrefab = Asset("BirthAnnouncementToggle", t =>
		{
			ToggleBirthAnnouncement toggle = t.AddComponent<ToggleBirthAnnouncement>();
			toggle.toggle = t.AddComponent<UnityEngine.UI.Toggle>();
			Placeholders.Blank<UnityEngine.UI.Text>(t, "Label");
		});
		debug.birthAnnoucementUI = canvas;
	}

	/// <summary>For `show`: the possible offspring of a dance floor, each with the icon it shows.</summary>
	static void ShowOffspring(System.Text.StringBuilder sb)
	{
		if (HUDManager.instance == null) return;
		Popup_Breed_Start start = (Popup_Breed_Start)HUDManager.instance.GetPopupPrefabWithName("Object_BreedStart");
		if (!start.shown) return;
		for (int i = 0; i < start.possibleGroups.Length; i++)
			if (start.possibleGroups[i].activeSelf)
				sb.Append("breed: offspring ").Append(start.labelName[i].text).Append(" icon ").Append(start.possibleGroups[i].GetComponent<TextureLoader>().textureName)
					.Append(start.possibleRareIcons[i].activeSelf ? " rare" : "").Append('\n');
	}
}

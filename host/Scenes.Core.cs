// 3_Core (additive, kept for the session): CoreSceneControl, the cameras, InputManager with its
// touch layers, the HUD with every popup the code names, the chart holders, the prefab and material
// managers (the splash screen is 2_Control's; the tutorial is the den's: host/Scenes.Main.cs).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterCoreScene()
	{
		EngineHost.RegisterScene(SceneControl.GetSceneName(TTScene.Core), Core);
		if (!Game.showParts.Contains(ShowPopups)) Game.showParts.Add(ShowPopups);
	}

	/// <summary>For `show`: each popup of the HUD that is shown.</summary>
	static void ShowPopups(System.Text.StringBuilder sb)
	{
		if (HUDManager.instance == null) return;
		foreach (HUDPopupItem item in HUDManager.instance.popupList) // a popup shown under several names: the name of its option
			if (item.popupPrefab != null && item.popupPrefab.shown && item.option == item.popupPrefab.managerOption) sb.Append("popup: ").Append(item.name).Append('\n');
	}

	/// <summary>The world prefabs (bunnies, furniture, plants, eggs, bugs) in their groups: host/Scenes.Main.cs.</summary>
	static partial void FillWorldPrefabs(PrefabManager prefabManager);

	/// <summary>Every popup the code shows or looks up by name, with its Popup class.</summary>
	static readonly string[,] PopupTypes =
	{
		{ "MM_New_User_First_Start", "Popup_New_User" }, { "MM_Existing_User", "Popup_Existing_User" },
		{ "MM_Switch_User", "Popup_Switch_Accounts" }, { "MM_Confirm_Account", "Popup_Confirm_Account" },
		{ "MM_Error_No_Account", "Popup_Error_No_Account" }, { "MM_Notice_LogOut", "Popup_Notice_LogOut" },
		{ "OK_Dialog", "Popup_OK_Dialog" }, { "No_Button_Dialog", "Popup_OK_Dialog" }, { "No_OK_Dialog", "Popup_OK_Dialog" },
		{ "Warning", "Popup_OK_Dialog" }, { "YesNo_Dialog", "Popup_YesNo_Dialog" },
		{ "Tutorial_Dialog", "Popup_Tutorial_Dialog" }, { "Tutorial_Dialog_No_Ok", "Popup_Tutorial_Dialog_No_Ok" },
		{ "Loading_Spiral", "Popup" }, { "Debug", "Popup_Debug" }, { "HTML", "Popup_HTML" }, { "Screenshot", "Popup_Screenshot" },
		{ "Settings_Account_Android", "Popup_Settings_Account" }, { "Settings", "Popup_Settings" }, { "Feedback", "Popup_Feedback" },
		{ "Object_PlantPatch", "Popup_PlantPatch_Edit" }, { "Object_Bunny", "Popup_Bunny_Actions" },
		{ "Object_Furniture", "Popup_Furniture_Edit" }, { "Object_FurnitureInteracting", "Popup_Furniture_Interacting" },
		{ "Object_BreedStart", "Popup_Breed_Start" }, { "Object_Breeding", "Popup_Breeding" },
		{ "ModeBar_Bunnies", "Popup_ModeBar_Inventory" }, { "ActiveBunnies", "Popup_ActiveBunnies" }, { "ModeBar_Food", "Popup_ModeBar_Inventory" },
		{ "ModeBar_Seed", "Popup_ModeBar_Inventory" }, { "ModeBar_Furniture", "Popup_ModeBar_Inventory" },
		{ "ModeBar_Digging", "Popup_ModeBar_Digging" }, { "ModeBar_Filling", "Popup_ModeBar_Filling" },
		{ "ModeBar_Dig", "Popup_ModeBar_Dig" }, { "ModeBar_Paint", "Popup_ModeBar_Paint" },
		{ "ModeBar_Wallpaper", "Popup_ModeBar_Inventory" }, { "ModeBar_Floors", "Popup_ModeBar_Inventory" }, { "ModeBar_Pipes", "Popup_ModeBar_Inventory" },
		{ "Bunny_Card", "Popup_Bunny_Card" }, { "Bunny_Birth", "Popup_Bunny_Birth" }, { "Bunny_Name", "Popup_Bunny_Name" },
		{ "Bunny_Description", "Popup_Description" }, { "Level_Up", "Popup_Level_Up" }, { "Quest_Complete", "Popup_Quest_Complete" },
		{ "Quest_Log", "Popup_Quest_Items" }, { "Bug_Log", "Popup_Bugs" }, { "Daily_Bonus", "Popup_Daily_Bonus" },
		{ "Gift", "Popup_Gift" }, { "Gift_From_Friend", "Popup_Gift_From_Friend" },
		{ "Buddy_List", "Popup_Buddy_Items" }, { "Buddy_List_Offline", "Popup_Buddy_Items" },
		{ "Star_Gift_To_Share", "Popup_Star_Gift_To_Share" }, { "Star_Reward", "Popup_Star_Gift_To_Share" },
		{ "Shop", "Popup_Store_Categories" }, { "ShopCategory", "Popup_Store_Category" }, { "Store_Buy_Item", "Popup_Store_Buy_Item" },
		{ "Generic_Dialog", "Popup_Description" },
	};

	/// <summary>The button prefabs the list popups copy or spawn: popup class, its template field, the button class.</summary>
	static readonly string[,] PopupTemplates =
	{
		{ "Popup_Quest_Items", "buttonTemplate", "Button_QuestItem" }, { "Popup_ActiveBunnies", "buttonTemplate", "Button_Inventory" },
		{ "Popup_ModeBar_Inventory", "buttonTemplate", "Button_Inventory" }, { "Popup_Buddy_Items", "buttonTemplate", "Button_BuddyItem" },
		{ "Popup_Bugs", "buttonTemplate", "Button_BugItem" }, { "Popup_Store_Category", "buttonTemplate", "Button_Store" },
		{ "Popup_Switch_Accounts", "buttonTemplate", "Button_SwitchUserItem" }, { "Popup_Level_Up", "buttonTemplate", "Button_LevelUpItem" },
		{ "Popup_Level_Up", "buttonStarTemplate", "Button_LevelUpItemStar" }, { "Popup_Daily_Bonus", "dailyBonusItemTemplate", "Button_Daily_Bonus_Item" },
	};

	public static void Core()
	{
		int hudLayer = LayerMask.NameToLayer("HUD");
		GameObject root = new GameObject("CoreSceneControl");
		CoreSceneControl control = root.AddComponent<CoreSceneControl>();
		List<MonoSingletonNoCreateMB> singletons = new List<MonoSingletonNoCreateMB>();

		// The HUD camera (HUDCamera sets its layers and size); the world's camera is the main scene's.
		GameObject hudCamObject = new GameObject("HUDCamera");
		Camera hudCam = hudCamObject.AddComponent<Camera>();
		hudCam.orthographic = true;
		hudCam.depth = 10f;
		hudCamObject.transform.parent = root.transform;
		hudCamObject.transform.position = new Vector3(0f, 0f, -100f);
		hudCamObject.SetActive(false);
		HUDCamera hudCamera = hudCamObject.AddComponent<HUDCamera>();
		hudCamera.myCam = hudCam;
		hudCamObject.SetActive(true);
		singletons.Add(hudCamera);

		// Input: the touch layer sets and the layer defs, in priority order.
		InputManager input = new GameObject("InputManager").AddComponent<InputManager>();
		input.hud_Camera = hudCam;
		int touchable = LayerMask.NameToLayer("Touchable");
		input.touchableLayerDefs = new List<TouchableLayerDef>
		{
			LayerDef("HUDSplashOnly", LayerMask.NameToLayer("HUDSplash")),
			LayerDef("HUD", hudLayer),
			LayerDef("HUDLower", hudLayer, touchable),
			LayerDef("WorldUI", touchable),
			LayerDef("Collectible", touchable),
			LayerDef("World", 0, touchable),
		};
		input.touchLayerSets = new List<TouchLayerSet>
		{
			new TouchLayerSet { name = "Normal", layerNames = new[] { "HUDSplashOnly", "HUD", "HUDLower", "WorldUI", "Collectible", "World" } },
			new TouchLayerSet { name = "HUDOnly", layerNames = new[] { "HUDSplashOnly", "HUD", "HUDLower" } },
			new TouchLayerSet { name = "HUDSplashOnly", layerNames = new[] { "HUDSplashOnly" } },
		};
		Placeholders.Fill(input, "main_Camera");
		singletons.Add(input);

		// The chart holders.
		singletons.Add(Singleton<ItemData>());
		QuestData quests = new GameObject("QuestData").AddComponent<QuestData>();
		quests.csvQuestChart = Resources.Load("Charts/Quests") as TextAsset;
		quests.csvGiftChart = Resources.Load("Charts/GiftChart") as TextAsset;
		quests.csvPlayerQuestsChart = Resources.Load("Charts/PlayerQuestChart") as TextAsset;
		singletons.Add(quests);
		WorldData world = new GameObject("WorldData").AddComponent<WorldData>();
		world.csvWorldChart = Resources.Load("Charts/WorldChart") as TextAsset;
		world.transform.parent = root.transform;
		Singleton<BreedData>().transform.parent = root.transform;
		singletons.Add(Singleton<BugData>());
		singletons.Add(Singleton<LocalizationData>());
		// The player's level chart and the store, loaded here and read for the whole session.
		singletons.Add(Singleton<PlayerData>());
		singletons.Add(Singleton<UnibillControl>());

		PrefabManager prefabs = new GameObject("PrefabManager").AddComponent<PrefabManager>();
		prefabs.prefabGroups = Array.ConvertAll(new[] { "Bunnies", "Furniture", "Plants", "Eggs", "Bugs" },
			id => new PrefabGroup { groupID = id, parentGroup = new GameObject(id).transform, prefabs = new GameObject[0] });
		foreach (PrefabGroup group in prefabs.prefabGroups) group.parentGroup.parent = prefabs.transform;
		FillWorldPrefabs(prefabs);
		singletons.Add(prefabs);

		MaterialManager materials = new GameObject("MaterialManager").AddComponent<MaterialManager>();
		materials.MaterialGroups = new[] { new MaterialGroup { groupID = "Decorations", Materials = DecorationMaterials() } };
		singletons.Add(materials);

		singletons.Add(Singleton<SequentialPopupManager>());

		// The HUD (under the controller, which keeps its root for the session): bars, popups (inactive until shown), templates and scene items.
		GameObject hud = new GameObject("HUD");
		hud.layer = hudLayer;
		hud.transform.parent = root.transform;
		// HUD space as HUDCamera frames it: x from 1000, y from 0, one unit a HUD pixel; popups centred.
		Vector2 res = MonoSingletonNoCreate<PlatformManager>.instance.resolution;
		hud.transform.position = new Vector3(1000f, 0f, 0f);
		hud.SetActive(false);
		HUDManager hudManager = hud.AddComponent<HUDManager>();
		hudManager.buildVersion = Resources.Load("buildVersion") as TextAsset ?? new TextAsset("1.0");
		hudManager.maxNameLength = 12;
		hudManager.leftButtons = FillPopup(HudChild<HUD_LeftButtons>(hud, "HUD_LeftButtons", "followTransform"));
		hudManager.rightButtons = FillPopup(HudChild<HUD_RightButtons>(hud, "HUD_RightButtons", "followTransform"));
		HUD_TopBar topBar = HudChild<HUD_TopBar>(hud, "HUD_TopBar");
		topBar.labelName.gameObject.AddComponent<BoxCollider>();
		hudManager.modalPopups = new Popup[] { hudManager.leftButtons, hudManager.rightButtons };
		for (int i = 0; i < PopupTypes.GetLength(0); i++)
		{
			GameObject popupObject = new GameObject(PopupTypes[i, 0]);
			popupObject.layer = hudLayer;
			popupObject.transform.parent = hud.transform;
			popupObject.transform.localPosition = new Vector3(res.x / 2f, res.y / 2f, 0f);
			popupObject.SetActive(false);
			Popup popup = (Popup)popupObject.AddComponent(EngineHost.FindType(PopupTypes[i, 1]));
			// The parts a popup prefab holds beside its Popup: the layout helpers the popup gets by GetComponent.
			if (popup is Popup_New_User) popupObject.AddComponent<SnapToScreenEdge>();
			if (popup is Popup_OK_Dialog || popup is Popup_YesNo_Dialog || popup is Popup_Description || popup is Popup_Gift_From_Friend)
				Placeholders.Fill(popupObject.AddComponent<ResizeToLabel>());
			if (popup is Popup_HTML) popupObject.AddComponent<BoxCollider>();
			for (int t = 0; t < PopupTemplates.GetLength(0); t++)
				if (popup.GetType().Name == PopupTemplates[t, 0])
					popup.GetType().GetField(PopupTemplates[t, 1]).SetValue(popup, ButtonPrefab(EngineHost.FindType(PopupTemplates[t, 2]), hudLayer));
			LocalizedLabels(popup);
			FillPopup(popup);
			hudManager.popupList.Add(new HUDPopupItem { name = PopupTypes[i, 0], popupPrefab = popup });
		}
		CollectionPopups(hud, hudManager);
		// The new player's popup: the name field opens the keyboard, then Play; the buttons apart.
		Popup_New_User newUser = (Popup_New_User)hudManager.popupList.Find(p => p.name == "MM_New_User_First_Start").popupPrefab;
		TapButton(newUser.nameField.gameObject.AddComponent<Button>(), "Name", 0f, 60f).closesParent = false;
		TapButton(newUser.buttonPlay, "Play", 0f, -40f);
		TapButton(newUser.buttonExisting, "Existing", 0f, -120f);
		LevelUpPopup(hudManager);
		DailyBonusPopup(hudManager);
		QuestPopups(hudManager);
		foreach (string name in new[] { "TutorialArrow1", "TutorialArrow2", "TutorialArrowPlot" })
		{
			TutorialArrow arrow = HudChild<TutorialArrow>(hud, name);
			Placeholders.Fill(arrow.gameObject.AddComponent<ResizeToLabel>());
			// The arrow's depth keeper and the sprites its skin textures go on.
			arrow.gameObject.AddComponent<ZLayer>();
			arrow.arrow.gameObject.AddComponent<Renderer>();
			arrow.backdrop.gameObject.AddComponent<Renderer>();
			arrow.gameObject.SetActive(false);
			hudManager.templateList.Add(new HUDTemplateItem { name = name, templatePrefab = arrow.gameObject });
		}
		HUD_MainMenu_Buttons menuButtons = HudChild<HUD_MainMenu_Buttons>(hud, "MainMenuButtons");
		menuButtons.gameObject.SetActive(false);
		hudManager.sceneItemList.Add(new HUDSceneItem { name = "MainMenuButtons", scenePrefab = menuButtons.gameObject });
		SavedPlayerParts(hudManager, menuButtons);
		SettingsPopups(hud, hudManager);
		SocialPopups(hudManager);
		MessagePopups(hudManager);
		ScreenshotPopup(hud, hudManager);
		GardenPopups(hudManager);
		PetPopups(hudManager);
		DigPopups(hudManager);
		BugPopups(hudManager);
		FurniturePopups(hudManager);
		StorePopups(hudManager);
		TutorialPopups(hudManager);
		AdsSDK(root, hudManager);
		DebugParts(hud, hudManager);
		Placeholders.Fill(hudManager);
		hud.SetActive(true);

		control.monoSingletonInitList = singletons;
		Placeholders.Fill(control);
	}

	static T HudChild<T>(GameObject hud, string name, params string[] leaveNull) where T : Component
	{
		GameObject g = new GameObject(name);
		g.layer = hud.layer;
		g.transform.parent = hud.transform;
		g.transform.localPosition = Vector3.zero;
		return Placeholders.Fill(g.AddComponent<T>(), leaveNull);
	}

	/// <summary>A popup's blanks; it follows no world object until the game sets one.</summary>
	static T FillPopup<T>(T popup) where T : Popup
	{
		Placeholders.Fill(popup, "followTransform");
		// Its parts (scrollers, arrows, badges...) hold their own references; buttons get theirs from the popup. An arrow
		// points at nothing until the game gives it a target.
		foreach (Transform child in popup.transform)
			foreach (MonoBehaviour part in child.GetComponents<MonoBehaviour>())
				if (!(part is Touchable)) Placeholders.Fill(part, "follow2DTransform", "follow3DTransform");
		// A text box fit reads the label and the collider on its own object.
		foreach (TextFitToBox fit in popup.GetComponentsInChildren<TextFitToBox>(true))
		{
			if (fit.GetComponent<TextMesh>() == null) fit.gameObject.AddComponent<TextMesh>();
			if (fit.GetComponent<BoxCollider>() == null) fit.gameObject.AddComponent<BoxCollider>();
		}
		return popup;
	}

	/// <summary>A button prefab (an asset, not in the scene): the button with its blank parts; its popup is set when it is made.</summary>
	static GameObject ButtonPrefab(Type buttonType, int layer)
	{
		EngineHost.assetMode++;
		try
		{
			GameObject g = new GameObject(buttonType.Name);
			g.layer = layer;
			g.AddComponent<BoxCollider>();
			Component button = g.AddComponent(buttonType);
			Button_QuestItem questItem = button as Button_QuestItem;
			if (questItem != null)
			{
				// A goal shows up to four requirements, a row of parts each (icon, count, check), shown and hidden with its row.
				questItem.groupReqs = Array.ConvertAll(Placeholders.Children<Transform>(g, "groupReq", 4), t => t.gameObject);
				questItem.iconReqs = Array.ConvertAll(questItem.groupReqs, row => Placeholders.Blank<TextureLoader>(row, row.name.Replace("group", "icon")));
				questItem.countReqs = Array.ConvertAll(questItem.groupReqs, row => Placeholders.Blank<TextMesh>(row, row.name.Replace("group", "count")));
				questItem.checkReqs = Array.ConvertAll(questItem.groupReqs, row => Placeholders.Blank<GameObject>(row, row.name.Replace("group", "check")));
				// A goal done and not yet collected: its collect button queues the goal's complete popup.
				TapButton(questItem.buttonCollect = Placeholders.Blank<Button>(g, "buttonCollect"), "Collect", 150f, 0f).targetResponder = questItem;
			}
			Placeholders.Fill(button, "targetResponder", "parent_Responder", "notificationBadge", "touchCam");
			return g;
		}
		finally { EngineHost.assetMode--; }
	}

	/// <summary>A HUD button (NAME, a child of the HUD) that shows the popup of the release action "Show:POPUP" through the HUDManager.</summary>
	static Button HudShowButton(GameObject hud, HUDManager hudManager, string name, string releaseAction, float x, float y)
	{
		Button button = HudChild<Button>(hud, name, "targetResponder", "parent_Responder", "notificationBadge", "touchCam", "hud_Camera");
		TapButton(button, releaseAction, x, y).targetResponder = hudManager;
		button.registerAtStart = true;
		return button;
	}

	/// <summary>A button a touch can reach: its collider at a local position, and the action it sends its popup.</summary>
	static Button TapButton(Button button, string releaseAction, float x, float y)
	{
		button.releaseAction = releaseAction;
		button.transform.localPosition = new Vector3(x, y, 0f);
		BoxCollider box = button.GetComponent<BoxCollider>() ?? button.gameObject.AddComponent<BoxCollider>();
		box.size = new Vector3(60f, 50f, 10f); // an icon's size, clear of the den the HUD looks over
		return button;
	}

	static TouchableLayerDef LayerDef(string name, params int[] layers)
	{
		return new TouchableLayerDef { name = name, unityLayers = layers };
	}

	/// <summary>A material for each one DecorationChart names (its material columns).</summary>
	static Material[] DecorationMaterials()
	{
		List<Material> materials = new List<Material>();
		TextAsset chart = Resources.Load("Charts/DecorationChart") as TextAsset;
		if (chart == null) return materials.ToArray();
		string[] lines = chart.text.Replace("\r", "").Split('\n');
		string[] header = lines[0].Split(',');
		for (int l = 1; l < lines.Length; l++)
		{
			string[] cells = lines[l].Split(',');
			for (int c = 0; c < header.Length && c < cells.Length; c++)
			{
				if (!header[c].Contains("Material") || cells[c] == "-1" || cells[c] == "" || materials.Exists(m => m.name == cells[c])) continue;
				materials.Add(new Material((Shader)null) { name = cells[c] });
			}
		}
		return materials.ToArray();
	}
}

// 5_Main: MainSceneControl and its init list, the den's Zone (its groups, grid and tile types, the
// plant patches on the surface), the underground camera, the spawners and the furniture control;
// and the world prefabs the code loads by name (PrefabManager groups and Resources): the bunny,
// furniture, egg, plants, the chew FX, the floating text and the seed packet; the bug, gem and effect
// prefabs the scene's objects hold. `show` lists the den's pets, plant patches and furniture.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Where the world prefabs that a scene object references (not loaded by name) are registered.</summary>
	const string WorldAssets = "HostWorld/";
	static readonly HashSet<string> _worldAssets = new HashSet<string>();

	static partial void RegisterMainScene()
	{
		EngineHost.RegisterScene(SceneControl.GetSceneName(TTScene.Main), MainScene);
		_worldAssets.Clear();
		// Loaded by name through PrefabManager (group:name loads Resources name) or Resources.Load.
		RegisterPrefab("Bunny_1", Bunny);
		RegisterPrefab("DanceFloor_Hearts", g => Furniture<DanceFloor>(g, 2, "Dance"));
		RegisterPrefab("MiniTramp", g => Furniture<Furniture>(g, 1, "Bounce"));
		RegisterPrefab("Bed", g => Furniture<Furniture>(g, 1, "Sleep"));
		RegisterPrefab("Chair", g => Furniture<Furniture>(g, 1, "Sit"));
		RegisterPrefab("Egg", g => Furniture<Egg>(g, 0, null));
		RegisterPrefab("Carrot", PlantPrefab);
		RegisterPrefab("Radish", PlantPrefab);
		RegisterPrefab("FX_ChewSpray", g => { });
		RegisterPrefab("FloatingText", g => Placeholders.Fill(g.AddComponent<FloatingText>()).spriteFont = g.AddComponent<TextMesh>());
		RegisterPrefab("SeedPacket", SeedPacketPrefab);
		RegisterPrefab(WorldAssets + "Bug", BugPrefab);
		if (!Game.showParts.Contains(ShowDen)) Game.showParts.Add(ShowDen);
	}

	/// <summary>The den for `show`: each pet with its tile and state, each plant patch's state, each piece of furniture.</summary>
	static void ShowDen(System.Text.StringBuilder sb)
	{
		if (Zone.instance == null) return;
		foreach (Transform t in Zone.instance.bunniesGroup)
		{
			FSMBunny bunny = t.GetComponent<FSMBunny>();
			if (bunny != null) sb.Append("den: pet ").Append(bunny.name).Append(" at tile ").Append(Mathf.RoundToInt(t.position.x)).Append(',').Append(Mathf.RoundToInt(-t.position.y))
				.Append(" (").Append(t.GetComponent<SimpleStateMachine>().GetCurrentState()).Append(")\n");
		}
		foreach (Transform t in Zone.instance.plantPatchesGroup)
		{
			PlantPatch patch = t.GetComponent<PlantPatch>();
			if (patch != null) sb.Append("den: plant patch ").Append(patch.worldID).Append(' ').Append(patch.name).Append(" (").Append(patch.state).Append(")\n");
		}
		foreach (Transform t in Zone.instance.furnitureGroup)
			sb.Append("den: furniture ").Append(t.name).Append(" at tile ").Append(Mathf.RoundToInt(t.position.x)).Append(',').Append(Mathf.RoundToInt(-t.position.y)).Append('\n');
	}

	static partial void FillWorldPrefabs(PrefabManager prefabManager)
	{
		// The groups load their prefabs by name from Resources (registered above), so an instance
		// comes back with its LoadedResource; none is assigned to a group directly.
		foreach (PrefabGroup group in prefabManager.prefabGroups)
			if (group.prefabs == null) group.prefabs = new GameObject[0];
	}

	static void RegisterPrefab(string path, Action<GameObject> build)
	{
		EngineHost.RegisterResource(path, () =>
		{
			GameObject g = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			build(g);
			return g;
		});
	}

	/// <summary>A prefab asset (as a scene's serialized field holds one), built once.</summary>
	static GameObject Asset(string name, Action<GameObject> build)
	{
		if (_worldAssets.Add(name)) RegisterPrefab(WorldAssets + name, build);
		return (GameObject)Resources.Load(WorldAssets + name);
	}

	static void Bunny(GameObject g)
	{
		g.layer = LayerMask.NameToLayer("Touchable");
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(0.8f, 0.8f, 0.8f);
		box.center = new Vector3(0f, 0.4f, 0f);
		GameObject mesh = new GameObject("mesh");
		mesh.transform.parent = g.transform;
		Clips(mesh.AddComponent<Animation>(), "idle", "walk", "fall", "lift", "dig", "eat", "sleep", "poke", "food_attention", "food_attention_start");
		FSMBunny bunny = g.AddComponent<FSMBunny>();
		g.AddComponent<SimpleStateMachine>().stateObject = bunny;
		bunny.fxEatFoodSpray = "FX_ChewSpray";
		Placeholders.Fill(bunny, "touchCam", "zone", "currentInteractFurniture");
	}

	/// <summary>A piece of furniture: its box, its mesh and one interact node a seat.</summary>
	static void Furniture<T>(GameObject g, int seats, string interaction) where T : Furniture
	{
		g.layer = LayerMask.NameToLayer("Touchable");
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(seats > 1 ? 2f : 1f, 1f, 1f);
		box.center = new Vector3(0f, 0.5f, 0f);
		T furniture = g.AddComponent<T>();
		furniture.furnitureMesh = Asset(g.name + "_Mesh", m => m.AddComponent<Animation>());
		furniture.interactive = seats > 0;
		furniture.draggable = true;
		List<FurnitureInteractNode> nodes = new List<FurnitureInteractNode>();
		for (int i = 0; i < seats; i++)
		{
			Transform node = new GameObject("interactNode" + i).transform;
			node.parent = g.transform;
			node.localPosition = new Vector3(seats > 1 ? i - 0.5f : 0f, 0.5f, 0f);
			nodes.Add(new FurnitureInteractNode { interactNode = node, requiredForInteract = true,
				anims = new[] { new FurnitureInteractNodeAnim { staticAnim = interaction.ToLowerInvariant() } } });
		}
		furniture.interactNodes = nodes.ToArray();
		furniture.rotatorNodes = new FurnitureInteractRotator[0];
		Placeholders.Fill(furniture, "touchCam", "zone", "danceFloor", "mesh", "boxCollider", "trans", "mineSparkly", "mineGemSpawns");
	}

	/// <summary>A growing plant: its mesh with the Alive and Dead parts.</summary>
	static void PlantPrefab(GameObject g)
	{
		Plant plant = g.AddComponent<Plant>();
		plant.plantMesh = Asset(g.name + "_Mesh", m =>
		{
			new GameObject("Alive").transform.parent = m.transform;
			new GameObject("Dead").transform.parent = m.transform;
		});
		g.AddComponent<BoxCollider>();
		Placeholders.Fill(plant, "touchCam", "zone", "mesh");
	}

	/// <summary>The seed packet dragged onto a patch: its sprite with the icon, and the three drop tweens.</summary>
	static void SeedPacketPrefab(GameObject g)
	{
		g.layer = LayerMask.NameToLayer("Touchable");
		SeedPacket packet = g.AddComponent<SeedPacket>();
		packet.plantSprite = Asset("SeedPacket_Sprite", s =>
		{
			s.layer = LayerMask.NameToLayer("HUD");
			GameObject icon = new GameObject("QuadIcon");
			icon.transform.parent = s.transform;
			icon.AddComponent<Renderer>();
			icon.AddComponent<TextureLoader>();
		});
		for (int i = 1; i <= 3; i++) g.AddComponent<iTweenEvent>().tweenName = "Event" + i;
		Placeholders.Fill(packet, "touchCam", "zone");
	}

	static void BugPrefab(GameObject g)
	{
		g.layer = LayerMask.NameToLayer("Touchable");
		g.AddComponent<BoxCollider>();
		FSMBug bug = g.AddComponent<FSMBug>();
		// Touched through the world's camera; it waits a few seconds between its one-second hops.
		bug.touchUsingHUDCamera = false;
		bug.moveToPointTime = 1f;
		bug.moveToPointDelayTimeMin = 2f;
		bug.moveToPointDelayTimeMax = 6f;
		// Its mesh: a body child with the feet and antenna clips and the renderer the pattern goes on.
		bug.meshPrefab = Asset("Bug_Mesh", m =>
		{
			GameObject body = new GameObject("Body");
			body.transform.parent = m.transform;
			Clips(body.AddComponent<Animation>(), "base_feet", "base_antenna");
			body.AddComponent<Renderer>();
		});
		g.AddComponent<SimpleStateMachine>().stateObject = bug;
		Placeholders.Fill(bug, "touchCam", "zone");
	}

	/// <summary>5_Main: the den.</summary>
	public static void MainScene()
	{
		int touchable = LayerMask.NameToLayer("Touchable");
		GameObject root = new GameObject("MainSceneControl");
		MainSceneControl control = root.AddComponent<MainSceneControl>();

		// The underground camera: a rig the camera hangs under, looking at the den from -z.
		GameObject rig = new GameObject("Camera_Underground");
		rig.SetActive(false);
		GameObject camObject = new GameObject("UndergroundCamera");
		camObject.transform.parent = rig.transform;
		Camera cam = camObject.AddComponent<Camera>();
		// The rig's script sits beside its camera (the popups turn it off through its `camera`).
		Camera_Underground underground = camObject.AddComponent<Camera_Underground>();
		cam.depth = 1f;
		cam.cullingMask = ~((1 << LayerMask.NameToLayer("HUD")) | (1 << LayerMask.NameToLayer("HUDSplash")));
		underground.cam = cam;
		underground.camTrans = camObject.transform;
		underground.parentTransform = rig.transform;
		underground.listenerTrans = new GameObject("Listener").transform;
		underground.listenerTrans.parent = rig.transform;
		rig.transform.position = new Vector3(9f, -1f, -6f);

		// The zone and its groups; the tutorial walks the first pets along the surface row.
		GameObject zoneObject = new GameObject("Zone");
		zoneObject.SetActive(false);
		Zone zone = zoneObject.AddComponent<Zone>();
		zone.gridSizeX = 20;
		zone.gridSizeY = 40;
		zone.tilesGroup = Group(zoneObject, "Tiles");
		zone.bunniesGroup = Group(zoneObject, "Bunnies");
		zone.bunniesGroup.gameObject.tag = "SpawnedBunnies";
		zone.furnitureGroup = Group(zoneObject, "Furniture");
		zone.plantPatchesGroup = Group(zoneObject, "PlantPatches");
		zone.bugGroup = Group(zoneObject, "Bugs");
		zone.hudGroup = Group(zoneObject, "HUDGroup");
		zone.shadowGroup = Group(zoneObject, "Shadows");
		zone.tileTypes = new[]
		{
			TileType("Open", DigStateEnum.Rough, false),
			TileType("Earth", DigStateEnum.Blank, true),
		};
		Placeholders.Fill(zone, "touchCam", "popup_PlantPatch_Actions", "popup_Bunny_Actions", "popup_Furniture_Actions",
			"popup_Furniture_Interacting", "popup_BreedStart", "popup_Breeding", "selectedBunny", "selectedFurniture", "selectedPlantPatch", "selectedTouchable");

		// The surface above the grid: its art (shown while the camera looks at the top) and the
		// plant patches, worldID 1..3 as the level chart unlocks them.
		GameObject surface = new GameObject("TopLevel");
		underground.artTopLevelObject = surface.transform;
		PlantPatch firstPatch = null;
		for (int i = 1; i <= 3; i++)
		{
			PlantPatch patch = PlantPatchObject(zone, i, new Vector3(2f + 3f * i, 0f, 0f));
			if (firstPatch == null) firstPatch = patch;
		}
		Placeholders.Fill(underground, "seasonalTopLevelObject", "lavaObject");
		DigScene(zone, underground);
		DayNightScene();

		// The spawners and the den's singletons.
		GameObject spawners = new GameObject("Spawners");
		BugSpawner bugSpawner = spawners.AddComponent<BugSpawner>();
		GemSpawner gemSpawner = new GameObject("GemSpawner").AddComponent<GemSpawner>();
		gemSpawner.gemGroup = zone.hudGroup;
		gemSpawner.gems = new[] { Asset("Gem_1", g => Gem(g, 1)), Asset("Gem_5", g => Gem(g, 5)) };
		Placeholders.Fill(gemSpawner);
		// The tutorial (the den's: it ends with it): its state machine stays off until the tutorial starts.
		TutorialManager tutorial = new GameObject("TutorialManager").AddComponent<TutorialManager>();
		GameObject fsm = new GameObject("FSMTutorial");
		fsm.transform.parent = tutorial.transform;
		fsm.SetActive(false);
		tutorial.tutorialFSM = fsm.AddComponent<FSMTutorial>();
		tutorial.tutorialMachine = fsm.AddComponent<SimpleStateMachine>();
		tutorial.tutorialMachine.stateObject = tutorial.tutorialFSM;
		tutorial.tutorialFSM.enabled = false;
		tutorial.tutorialMachine.enabled = false;
		fsm.SetActive(true);
		tutorial.tutorialFSM.firstPatch = firstPatch;
		TutorialScene(tutorial.tutorialFSM);
		tutorial.plotArrow = HudChild<TutorialArrow>(tutorial.gameObject, "plotArrow");
		tutorial.plotArrow.gameObject.SetActive(false);
		Placeholders.Fill(tutorial);
		control.monoSingletonInitList = new List<MonoSingletonNoCreateMB>
		{
			underground,
			new GameObject("FurnitureControl").AddComponent<FurnitureControl>(),
			Singleton<DayCycleManager>(),
			Singleton<BunnySpawner>(),
			Singleton<EggSpawner>(),
			Singleton<FurnitureSpawner>(),
			Singleton<GemDigSpawner>(),
			gemSpawner,
			FX(),
			tutorial,
			Singleton<InitControl>(),
		};
		Placeholders.Fill(control);
		FurnitureScene(control, underground);

		// Scene references into the session's Core objects: the bug prefab.
		if (BugData.instance != null) BugData.instance.bugPrefab = (GameObject)Resources.Load(WorldAssets + "Bug");

		rig.SetActive(true);
		zoneObject.SetActive(true);
	}

	/// <summary>The effects the code drops by name.</summary>
	static FXManager FX()
	{
		FXManager fx = Singleton<FXManager>();
		fx.effectPrefabs = Array.ConvertAll(new[] { "Portal", "Portal_Burst", "Bunny_Dust_Cloud", "Bunny_Level_Up", "BuyItem", "Coin_Explode", "Furniture_Dust_Cloud", "GemCollect_Blue", "HUD_Icon", "SeedFall" },
			name => Asset(name, g => { }));
		return fx;
	}

	/// <summary>A gem the player taps to collect.</summary>
	static void Gem(GameObject g, int value)
	{
		g.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		g.AddComponent<Collectible>().gemValue = value;
	}

	static void Clips(Animation animation, params string[] names)
	{
		foreach (string name in names) animation.AddClip(new AnimationClip { length = 1f }, name);
	}

	static Transform Group(GameObject zone, string name)
	{
		Transform t = new GameObject(name).transform;
		t.parent = zone.transform;
		return t;
	}

	static TileType TileType(string name, DigStateEnum state, bool obstacle)
	{
		return new TileType
		{
			name = name,
			patternEntries = new[] { new PatternEntry { pos = Vector2.zero, digState = state } },
			prefab = Asset("Tile_" + name, g => { TileArt(g.AddComponent<ZoneTile>()); g.AddComponent<Renderer>(); }),
			aStarObstacle = obstacle,
			collisions = new ZoneTileDirection[0],
		};
	}

	/// <summary>A patch on the surface: touchable box, seed button, sign and the spots its plants grow on.</summary>
	static PlantPatch PlantPatchObject(Zone zone, int worldID, Vector3 position)
	{
		GameObject g = new GameObject("PlantPatch" + worldID);
		g.layer = LayerMask.NameToLayer("Touchable");
		g.transform.parent = zone.plantPatchesGroup;
		g.transform.position = position;
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(2f, 1f, 2f);
		box.center = new Vector3(0f, 0.5f, 3f); // the bed's middle, where seed packets drop (z 3)
		OffscreenTag tag = g.AddComponent<OffscreenTag>();
		// The tag a grown patch shows at the view's edge: its icon and turning group drawn on the HUD, its box (on the touchable layer) following the icon.
		tag.spriteTagPrefab = Asset("HarvestNotifyButton", b =>
		{
			b.layer = LayerMask.NameToLayer("HUD");
			b.AddComponent<BoxCollider>();
			Placeholders.Fill(b.AddComponent<HarvestNotifyButton>(), "touchCam", "target");
		});
		PlantPatch patch = g.AddComponent<PlantPatch>();
		patch.worldID = worldID;
		patch.weedGrowthTimeRange = new Vector2(60f, 120f);
		patch.seedButton = Asset("SeedButton", b => Clips(b.AddComponent<Animation>(), "seedButton_In", "seedButton_Idle"));
		patch.signPrefab = Asset("PlantSign", s => Placeholders.Fill(s.AddComponent<Sign>()).iconLoader.gameObject.AddComponent<Renderer>());
		patch.overGrownPrefab = Asset("Overgrown", o => { });
		patch.highlightPrefab = Asset("PatchHighlight", h => { });
		patch.FXReadyToPickPrefab = Asset("FX_ReadyToPick", f => { });
		// plantSpotArray[n - 1]: the spots of a patch growing n plants.
		List<PlantPatchSpot> spots = new List<PlantPatchSpot>();
		for (int n = 1; n <= 3; n++)
		{
			Transform[] t = new Transform[n];
			for (int k = 0; k < n; k++)
			{
				t[k] = new GameObject("Spot" + n + "_" + k).transform;
				t[k].parent = g.transform;
				t[k].localPosition = new Vector3(n == 1 ? 0f : -0.6f + 1.2f * k / (n - 1), 0f, 0f);
			}
			spots.Add(new PlantPatchSpot { plantSpots = t });
		}
		patch.plantSpotArray = spots.ToArray();
		patch.weedTypes = new GameObject[0];
		Placeholders.Fill(patch, "touchCam");
		return patch;
	}
}

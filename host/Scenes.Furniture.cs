// Furnishing and painting (3_Core HUD): the decorate button (at the foot of the right-hand buttons) opens
// ModeBar_Paint, whose buttons drill down to ModeBar_Furniture (the inventory's furniture, dragged off
// into the den) and the wall, floor and pipe bars (a chosen decoration paints the room tapped);
// Object_Furniture edits a placed piece (turn, put away, sell), Object_FurnitureInteracting lists the
// pets on it and collects a gem lode's gems. 5_Main: the gem lode and the toy. `show` lists each
// piece's turn, pets and gems, a toy's motion and the rooms' decorations.
using System.Text;
using UnityEngine;

public static partial class Scenes
{
	static void FurniturePopups(HUDManager hudManager)
	{
		TapButton(hudManager.rightButtons.decorateBtn, "Show:ModeBar_Paint", 400f, 0f).targetResponder = hudManager;
		hudManager.rightButtons.decorateBtn.closesParent = false;
		Popup_ModeBar_Paint paint = (Popup_ModeBar_Paint)hudManager.GetPopupPrefabWithName("ModeBar_Paint");
		TapButton(paint.furnitureButton, "Show:ModeBar_Furniture", -300f, -800f);
		TapButton(paint.wallButton, "Show:ModeBar_Wallpaper", -100f, -800f);
		TapButton(paint.floorButton, "Show:ModeBar_Floors", 100f, -800f);
		TapButton(paint.pipeButton, "Show:ModeBar_Pipes", 300f, -800f);
		TapButton(paint.closeButton, "Close", 500f, -800f).closesParent = false;
		// A bar shown from here takes its place (and its interact mode) at once: this bar does not fade out after it.
		paint.fadesIn = false;
		foreach (Button button in new[] { paint.furnitureButton, paint.wallButton, paint.floorButton, paint.pipeButton }) button.closesParent = false;
		Popup_ModeBar_Option furniture = InventoryModeBar(hudManager, "ModeBar_Furniture", "Furniture", "4253", InventoryType.Furniture);
		furniture.isDrilldown = true;
		furniture.emptyStoreCategory = "Furnishing";
		Popup_ModeBar_Inventory bar = (Popup_ModeBar_Inventory)hudManager.GetPopupPrefabWithName("ModeBar_Furniture");
		bar.previousPopup = "ModeBar_Paint";

		// The wall, floor and pipe bars list the decorations of their kind; a chosen one paints the room tapped.
		DecorationModeBar(hudManager, "ModeBar_Wallpaper", "Wallpaper", LocalizationDefIds.C_MODE_WALLPAPER_TITLE, DecorationType.Wallpaper);
		DecorationModeBar(hudManager, "ModeBar_Floors", "Floor", LocalizationDefIds.C_MODE_FLOORS_TITLE, DecorationType.Floor);
		DecorationModeBar(hudManager, "ModeBar_Pipes", "Pipe", LocalizationDefIds.C_MODE_PIPES_TITLE, DecorationType.Pipe);
		Button_Inventory itemButton = bar.buttonTemplate.GetComponent<Button_Inventory>();
		itemButton.closesParent = false;
		itemButton.labelPrice.gameObject.AddComponent<Renderer>();
		itemButton.iconDecoration.gameObject.AddComponent<Renderer>();

		Popup_Furniture_Edit edit = (Popup_Furniture_Edit)hudManager.GetPopupPrefabWithName("Object_Furniture");
		TapButton(edit.ReturnToInventoryButton, "ReturnToInventory", -150f, -100f);
		TapButton(Placeholders.Blank<Button>(edit.gameObject, "buttonSell"), "Sell", 150f, -100f);
		TapButton(edit.upgradeSpeedButton, "UpgradeSpeedConfirmation", 150f, -180f).closesParent = false;
		edit.upgradeSpeedFills = new GameObject[0];
		edit.sliderRotation.transform.localPosition = new Vector3(0f, 100f, 0f);
		edit.sliderRotation.gameObject.AddComponent<BoxCollider>().size = new Vector3(200f, 60f, 10f);
		edit.sliderRotation.knob = new GameObject("knob").transform;
		edit.sliderRotation.knob.parent = edit.sliderRotation.transform;

		Popup_Furniture_Interacting interacting = (Popup_Furniture_Interacting)hudManager.GetPopupPrefabWithName("Object_FurnitureInteracting");
		TapButton(interacting.buttonCollect, "Collect", 0f, -100f).closesParent = false;
		interacting.prefabBunnyUI = ButtonPrefab(typeof(Button_BunnyInteractItem), hudManager.gameObject.layer);
		// A pet's row: tapped, the pet gets off.
		Button_BunnyInteractItem row = interacting.prefabBunnyUI.GetComponent<Button_BunnyInteractItem>();
		row.releaseAction = "Eject";
		row.targetResponder = row;
		row.closesParent = false;
		row.registerAtStart = true;
		row.GetComponent<BoxCollider>().size = new Vector3(300f, 100f, 10f);
		if (!Game.showParts.Contains(ShowFurniture)) Game.showParts.Add(ShowFurniture);
		if (!Game.showParts.Contains(ShowDecorations)) Game.showParts.Add(ShowDecorations);
	}

	static void DecorationModeBar(HUDManager hudManager, string popupName, string option, string title, DecorationType type)
	{
		Popup_ModeBar_Option decoration = InventoryModeBar(hudManager, popupName, option, title, InventoryType.Decoration);
		decoration.decorationType = type;
		decoration.interactMode = InteractMode.Paint;
		decoration.isDrilldown = true;
	}

	/// <summary>A tile's art: the wall, floor and pipe a room's decorations go on.</summary>
	static void TileArt(ZoneTile art)
	{
		art.wall = Placeholders.Blank<Renderer>(art.gameObject, "wall");
		art.floor = Placeholders.Blank<Renderer>(art.gameObject, "floor");
		art.pipe = Placeholders.Blank<Renderer>(art.gameObject, "pipe");
	}

	/// <summary>5_Main's part: the underground camera stands back its zoom distance (its rig's z is -zoomDistance);
	/// a new den's gem lode (the tutorial finds it at 4.5,-4.5) with its prefab.</summary>
	static void FurnitureScene(MainSceneControl control, Camera_Underground underground)
	{
		underground.zoomDistance = -underground.parentTransform.position.z;
		RegisterPrefab("GemLode", GemLode);
		RegisterPrefab("BasketballHoop", Hoop);
		GemDigSpawner gemDig = (GemDigSpawner)control.monoSingletonInitList.Find(s => s is GemDigSpawner);
		gemDig.gemDigItems.Add(new GemDigItem { furnitureDefID = "5400", layer = 0, startX = 4, startY = 5 });
	}

	/// <summary>A toy with its own motion: its mesh plays its shots in turn (Basketball_Hoop) and its net sways (VegetationJiggler).</summary>
	static void Hoop(GameObject g)
	{
		Furniture<Furniture>(g, 1, "Play");
		g.GetComponent<Furniture>().furnitureMesh = Asset("BasketballHoop_Toy", m =>
		{
			Animation shots = m.AddComponent<Animation>();
			shots.AddClip(new AnimationClip { name = "shot_swish", length = 1f }, "shot_swish");
			shots.AddClip(new AnimationClip { name = "shot_miss", length = 1.5f }, "shot_miss");
			m.AddComponent<Basketball_Hoop>();
			VegetationJiggler jiggler = m.AddComponent<VegetationJiggler>();
			foreach (Range range in new[] { jiggler.xMoveSpeedRange, jiggler.yMoveSpeedRange }) { range.min = 90f; range.max = 180f; }
			foreach (Range range in new[] { jiggler.xMoveAmountRange, jiggler.yMoveAmountRange }) { range.min = 0.05f; range.max = 0.1f; }
			Transform net = new GameObject("jiggleNet").transform;
			net.parent = m.transform;
			new GameObject("strand").transform.parent = net;
		});
	}

	/// <summary>A gem lode: a mine of two seats set in the earth over 2x2 tiles, its sparkles while buried and the gems it fills with.</summary>
	static void GemLode(GameObject g)
	{
		Furniture<Furniture>(g, 2, "Gem");
		BoxCollider box = g.GetComponent<BoxCollider>();
		box.size = new Vector3(2f, 2f, 1f);
		box.center = Vector3.zero;
		Furniture lode = g.GetComponent<Furniture>();
		lode.isAMine = true;
		lode.zDepth = 4f; // set in the back wall, behind its gems (which come forward to z 3)
		foreach (FurnitureInteractNode node in lode.interactNodes) node.requiredForInteract = false;
		lode.mineSparkly = Asset("MineSparkly", s =>
		{
			for (int i = 1; i <= 4; i++) new GameObject("Chunk" + i).transform.parent = s.transform;
		});
		lode.mineGemSpawns = Asset("MineGemSpawns", m =>
		{
			m.layer = LayerMask.NameToLayer("Touchable");
			m.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 1f);
			MineGemSpawns spawns = m.AddComponent<MineGemSpawns>();
			spawns.touchUsingHUDCamera = false;
			for (int i = 0; i < 8; i++) spawns.gemSpawns.Add(Placeholders.Blank<Animation>(m, "gem" + i));
			spawns.transformGemCenter = Placeholders.Blank<Transform>(m, "gemCenter");
			spawns.prefabGemFlying = Asset("GemFlying", f => { });
		});
	}

	/// <summary>For `show`: each piece of furniture's turn, the pets on its seats and the gems it holds.</summary>
	static void ShowFurniture(StringBuilder sb)
	{
		if (Zone.instance == null) return;
		foreach (Transform t in Zone.instance.furnitureGroup)
		{
			Furniture furniture = t.GetComponent<Furniture>();
			if (furniture == null || furniture.interactNodesBeingUsed == null) continue;
			sb.Append("den: furniture ").Append(t.name).Append(" turned ").Append(Mathf.RoundToInt(t.eulerAngles.y)).Append(" pets");
			for (int i = 0; i < furniture.interactNodes.Length; i++)
				if (furniture.interactNodes[i].currentInteractingBunny != null) sb.Append(' ').Append(furniture.interactNodes[i].currentInteractingBunny.name);
			sb.Append(" gems ").Append((int)furniture.currentGems).Append('\n');
			Basketball_Hoop toy = furniture.mesh != null ? furniture.mesh.GetComponent<Basketball_Hoop>() : null;
			if (toy != null)
			{
				Animation shots = toy.GetComponent<Animation>();
				Vector3 strand = toy.transform.Find("jiggleNet/strand").position;
				sb.Append("den: toy ").Append(t.name).Append(" plays ").Append(shots.isPlaying ? shots.clip.name : "nothing")
					.Append(", its net at ").Append(strand.x.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture)).Append('\n');
			}
		}
	}

	/// <summary>For `show`: the decorations on the den's dug tiles (the materials on their walls, floors and pipes), with how many tiles have each.</summary>
	static void ShowDecorations(StringBuilder sb)
	{
		if (Zone.instance == null) return;
		System.Collections.Generic.SortedDictionary<string, int> counts = new System.Collections.Generic.SortedDictionary<string, int>();
		for (int x = 0; x < Zone.instance.gridSizeX; x++)
			for (int y = 0; y < Zone.instance.gridSizeY; y++)
			{
				ZoneGridElement tile = Zone.instance.GetTile(x, y);
				ZoneTile art = tile.tileObject != null ? tile.tileObject.GetComponent<ZoneTile>() : null;
				if (art == null || tile.digState == DigStateEnum.Blank) continue;
				string key = "wall " + MaterialName(art.wall) + " floor " + MaterialName(art.floor) + " pipe " + MaterialName(art.pipe);
				int n;
				counts.TryGetValue(key, out n);
				counts[key] = n + 1;
			}
		foreach (System.Collections.Generic.KeyValuePair<string, int> entry in counts) sb.Append("den: decoration ").Append(entry.Key).Append(" on ").Append(entry.Value).Append(" tiles\n");
	}

	static string MaterialName(Renderer renderer)
	{
		return renderer.sharedMaterial != null ? renderer.sharedMaterial.name : "-";
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The den: a grid of gridSizeX by gridSizeY tiles below the surface (rows grow downward, a tile's
/// world position is (column, -row)), the groups that hold its objects, the selected touchable with
/// the popup that follows it, and the dig, fill and paint modes. The InputManager hands it every
/// tap that no touchable took.
/// </summary>
public class Zone : Touchable
{
	public static Zone instance = null;

	public static bool initted = false;

	public int gridSizeX = 20;

	public int gridSizeY = 40;

	/// <summary>
	/// The top rows start dug out: the surface the pets walk on.
	/// </summary>
	public int surfaceRows = 1;

	public int rowsPerDigLayer = 8;

	public TileType[] tileTypes = new TileType[0];

	public Transform tilesGroup;

	public Transform bunniesGroup;

	public Transform furnitureGroup;

	public Transform plantPatchesGroup;

	public Transform bugGroup;

	public Transform hudGroup;

	public Transform shadowGroup;

	public Popup_PlantPatch_Edit popup_PlantPatch_Actions;

	public Popup_Bunny_Actions popup_Bunny_Actions;

	public Popup_Furniture_Edit popup_Furniture_Actions;

	public Popup_Furniture_Interacting popup_Furniture_Interacting;

	public Popup_Breed_Start popup_BreedStart;

	public Popup_Breeding popup_Breeding;

	public Color colorDigTile = new Color(1f, 0.8f, 0.4f, 1f);

	public Color colorFillTile = new Color(0.6f, 0.4f, 0.2f, 1f);

	public Color colorNonReachable = new Color(1f, 0.4f, 0.4f, 1f);

	[HideInInspector]
	public Transform selectedBunny;

	[HideInInspector]
	public Transform selectedFurniture;

	[HideInInspector]
	public Transform selectedPlantPatch;

	[HideInInspector]
	public Touchable selectedTouchable;

	[HideInInspector]
	public InteractMode interactMode = InteractMode.Normal;

	[HideInInspector]
	public InventoryItemDef paintItemDef;

	[HideInInspector]
	public int furnitureCount;

	public List<ZoneGridElement> digTiles = new List<ZoneGridElement>();

	public List<ZoneGridElement> fillTiles = new List<ZoneGridElement>();

	/// <summary>
	/// Stands for everything above the grid.
	/// </summary>
	public ZoneGridElement skyGridElement = new ZoneGridElement(-1, -1);

	private ZoneGridElement[,] grid;

	private Popup selectionPopup;

	private bool showNonReachable;

	private readonly object aStarLock = new object();

	private int aStarSearchID;

	public int numBunniesInWorld
	{
		get
		{
			int count = 0;
			foreach (Transform t in bunniesGroup)
			{
				if (t.GetComponent<FSMBunny>() != null) count++;
			}
			// Pets on furniture ride its seats, out of the bunnies group.
			foreach (Transform t in furnitureGroup)
			{
				Furniture furniture = t.GetComponent<Furniture>();
				if (furniture == null) continue;
				foreach (FurnitureInteractNode node in furniture.interactNodes)
				{
					if (node.currentInteractingBunny != null) count++;
				}
			}
			return count;
		}
	}

	public int numEggsInWorld
	{
		get
		{
			int count = 0;
			foreach (Transform t in furnitureGroup)
			{
				if (t.GetComponent<Egg>() != null) count++;
			}
			return count;
		}
	}

	/// <summary>
	/// Pets still being bred on a dance floor.
	/// </summary>
	public int numFetusesInWorld
	{
		get
		{
			int count = 0;
			foreach (Transform t in furnitureGroup)
			{
				DanceFloor danceFloor = t.GetComponent<DanceFloor>();
				if (danceFloor != null && danceFloor.state == DanceFloorStateEnum.Breeding) count++;
			}
			return count;
		}
	}

	public void Awake()
	{
		instance = this;
	}

	public override void Start()
	{
		InitGrid();

		HUDManager hud = HUDManager.instance;
		if (popup_PlantPatch_Actions == null) popup_PlantPatch_Actions = hud.GetPopupPrefabWithName("Object_PlantPatch") as Popup_PlantPatch_Edit;
		if (popup_Bunny_Actions == null) popup_Bunny_Actions = hud.GetPopupPrefabWithName("Object_Bunny") as Popup_Bunny_Actions;
		if (popup_Furniture_Actions == null) popup_Furniture_Actions = hud.GetPopupPrefabWithName("Object_Furniture") as Popup_Furniture_Edit;
		if (popup_Furniture_Interacting == null) popup_Furniture_Interacting = hud.GetPopupPrefabWithName("Object_FurnitureInteracting") as Popup_Furniture_Interacting;
		if (popup_BreedStart == null) popup_BreedStart = hud.GetPopupPrefabWithName("Object_BreedStart") as Popup_Breed_Start;
		if (popup_Breeding == null) popup_Breeding = hud.GetPopupPrefabWithName("Object_Breeding") as Popup_Breeding;

		initted = true;
	}

	public override void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
			initted = false;
		}
		base.OnDestroy();
	}

	/// <summary>
	/// Builds the grid once: surface rows dug out, the rest solid earth.
	/// </summary>
	public void InitGrid()
	{
		if (grid != null)
		{
			return;
		}

		grid = new ZoneGridElement[gridSizeX, gridSizeY];
		for (int x = 0; x < gridSizeX; x++)
		{
			for (int y = 0; y < gridSizeY; y++)
			{
				grid[x, y] = new ZoneGridElement(x, y);
				grid[x, y].digState = (y < surfaceRows) ? DigStateEnum.Rough : DigStateEnum.Blank;
			}
		}

		skyGridElement.aStarObstacle = true;

		for (int x = 0; x < gridSizeX; x++)
		{
			for (int y = 0; y < gridSizeY; y++)
			{
				UpdateTile(grid[x, y]);
			}
		}
	}

	public ZoneGridElement GetTile(int inX, int inY)
	{
		if (grid == null)
		{
			InitGrid();
		}

		if (inX < 0 || inY < 0 || inX >= gridSizeX || inY >= gridSizeY)
		{
			return null;
		}
		return grid[inX, inY];
	}

	/// <summary>
	/// The tile under a world position; above the grid that is the sky element.
	/// </summary>
	public ZoneGridElement GetTileAtPosition(Vector3 inPosition)
	{
		int row = Mathf.RoundToInt(-inPosition.y);
		if (row < 0)
		{
			return skyGridElement;
		}
		return GetTile(Mathf.RoundToInt(inPosition.x), row);
	}

	/// <summary>
	/// The dig state as a number (0 is solid earth); outside the grid counts as 0.
	/// </summary>
	public int GetDigStateForTile(int inX, int inY)
	{
		ZoneGridElement tile = GetTile(inX, inY);
		if (tile == null)
		{
			return 0;
		}
		return (int)tile.digState;
	}

	private DigStateEnum DigStateAt(int inX, int inY)
	{
		ZoneGridElement tile = GetTile(inX, inY);
		return (tile == null) ? DigStateEnum.Blank : tile.digState;
	}

	/// <summary>
	/// Picks the first tile type whose pattern matches the dig states around the tile, rebuilds the
	/// tile's art from it and takes over its walking and collision settings.
	/// </summary>
	private void UpdateTile(ZoneGridElement inTile)
	{
		int x = (int)inTile.position.x;
		int y = (int)inTile.position.y;

		TileType match = null;
		foreach (TileType tileType in tileTypes)
		{
			bool matches = true;
			foreach (PatternEntry entry in tileType.patternEntries)
			{
				if (DigStateAt(x + (int)entry.pos.x, y + (int)entry.pos.y) != entry.digState)
				{
					matches = false;
					break;
				}
			}
			if (matches)
			{
				match = tileType;
				break;
			}
		}

		if (inTile.tileObject != null) Destroy(inTile.tileObject);
		if (inTile.tileObjectPretty != null) Destroy(inTile.tileObjectPretty);
		inTile.tileObject = null;
		inTile.tileObjectPretty = null;
		inTile.collisionType = TileCollisionType.none;
		inTile.roomType = TileRoomType.environment;

		if (match != null)
		{
			bool lowQuality = PlatformManager.instance.qualityLevel <= PlatformQualityLevel.Low;
			inTile.tileObject = CreateTileObject((lowQuality && match.prefabLQ != null) ? match.prefabLQ : match.prefab, x, y, match.zRot);
			inTile.tileObjectPretty = CreateTileObject((lowQuality && match.prettyPrefabLQ != null) ? match.prettyPrefabLQ : match.prettyPrefab, x, y, match.zRot);
			inTile.collisionType = match.collisionType;
			inTile.roomType = match.roomType;
		}

		inTile.aStarObstacle = inTile.digState == DigStateEnum.Blank || (match != null && match.aStarObstacle);
		UpdateTileDecoration(inTile);
		UpdateTileColor(inTile);
	}

	/// <summary>
	/// Puts the tile's wallpaper, floor and pipe materials on the wall, floor and pipe of its art.
	/// </summary>
	public void UpdateTileDecoration(ZoneGridElement inTile)
	{
		ZoneTile art = (inTile.tileObject != null) ? inTile.tileObject.GetComponent<ZoneTile>() : null;
		if (art == null)
		{
			return;
		}
		SetDecoration(art.wall, inTile.wallPaperId);
		SetDecoration(art.floor, inTile.floorId);
		SetDecoration(art.pipe, inTile.pipeId);
	}

	private void SetDecoration(Renderer inRenderer, string inDefID)
	{
		InventoryItemDef itemDef = (inDefID != string.Empty) ? MonoSingleton<ItemData>.instance.GetItemDefWithDefID(inDefID) : null;
		if (inRenderer != null && itemDef != null && itemDef.decorationMat != null)
		{
			inRenderer.material = itemDef.decorationMat;
		}
	}

	private GameObject CreateTileObject(GameObject inPrefab, int inX, int inY, float inZRot)
	{
		if (inPrefab == null)
		{
			return null;
		}

		GameObject tileObject = (GameObject)Instantiate(inPrefab, new Vector3(inX, -inY, 0f), Quaternion.Euler(0f, 0f, inZRot));
		tileObject.transform.parent = tilesGroup;
		tileObject.name = inPrefab.name + "_" + inX + "_" + inY;
		return tileObject;
	}

	/// <summary>
	/// Changes a tile's dig state and redraws it and its neighbours.
	/// </summary>
	public void SetDigState(ZoneGridElement inTile, DigStateEnum inDigState)
	{
		inTile.digState = inDigState;
		int x = (int)inTile.position.x;
		int y = (int)inTile.position.y;
		for (int i = -1; i <= 1; i++)
		{
			for (int j = -1; j <= 1; j++)
			{
				ZoneGridElement tile = GetTile(x + i, y + j);
				if (tile != null)
				{
					UpdateTile(tile);
				}
			}
		}
	}

	/// <summary>
	/// Called when a pet has dug out a tagged tile: the tile opens and the player earns the dig
	/// layer's experience.
	/// </summary>
	public void DigTile(ZoneGridElement inTile)
	{
		TagTileForDig(inTile, false);
		inTile.isBeingWorkedOn = false;
		SetDigState(inTile, DigStateEnum.Rough);
		MonoSingleton<GemSpawner>.instance.SpawnRandomGemOften(inTile.position);

		DigLayerDef layerDef = GetDigLayerDef((int)inTile.position.y);
		if (layerDef != null && layerDef.giveExperience > 0)
		{
			PlayerData.instance.AddExperienceWithText(layerDef.giveExperience, new Vector3(inTile.position.x, -inTile.position.y, 0f));
		}
	}

	/// <summary>
	/// Called when a pet has filled a tagged tile back with earth.
	/// </summary>
	public void FillTile(ZoneGridElement inTile)
	{
		TagTileForFill(inTile, false);
		inTile.isBeingWorkedOn = false;
		SetDigState(inTile, DigStateEnum.Blank);
	}

	public DigLayerDef GetDigLayerDef(int inRow)
	{
		if (PlayerData.instance.digLayerDefs == null)
		{
			return null;
		}

		foreach (DigLayerDef layerDef in PlayerData.instance.digLayerDefs)
		{
			if (layerDef.layerID == inRow / rowsPerDigLayer)
			{
				return layerDef;
			}
		}
		return null;
	}

	/// <summary>
	/// A tile can be dug once the player reached its dig layer's level.
	/// </summary>
	public bool IsTileReachable(ZoneGridElement inTile)
	{
		DigLayerDef layerDef = GetDigLayerDef((int)inTile.position.y);
		return layerDef == null || PlayerData.instance.level >= layerDef.requiredLevel;
	}

	public void TagTileForDig(ZoneGridElement inTile, bool inTag)
	{
		if (inTag)
		{
			if (!inTile.tag_Dig && inTile.digState == DigStateEnum.Blank && IsTileReachable(inTile))
			{
				inTile.tag_Dig = true;
				digTiles.Add(inTile);
			}
		}
		else if (inTile.tag_Dig)
		{
			inTile.tag_Dig = false;
			digTiles.Remove(inTile);
		}
		UpdateTileColor(inTile);
	}

	public void TagTileForFill(ZoneGridElement inTile, bool inTag)
	{
		if (inTag)
		{
			if (!inTile.tag_Fill && inTile.digState != DigStateEnum.Blank && inTile.allowFilling && inTile.furnitureCount == 0 && (int)inTile.position.y >= surfaceRows)
			{
				inTile.tag_Fill = true;
				fillTiles.Add(inTile);
			}
		}
		else if (inTile.tag_Fill)
		{
			inTile.tag_Fill = false;
			fillTiles.Remove(inTile);
		}
		UpdateTileColor(inTile);
	}

	public void ShowNonReachableDigTiles(bool inShow)
	{
		showNonReachable = inShow;
		UpdateTileColorsForDigTiles(false);
	}

	/// <summary>
	/// Tints every tile by its marking; inReset puts every tile back to its plain colour.
	/// </summary>
	public void UpdateTileColorsForDigTiles(bool inReset)
	{
		for (int x = 0; x < gridSizeX; x++)
		{
			for (int y = 0; y < gridSizeY; y++)
			{
				ZoneGridElement tile = GetTile(x, y);
				if (inReset)
				{
					SetTileColor(tile, Color.white);
				}
				else
				{
					UpdateTileColor(tile);
				}
			}
		}
	}

	public void UpdateTileColor(ZoneGridElement inTile)
	{
		Color color = Color.white;
		if (inTile.tag_Dig)
		{
			color = colorDigTile;
		}
		else if (inTile.tag_Fill)
		{
			color = colorFillTile;
		}
		else if (showNonReachable && inTile.digState == DigStateEnum.Blank && !IsTileReachable(inTile))
		{
			color = colorNonReachable;
		}
		else if (interactMode == InteractMode.Fill && inTile.digState != DigStateEnum.Blank && (!inTile.allowFilling || inTile.furnitureCount > 0))
		{
			color = colorNonReachable;
		}
		SetTileColor(inTile, color);
	}

	private void SetTileColor(ZoneGridElement inTile, Color inColor)
	{
		if (inTile.tileObject != null && inTile.tileObject.GetComponent<Renderer>() != null)
		{
			inTile.tileObject.GetComponent<Renderer>().material.color = inColor;
		}
	}

	public void SetInteractMode(InteractMode inMode)
	{
		interactMode = inMode;
		if (inMode != InteractMode.Normal)
		{
			SelectTouchable(null);
		}
		UpdateTileColorsForDigTiles(false);
	}

	/// <summary>
	/// A tap that no touchable took: tags or untags the tile under it in the dig and fill modes,
	/// paints the room under it in paint mode, and otherwise clears the selection.
	/// </summary>
	public override bool TouchRelease()
	{
		Camera cam = MonoSingletonNoCreate<Camera_Underground>.instance.cam;
		Vector2 touchPos = GetTouchPos();
		Vector3 worldPos = cam.ScreenToWorldPoint(new Vector3(touchPos.x, touchPos.y, -cam.transform.position.z));
		ZoneGridElement tile = GetTileAtPosition(worldPos);

		if (tile == null || tile == skyGridElement || interactMode == InteractMode.Normal)
		{
			SelectTouchable(null);
			return true;
		}

		switch (interactMode)
		{
		case InteractMode.Dig:
			TagTileForDig(tile, !tile.tag_Dig);
			break;
		case InteractMode.Fill:
			TagTileForFill(tile, !tile.tag_Fill);
			break;
		case InteractMode.Paint:
			PaintRoom(tile);
			break;
		}
		return true;
	}

	/// <summary>
	/// Gives the room of the tile (the dug tiles of its room type joined to it) the selected
	/// wallpaper, floor or pipe, paying its price.
	/// </summary>
	public void PaintRoom(ZoneGridElement inTile)
	{
		if (paintItemDef == null || inTile.digState == DigStateEnum.Blank || !PlayerData.instance.CanAfford(paintItemDef, true))
		{
			return;
		}
		if (paintItemDef.storeCost > 0)
		{
			PlayerData.instance.SubtractGemsWithText(paintItemDef.storeCost, new Vector3(inTile.position.x, -inTile.position.y, 0f));
		}
		if (paintItemDef.decorationQuest != "-1" && paintItemDef.decorationQuest != string.Empty)
		{
			MonoSingleton<QuestData>.instance.IncrementQuestWithID(paintItemDef.decorationQuest);
		}

		List<ZoneGridElement> open = new List<ZoneGridElement>();
		HashSet<ZoneGridElement> room = new HashSet<ZoneGridElement>();
		open.Add(inTile);
		room.Add(inTile);
		while (open.Count > 0)
		{
			ZoneGridElement tile = open[open.Count - 1];
			open.RemoveAt(open.Count - 1);

			switch (paintItemDef.decorationType)
			{
			case DecorationType.Wallpaper:
				tile.wallPaperId = paintItemDef.defID;
				break;
			case DecorationType.Floor:
				tile.floorId = paintItemDef.defID;
				break;
			case DecorationType.Pipe:
				tile.pipeId = paintItemDef.defID;
				break;
			}
			UpdateTileDecoration(tile);

			foreach (ZoneGridElement next in GetNeighbors(tile))
			{
				if (next != null && next.digState != DigStateEnum.Blank && next.roomType == inTile.roomType && !room.Contains(next))
				{
					room.Add(next);
					open.Add(next);
				}
			}
		}
	}

	private ZoneGridElement[] GetNeighbors(ZoneGridElement inTile)
	{
		int x = (int)inTile.position.x;
		int y = (int)inTile.position.y;
		return new ZoneGridElement[] { GetTile(x + 1, y), GetTile(x - 1, y), GetTile(x, y + 1), GetTile(x, y - 1) };
	}

	/// <summary>
	/// Path over walkable tiles from start to goal, both included; empty when there is none.
	/// inMaxSteps above 0 gives up after that many expanded tiles. Safe to call from a worker thread.
	/// </summary>
	public List<ZoneGridElement> AStarSearch(int inStartX, int inStartY, int inGoalX, int inGoalY, int inMaxSteps = 0)
	{
		List<ZoneGridElement> path = new List<ZoneGridElement>();

		lock (aStarLock)
		{
			ZoneGridElement start = GetTile(inStartX, inStartY);
			ZoneGridElement goal = GetTile(inGoalX, inGoalY);
			if (start == null || goal == null || (goal.aStarObstacle && goal != start))
			{
				return path;
			}

			aStarSearchID++;
			PriorityQueue open = new PriorityQueue();
			HashSet<ZoneGridElement> closed = new HashSet<ZoneGridElement>();

			start.aStarSearchID = aStarSearchID;
			start.aStarCostSoFar = 0f;
			start.aStarParent = null;
			start.aStarEstimatedTotalCost = Distance(start, goal);
			open.Push(start);

			int steps = 0;
			while (open.GetLength() > 0)
			{
				ZoneGridElement current = open.Pop();
				if (current == goal)
				{
					for (ZoneGridElement node = goal; node != null; node = node.aStarParent)
					{
						path.Insert(0, node);
					}
					break;
				}

				closed.Add(current);
				steps++;
				if (inMaxSteps > 0 && steps > inMaxSteps)
				{
					break;
				}

				foreach (ZoneGridElement next in GetNeighbors(current))
				{
					if (next == null || next.aStarObstacle || closed.Contains(next))
					{
						continue;
					}

					float cost = current.aStarCostSoFar + 1f;
					if (next.aStarSearchID != aStarSearchID || cost < next.aStarCostSoFar)
					{
						next.aStarSearchID = aStarSearchID;
						next.aStarCostSoFar = cost;
						next.aStarParent = current;
						next.aStarEstimatedTotalCost = cost + Distance(next, goal);
						if (open.Contains(next))
						{
							open.Remove(next);
						}
						open.Push(next);
					}
				}
			}
		}

		return path;
	}

	private static float Distance(ZoneGridElement a, ZoneGridElement b)
	{
		return System.Math.Abs(a.position.x - b.position.x) + System.Math.Abs(a.position.y - b.position.y);
	}

	/// <summary>
	/// Selects a plant patch, pet or piece of furniture and shows the popup that follows it; null
	/// clears the selection and hides that popup.
	/// </summary>
	public void SelectTouchable(Touchable inTouchable)
	{
		// Cleared before hiding, so a popup that deselects while closing finds nothing selected.
		Popup lastPopup = selectionPopup;
		Transform lastPlantPatch = selectedPlantPatch;
		selectionPopup = null;
		selectedTouchable = null;
		selectedBunny = null;
		selectedFurniture = null;
		selectedPlantPatch = null;

		if (lastPlantPatch != null)
		{
			lastPlantPatch.GetComponent<PlantPatch>().UnHighlight();
		}

		if (lastPopup != null && lastPopup.shown)
		{
			lastPopup.Hide();
		}

		if (inTouchable == null)
		{
			return;
		}

		selectedTouchable = inTouchable;
		PlantPatch plantPatch = inTouchable.GetComponent<PlantPatch>();
		DanceFloor danceFloor = inTouchable.GetComponent<DanceFloor>();
		Furniture furniture = inTouchable.GetComponent<Furniture>();

		if (plantPatch != null)
		{
			selectedPlantPatch = inTouchable.transform;
			plantPatch.Highlight();
			selectionPopup = popup_PlantPatch_Actions;
		}
		else if (inTouchable.GetComponent<FSMBunny>() != null)
		{
			selectedBunny = inTouchable.transform;
			// While the bunny card is open it shows the selected pet itself.
			if (!(HUDManager.instance.activePopup is Popup_Bunny_Card))
			{
				selectionPopup = popup_Bunny_Actions;
			}
		}
		else if (danceFloor != null)
		{
			selectedFurniture = inTouchable.transform;
			// Breeding shows its time left; two pets on an idle floor may breed; otherwise the floor is edited as furniture.
			selectionPopup = (danceFloor.state == DanceFloorStateEnum.Breeding) ? (Popup)popup_Breeding
				: (danceFloor.state == DanceFloorStateEnum.Idle && danceFloor.getInteractBunnies().Count == 2) ? (Popup)popup_BreedStart : popup_Furniture_Actions;
		}
		else if (furniture != null)
		{
			selectedFurniture = inTouchable.transform;
			selectionPopup = (furniture.isAMine || furniture.IsInteracting()) ? (Popup)popup_Furniture_Interacting : popup_Furniture_Actions;
		}

		if (selectionPopup != null)
		{
			selectionPopup.followTransform = inTouchable.transform;
			selectionPopup.Show();
		}
	}

	/// <summary>
	/// Pets, eggs and pets being bred all take a place in the den.
	/// </summary>
	public bool CanAddMoreBunniesToWorld()
	{
		return numBunniesInWorld + numEggsInWorld + numFetusesInWorld < PlayerData.instance.maxBunnies;
	}

	/// <summary>
	/// Pets in the den and in the inventory.
	/// </summary>
	public int GetTotalOwnedBunnyCount()
	{
		int count = numBunniesInWorld;
		foreach (InventoryItem item in PlayerData.instance.inventoryItemList)
		{
			if (item.itemDef != null && item.itemDef.itemType == InventoryType.Bunny)
			{
				count++;
			}
		}
		return count;
	}
}

/*
 * Manages one piece of furniture in the underground zone: a draggable object that loads a display
 * mesh, occupies grid tiles, seats bunnies at interact nodes and plays idle and interact animation
 * and sound. Init runs its setup once and registers the object with the furniture controller. A
 * drag goes through TouchDragStart, TouchDrag and TouchDragRelease, which check the spot, then
 * place the object or send it back. Sell and ReturnToInventory undo the tile claims, quest credit
 * and bunny seating. Mines earn gems from seated bunnies, online and for offline time; movers
 * drive on wheel colliders. interactNodesBeingUsed runs parallel to interactNodes, and
 * affectedElements lists the tiles whose furnitureCount this object raised.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

public class Furniture : DragObject {
	/// <summary>
	/// Handle for the looping "Gem Dig" fade sound that UpdateMineOnCamera adds while a mine is
	/// worked and not full; it is null when no sound is registered.
	/// </summary>
	[System.NonSerialized]
	public AudioManager.FadeMusicItem fadeItemInst;
	
	/// <summary>
	/// Set in Init when the platform quality is High or above. When it is false, Init destroys the
	/// shadow object and UpdateShadow only hides it.
	/// </summary>
	[System.NonSerialized]
	public bool useShadow;
	
	/// <summary>
	/// A prefab here takes precedence over furnitureMeshResource in LoadMesh. UnloadMesh only
	/// destroys meshes that came from the resource name.
	/// </summary>
	public GameObject furnitureMesh;
	public string furnitureMeshResource = string.Empty;
	
	/// <summary>
	/// Mines get four corner tiles, sparkle chunks and gem spawns in Init, cannot be dragged, and
	/// are never sent back by ReturnToInventory.
	/// </summary>
	public bool isAMine = false;
	/// <summary>
	/// Eggs, like mines, leave ReturnToInventory early and skip all of its cleanup.
	/// </summary>
	public bool isAnEgg = false;
	public int minLevel = 0;
	public int maxLevel = 100;
	
	/// <summary>
	/// Prefab for the mine's sparkle overlay. Its instance sits in the zone's HUD group rather than
	/// under this object.
	/// </summary>
	public GameObject mineSparkly;
	GameObject mineSparklyInst;
	/// <summary>
	/// Grid tiles whose furnitureCount this object has incremented. Every removal path decrements
	/// each one and clears the list, so a tile's count stays equal to the number of furniture
	/// covering it.
	/// </summary>
	List<ZoneGridElement> affectedElements = new List<ZoneGridElement>();
	/// <summary>
	/// Sparkle chunks, one per corner tile of a mine, found by child name in Init and toggled by
	/// UpdateMineSparkly.
	/// </summary>
	private GameObject leftTopSparkly;
	private GameObject leftBottomSparkly;
	private GameObject rightTopSparkly;
	private GameObject rightBottomSparkly;
	/// <summary>
	/// The four tiles under a mine, looked up in Init from its position. The dug-out checks treat a
	/// mine as absent when any of them is null.
	/// </summary>
	private ZoneGridElement leftTop;
	private ZoneGridElement leftBottom;
	private ZoneGridElement rightTop;
	private ZoneGridElement rightBottom;
	
	private int idlePlayNum = 0;
	
	/// <summary>
	/// Prefab holding the eight gem display slots. Its instance is parented to this object and
	/// stays hidden until enough gems build up.
	/// </summary>
	public GameObject mineGemSpawns;
	MineGemSpawns mineGemSpawnsInst;
	GameObject mineGemSpawnsInstObj;
	public Transform mineGemSpawnsLocator;
	
	/// <summary>
	/// Set by InteractStart and cleared by InteractEnd.
	/// </summary>
	public bool lastWasInteracting = false;
	/// <summary>
	/// Remembers the maxed state from the last UpdateMineOnCamera call, so the animation swap runs
	/// once per change and not every frame.
	/// </summary>
	private bool lastWasMaxedOut = false;
	
	/// <summary>
	/// Set only when SetPlaceQuest actually incremented a quest, so Sell and ReturnToInventory
	/// decrement it only in that case.
	/// </summary>
	public bool didSetPlaceQuest = false;
	public bool didSetInteractQuest = false;
	/// <summary>
	/// In TouchDrag, overlap with another piece is ignored only when this flag is set and that
	/// piece has allowPlacementInFront.
	/// </summary>
	public bool ignorePlacementLimit = false;
	public bool allowPlacementInFront = false;
	
	/// <summary>
	/// True when a drag begins inside the camera's border zone. Border scrolling is held back until
	/// the touch first leaves the border, so the camera does not scroll the moment a drag starts
	/// near the edge.
	/// </summary>
	bool startedInDragBorder = false;
	
	/// <summary>
	/// The live mesh instance that LoadMesh creates. Node lookups, colors, wheel meshes and
	/// animations all search under it.
	/// </summary>
	[HideInInspector]
	public GameObject mesh;
	Renderer meshRenderer;
	
	/// <summary>
	/// Guards ReturnToInventory so a second call does not repeat the cleanup.
	/// </summary>
	bool returningToInventory = false;
	
	bool isDragging = false;
	/// <summary>
	/// Records whether the furniture mode bar was shown, so a drag can hide it and the release can
	/// show it again.
	/// </summary>
	bool modeBarOpen = false;
	
	/// <summary>
	/// While the drag spot is invalid, the object is lifted this far toward the camera.
	/// </summary>
	float liftZOffset = 1f;
	
	/// <summary>
	/// World z the object is held at while dragging; it is also added to the camera distance when
	/// converting the touch point.
	/// </summary>
	public float zDepth = 0f;
	public bool ejectBunniesOnCollide = true;
	/// <summary>
	/// Unless set, TouchDrag rejects grid rows 2 and above the surface, as well as the sky tile.
	/// </summary>
	public bool allowOnTopLevel = false;
	
	/// <summary>
	/// Collider trigger setting restored on drag release. During a drag the collider is forced to
	/// be a trigger.
	/// </summary>
	public bool boxColliderIsTrigger = false;
	
	/// <summary>
	/// Reset to 0 by the offline credit pass when there are no interact nodes.
	/// </summary>
	public double lastUpdateTime;
	
	/// <summary>
	/// Gems stored in a mine, kept as a double so small per-frame gains add up. They are clamped to
	/// the item's furnitureGemsMax.
	/// </summary>
	public double currentGems = 0;
	/// <summary>
	/// Integer part of currentGems at the last gem display refresh, so the eight slots are rebuilt
	/// only when a whole gem is crossed.
	/// </summary>
	int lastIntGems = 0;
	
	public bool editSpin = true;
	/// <summary>
	/// When true, the object is parented to the zone furniture group, counted in
	/// Zone.furnitureCount and kept in the furniture data manager; subclasses can turn this off.
	/// </summary>
	protected bool parentsToFurnitureGroup = true;
	
	/// <summary>
	/// Position at drag start. It is restored when an already placed piece is dropped on an invalid
	/// spot.
	/// </summary>
	Vector3 lastGoodDragPosition;
	bool validDragPosition = false;
	
	/// <summary>
	/// One flag per entry of interactNodes, sized in Init. true means a bunny occupies that node.
	/// </summary>
	[HideInInspector]
	public bool[] interactNodesBeingUsed;
	
	/// <summary>
	/// Y rotation applied at drag start and at drag release.
	/// </summary>
	public float gameRotation = 0f;
	public float gameRotationMax = 180f;
	
	[HideInInspector]
	public float gameHue;
	
	/// <summary>
	/// Blob shadow placed by UpdateShadow. Init destroys it or moves it under the zone shadow
	/// group, depending on useShadow.
	/// </summary>
	public GameObject shadowObject;
	RaycastHit floorCollideHit;
	/// <summary>
	/// Length of the downward shadow ray, and the distance at which the shadow has shrunk to
	/// nothing.
	/// </summary>
	float shadowHeight = 3f;
	
	/// <summary>
	/// Movers drive themselves along the floor on their wheel colliders while bunnies interact with
	/// them.
	/// </summary>
	public bool mover = false;
	public float moverSpeedMax = 1.5f;
	public float moverAccel = 1f;
	public float moverWheelSpeedMax = 1.5f;
	float moverWheelSpeed;
	public WheelCollider[] moverWheels;
	Transform[] moverWheelMeshes;
	public string[] moverWheelMeshNames;
	
	/// <summary>
	/// Movers alternate between two phases: turning in place to face moverRotateTo, then driving.
	/// false means the turn is still in progress.
	/// </summary>
	bool moverFinishedRotate = false;
	/// <summary>
	/// Number of consecutive grounded drive frames. After 10 frames at near-zero speed, the mover
	/// counts as stuck and turns around.
	/// </summary>
	int moverDidAddForce = 0;
	
	/// <summary>
	/// Target Y angle for a mover. It flips between -90 and 90 on wall hits and when stuck.
	/// </summary>
	float moverRotateTo = -90f;
	
	public float motorTorque;
	/// <summary>
	/// Added to the mesh when a loop sound is driven by an animation event. Clearing its soundName
	/// silences the event sound.
	/// </summary>
	AnimationEventSound animSoundComponent;
	
	/// <summary>
	/// Switched on and off for mines by UpdateMineOnCamera, together with the box collider,
	/// depending on whether the mine is dug out.
	/// </summary>
	public bool interactive = false;
	
	/// <summary>
	/// When true, only the node at interactSequenceID is active at a time, and
	/// IncrementInteractSequenceID cycles it through the occupied nodes.
	/// </summary>
	public bool interactSequence = false;
	public FurnitureInteractNode[] interactNodes;
	
	public bool rotator = false;
	/// <summary>
	/// Mesh children found by objName in Init and spun by UpdateRotator.
	/// </summary>
	public FurnitureInteractRotator[] rotatorNodes;
	
	/// <summary>
	/// Effect object hidden in Init, shown with particles restarted in InteractStart, and hidden
	/// again in InteractEnd. It can instead be found by objectActivateOnInteractName under the
	/// mesh.
	/// </summary>
	public GameObject objectActivateOnInteract;
	public string objectActivateOnInteractName = string.Empty;
	
	public string audioInteractStart;
	public string audioInteractStop;
	public string audioInteract;
	
	public string animOnIdle = string.Empty;
	
	//Used if the anim has an event on it to play a different sound than the audioInteract
	public bool audioInteractUsesAnimForLoop;
	public string animOnInteract = string.Empty;
	
	/// <summary>
	/// Looping interact sound started by InteractStart and stopped by InteractEnd.
	/// </summary>
	AudioObject audioInteractInst;
	
	/// <summary>
	/// Index of the one active node when interactSequence is set. It is reset to 0 whenever all
	/// nodes are switched off.
	/// </summary>
	int interactSequenceID = 0;
	
	public string audioIdle;
	
	//Used if the anim has an event on it to play a different sound than the audioIdle
	public bool audioIdleUsesAnimForLoop;
	/// <summary>
	/// One-shot idle sound from Init. InteractStart pauses it and InteractEnd replays it from the
	/// start.
	/// </summary>
	AudioObject audioIdleInst;
	
	public bool isOnCamera = true;
	
	/// <summary>
	/// Read by the mine, mover and rotator updates to decide whether the furniture is being worked.
	/// </summary>
	public bool isInteracting = false;
	
	/// <summary>
	/// Cached in Init.
	/// </summary>
	public Transform trans;
	
	Camera_Underground mainCamComp;
	
	/// <summary>
	/// Taken from the object's collider in Init and re-fetched in TouchDrag if it is missing. Init
	/// reads its bounds straight away, so the collider must be a BoxCollider.
	/// </summary>
	public BoxCollider boxCollider;
	/// <summary>
	/// Snapshot of the collider bounds taken in Init. MineUpdateAllowDigging and UpdateTiles derive
	/// their tile rectangle from this snapshot, not from the live collider.
	/// </summary>
	public Bounds colliderBounds;
	
	//Used for deltaDrag checks
	public Vector3 lastPos;
	public Vector3 lastPosOptimized;
	Vector3 lastCamPos;
	
	/// <summary>
	/// Rigidbody settings as they were at Init; PausePhysics(false) restores these values.
	/// </summary>
	bool isKinematic = false;
	bool useGravity = false;

	public DeltaRemoteSerializable<BVModels.FurnitureState> serializer;
	/// <summary>
	/// Makes Init a one-time setup even if it is called again.
	/// </summary>
	protected bool initted = false;

	List<FSMBunny> bunniesEjected;

	Vector3 oldColliderSize;

	double bunnyEjected = -1;

	/// <summary>
	/// Mirrors the ReturnToInventory cleanup, but first pays out the store sell value and logs the
	/// sale, and finally destroys the object instead of handing it back.
	/// </summary>
	public void Sell ()
	{
		PlayerData.instance.AddGems (itemDef.storeSellValue, true, 0f);
		LoggingControl.logCurrencyAction(LogCurrencyType.Gems, itemDef.storeSellValue, PlayerData.instance.gems, LogCurrencySourceType.Store, LogCurrencySourceId.Furniture, itemDef.defID);

		LoggingControl.logInventoryAction(guid,
			LogInvItemType.Furniture,
			"-1",
			LogInvAction.Sell,
			0,
			-1);

		CountData.instance.IncrementCount (itemDef.defID, CountType.FurnitureSold, 1);
		
		// Clears the zone selection so nothing keeps pointing at the object about to be destroyed.
		zone.SelectTouchable (null);
		if (didSetPlaceQuest && itemDef.furniturePlaceQuest != "-1"){
			MonoSingleton<QuestData>.instance.DecrementQuestWithID(itemDef.furniturePlaceQuest, guid);
		}
		
		// Removes this object from the contact lists of touching furniture. Their drop effects and
		// place quest fire only when that list is empty, so a stale entry would silence them.
		foreach(GameObject go in currentCollideObjects){
			if (go != null) {
				Furniture furn = go.GetComponent<Furniture> ();
				
				if (furn != null) {
					furn.OnCollisionExit (gameObject);
				}
			}
		}
		
		// A row refresh is needed only when a tile's count drops to zero, matching UpdateTiles,
		// which refreshes when a count rises to one.
		foreach (ZoneGridElement zge in affectedElements) {
			zge.furnitureCount--;
			if (zge.furnitureCount == 0)
				MonoSingleton<GridSelectManager>.instance.UpdateRow ((int)zge.position.y);
		}
		affectedElements.Clear ();
		
		EjectBunnies ();
		
		Destroy (shadowObject);
		
		if (zone != null) {
			Zone.instance.furnitureCount--;
			PlayerData.instance.UpdatePlayerUI ();
		}
		
		if (parentsToFurnitureGroup) {
			FurnitureDataControl.instance.dataManager.removeChild(this);
		}
		
		Destroy (gameObject);
	}
	
	/// <summary>
	/// True only when all four corner tiles exist and every one is Rough. Any missing tile, as on
	/// non-mine furniture, gives false.
	/// </summary>
	public bool IsMineDugOut(){
		if (leftTop == null || leftBottom == null || rightTop == null || rightBottom == null) {
			return false;
		}
		
		if (leftTop.digState != DigStateEnum.Rough || leftBottom.digState != DigStateEnum.Rough ||
		    rightTop.digState != DigStateEnum.Rough || rightBottom.digState != DigStateEnum.Rough) {
			return false;
		} else {
			return true;
		}
	}
	
	/// <summary>
	/// True as soon as any one corner tile is Rough; false when a corner tile is missing.
	/// </summary>
	public bool IsMineShowing(){
		if (leftTop == null || leftBottom == null || rightTop == null || rightBottom == null) {
			return false;
		}
		
		if (leftTop.digState == DigStateEnum.Rough || leftBottom.digState == DigStateEnum.Rough ||
		    rightTop.digState == DigStateEnum.Rough || rightBottom.digState == DigStateEnum.Rough) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Each sparkle chunk is hidden once its tile is Rough and shown otherwise. The
	/// activeInHierarchy checks skip calls when nothing changes.
	/// </summary>
	void UpdateMineSparkly(){
		if (leftTop == null || leftBottom == null || rightTop == null || rightBottom == null) {
			return;
		}
		
		if (leftTop.digState == DigStateEnum.Rough) {
			if (leftTopSparkly.activeInHierarchy) {
				leftTopSparkly.SetActiveRecursively(false);
			}
		} else if (leftTop.digState != DigStateEnum.Rough) {
			if (!leftTopSparkly.activeInHierarchy) {
				leftTopSparkly.SetActiveRecursively(true);
			}
		}
		
		if (leftBottom.digState == DigStateEnum.Rough) {
			if (leftBottomSparkly.activeInHierarchy) {
				leftBottomSparkly.SetActiveRecursively(false);
			}
		} else if (leftBottom.digState != DigStateEnum.Rough) {
			if (!leftBottomSparkly.activeInHierarchy) {
				leftBottomSparkly.SetActiveRecursively(true);
			}
		}
		
		if (rightTop.digState == DigStateEnum.Rough) {
			if (rightTopSparkly.activeInHierarchy) {
				rightTopSparkly.SetActiveRecursively(false);
			}
		} else if (rightTop.digState != DigStateEnum.Rough) {
			if (!rightTopSparkly.activeInHierarchy) {
				rightTopSparkly.SetActiveRecursively(true);
			}
		}
		
		if (rightBottom.digState == DigStateEnum.Rough) {
			if (rightBottomSparkly.activeInHierarchy) {
				rightBottomSparkly.SetActiveRecursively(false);
			}
		} else if (rightBottom.digState != DigStateEnum.Rough) {
			if (!rightBottomSparkly.activeInHierarchy) {
				rightBottomSparkly.SetActiveRecursively(true);
			}
		}
	}
	
	/// <summary>
	/// The new mesh is parented at the local origin and turned 180 degrees about Y. It is named
	/// after the item's in-game name, and its renderer is cached.
	/// </summary>
	void LoadMesh(){
		if (furnitureMesh != null) {
			//Load the mesh reference
			mesh = Instantiate(furnitureMesh) as GameObject;
		} else { 
			if (furnitureMeshResource != string.Empty) {
				//Load up the mesh resource
				mesh = MonoSingleton<PrefabManager>.instance.GetPrefabWithID("Furniture:"+furnitureMeshResource);
			}
		}
		
		if (mesh != null) {
			mesh.transform.parent = transform;
			
			mesh.transform.localPosition = Vector3.zero;
			mesh.transform.localRotation = Quaternion.identity;
			mesh.transform.Rotate(new Vector3(0, 180, 0));
			mesh.name = itemDef.inGameName;
			
			meshRenderer = mesh.GetComponent<Renderer>();
		}
	}
	
	/// <summary>
	/// Only destroys meshes loaded through the prefab manager; a directly assigned prefab instance
	/// is left alone.
	/// </summary>
	void UnloadMesh(){
		if (furnitureMesh == null && furnitureMeshResource != string.Empty) {
			Destroy (mesh);
			
			mesh = null;
			meshRenderer = null;
		}
	}
	
	/// <summary>
	/// Skips unregistering while the application is closing, or when the furniture controller is
	/// missing or not initialised.
	/// </summary>
	public override void OnDestroy(){
		if (!DataStateControl.applicationClosing) {
			if (!MonoSingletonNoCreate<FurnitureControl>.NullOrNotInitted()) {
				MonoSingletonNoCreate<FurnitureControl>.instance.UnregisterFurnitureObj(this);
			}
		}
		
		base.OnDestroy();
	}

	/// <summary>
	/// The guid is chosen in this order: an inGuid of 1 or more wins; otherwise an existing guid of
	/// 1 or more is kept; otherwise a new one is requested.
	/// </summary>
	public override void Init(int inGuid = -1 ){
		if(!initted)
		{
			base.Init(-1);

			initted = true;

			MonoSingletonNoCreate<FurnitureControl>.instance.RegisterFurnitureObj(this);
			
			if(inGuid >= 1)
			{
				guid = inGuid;
			}
			else if(guid < 1)
			{
				if (isAMine) {
					guid = MonoSingletonNoCreate<NetworkControl>.instance.guidControl.requestGUID("normal");
				}else{
					guid = MonoSingletonNoCreate<NetworkControl>.instance.guidControl.requestGUID("normal");
				}
			}
			
			serializer = new DeltaRemoteSerializable<BVModels.FurnitureState>(this);
			
			useShadow = MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel >= PlatformQualityLevel.High;
			
			if (!useShadow) {
				if (shadowObject != null) {
					Destroy(shadowObject);
					shadowObject = null;
				}
			} else {
				if (shadowObject != null) {
					// The shadow is moved under the zone shadow group, so it no longer inherits
					// this object's movement and rotation; UpdateShadow positions it by hand.
					shadowObject.transform.parent = zone.shadowGroup;
				}
			}
			
			bunniesEjected = new List<FSMBunny>();
			
			trans = transform;
			boxCollider = GetComponent<Collider>() as BoxCollider;
			colliderBounds = boxCollider.bounds;
			
			mainCamComp = MonoSingletonNoCreate <Camera_Underground>.instance;
			
			if (GetComponent<Rigidbody>() != null) {
				// Saves the rigidbody settings before any drag or pause changes them, so
				// PausePhysics can put them back.
				isKinematic = GetComponent<Rigidbody>().isKinematic;
				useGravity = GetComponent<Rigidbody>().useGravity;
			}
			
			// LoadMesh has to run before the wheel, effect, anim-node and rotator lookups and the
			// color pass, since they all search under the mesh.
			LoadMesh();
			
			if (mover) {
				moverWheelMeshes = new Transform[moverWheelMeshNames.Length];
				
				for (int i = 0; i < moverWheelMeshNames.Length; i++) {
					moverWheelMeshes[i] = mesh.transform.FindChildByName(moverWheelMeshNames[i]);
				}
			}
			
			//Get the mine tiles if this furniture is a mine
			if (isAMine) {
				// Mine corner tiles are half a unit to each side; grid rows are world y negated,
				// and the int cast truncates toward zero. Example: a mine at (10, -5) gives x
				// (int)9.5 = 9 and (int)10.5 = 10, and rows (int)-4.5 * -1 = 4 and (int)-5.5 * -1
				// = 5, so tiles (9,4), (9,5), (10,4) and (10,5).
				leftTop = Zone.instance.GetTile ((int)(transform.position.x - 0.5f), (int)((transform.position.y + 0.5f)) * -1);
				leftBottom = Zone.instance.GetTile ((int)(transform.position.x - 0.5f), (int)((transform.position.y - 0.5f)) * -1);
				rightTop = Zone.instance.GetTile ((int)(transform.position.x + 0.5f), (int)((transform.position.y + 0.5f)) * -1);
				rightBottom = Zone.instance.GetTile ((int)(transform.position.x + 0.5f), (int)((transform.position.y - 0.5f)) * -1);
				
				// Mines cannot be dragged; touches on them pass through to the world.
				timeBeforeDrag = 0f;
				draggable = false;
				passThroughToWorldOnDrag = true;
				
				mineSparklyInst = (GameObject)Instantiate (mineSparkly);
				mineSparklyInst.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
				mineSparklyInst.SetActiveRecursively(false);
				mineSparklyInst.transform.parent = Zone.instance.hudGroup;
				
				GameObject mineGemSpawnsInstClone = (GameObject)Instantiate(mineGemSpawns);
				mineGemSpawnsInst = mineGemSpawnsInstClone.GetComponent<MineGemSpawns>();
				mineGemSpawnsInst.transform.parent = transform;
				// Gem slots sit 0.37 below the mine at z 3 and start hidden. UpdateMineAlways
				// shows them.
				mineGemSpawnsInst.transform.position = new Vector3(transform.position.x, transform.position.y-0.37f, 3);
				mineGemSpawnsInstObj = mineGemSpawnsInst.gameObject;
				mineGemSpawnsInstObj.SetActive(false);
				mineGemSpawnsInst.parentFurniture = this;
				
				// Chunk children map to corners as Chunk1 left-top, Chunk2 left-bottom, Chunk4
				// right-top and Chunk3 right-bottom.
				leftTopSparkly = mineSparklyInst.transform.FindChildByName("Chunk1").gameObject;
				leftBottomSparkly = mineSparklyInst.transform.FindChildByName("Chunk2").gameObject;
				rightTopSparkly = mineSparklyInst.transform.FindChildByName("Chunk4").gameObject;
				rightBottomSparkly = mineSparklyInst.transform.FindChildByName("Chunk3").gameObject;
			} else if (mover) {
				// Mines and movers have no drag delay; other furniture waits 0.1 before a drag
				// begins.
				timeBeforeDrag = 0f;
			}else{
				timeBeforeDrag = 0.1f;
			}
			
			if (parentsToFurnitureGroup) {
				// Adding to the zone count here is undone by Sell and ReturnToInventory.
				transform.parent = zone.furnitureGroup;
				Zone.instance.furnitureCount++;
			}
			
			PlayerData.instance.UpdatePlayerUI ();
			
			if (objectActivateOnInteractName != string.Empty) {
				objectActivateOnInteract = mesh.transform.FindChildByName (objectActivateOnInteractName).gameObject;
			}
			
			if (objectActivateOnInteract != null) {
				// Starts hidden; InteractStart shows it.
				objectActivateOnInteract.SetActiveRecursively(false);
			}
			
			//fill in the anim nodes
			foreach (FurnitureInteractNode fin in interactNodes) {
				foreach (FurnitureInteractNodeAnim fina in fin.anims) {
					if (mesh != null) {
						if (fina.animNodeName != string.Empty) {
							fina.animNode = mesh.transform.FindChildByName (fina.animNodeName);
						}
						
						if (fina.rotatorNodeName != string.Empty) {
							fina.rotatorNode = mesh.transform.FindChildByName (fina.rotatorNodeName);
						}
					}
				}
			}
			
			if (mesh != null) {
				foreach (FurnitureInteractRotator fir in rotatorNodes) {
					if (fir.objName != string.Empty) {
						fir.trans = mesh.transform.FindChildByName (fir.objName);
					}
				}
			}
			
			if (mesh != null && itemDef.furnitureColorDef != null) {
				//Set the furniture colors
				SetAllChildColors (mesh.transform, itemDef.furnitureColorDef.color);
			}
			
			gameObject.tag = "Furniture";
			touchableType = TouchableType.Furniture;
			
			// Sized to match interactNodes. All later code indexes both arrays with the same
			// index.
			interactNodesBeingUsed = new bool[interactNodes.Length];
			
			// The idle sound either plays once and is kept for pausing, or is tied to a
			// "PlayStartSound" event at time 0 on the idle clip, so it repeats with each loop of
			// the animation.
			if (!audioIdleUsesAnimForLoop) {
				//Just play the sound the one time
				if(!string.IsNullOrEmpty(audioIdle)) {
					audioIdleInst = AudioManager.PlaySound(audioIdle, transform);
				}
			} else {
				if (audioIdle != string.Empty) {
					if (animSoundComponent == null) {
						animSoundComponent = mesh.AddComponent<AnimationEventSound>();
					}
					
					AnimationEvent eventBeat = new AnimationEvent();
					eventBeat.functionName = "PlayStartSound";
					eventBeat.time = 0;
					
					animSoundComponent.soundName = audioIdle;
					
					if (mesh.GetComponent<Animation>() != null && mesh.GetComponent<Animation>()[animOnIdle] != null) {
						mesh.GetComponent<Animation>()[animOnIdle].clip.AddEvent (eventBeat);
					}
				}
			} 
			
			// The idle animation is restarted only when it is not already playing, so a running
			// loop is not reset.
			if (animOnIdle != string.Empty){
				if (mesh.GetComponent<Animation>() != null && !mesh.GetComponent<Animation>().IsPlaying(animOnIdle)) {
					mesh.GetComponent<Animation>().Stop();
					mesh.GetComponent<Animation>().Rewind(animOnIdle);
					mesh.GetComponent<Animation>().Play(animOnIdle);
				}
			}
		}
	}
	
	/// <summary>
	/// Recursively sets the shader color "_Color1" on the renderer of this transform and of every
	/// descendant.
	/// </summary>
	void SetAllChildColors(Transform inTrans, Color inColor){	
		if(inTrans.GetComponent<Renderer>() != null)
		{
			inTrans.GetComponent<Renderer>().material.SetColor("_Color1", inColor);
		}
		
		foreach (Transform child in inTrans){
			SetAllChildColors(child, inColor);
		}
	}
	
	public override void Start(){
		base.Start();
	}
	
	/// <summary>
	/// Returns the unused node nearest in x to inPosition, or -1. It also returns -1 when the piece
	/// is tilted more than 10 degrees about z. Example: free nodes at x 2 and 5 and a bunny at x 4
	/// give distances 2 and 1, so node 1 is chosen.
	/// </summary>
	public int GetFreeNodeID(Vector3 inPosition){
		int tReturnVal = -1;
		float tCompareVal = -1;
		float angle = Mathf.Abs(transform.localEulerAngles.z);
		
		if (angle >= 0 && angle <= 10 || angle >= 350 && angle <= 360) {
		
			for (int i = 0; i < interactNodesBeingUsed.Length; i++) {
				
				if (!interactNodesBeingUsed [i]) {
					float distDiff = Mathf.Abs (inPosition.x - interactNodes [i].interactNode.position.x); 
					
					// -1 is the "nothing found yet" marker, so the first free node is always taken
					// before distances are compared.
					if (tCompareVal == -1 || distDiff < tCompareVal) {
						tReturnVal = i;
						tCompareVal = distDiff;
					}
				}
			}
		}
		
		return tReturnVal;
	}
	
	public int InteractCount(){
		int returnVal = 0;
		
		for (int i = 0; i < interactNodesBeingUsed.Length; i++) {
			if(interactNodesBeingUsed[i]){
				returnVal++;
			}
		}
		
		return returnVal;
	}
	
	/// <summary>
	/// Returns true when at least one node is occupied, unless some node marked requiredForInteract
	/// is empty. In that case it returns false at once and switches every node off. As a side
	/// effect it updates node activity: all nodes on, or only the sequence node in sequence mode.
	/// </summary>
	public bool IsInteracting(){
		bool returnVal = false;
		for (int i = 0; i < interactNodes.Length; i++) {
			if (interactNodesBeingUsed[i]) {
				returnVal = true;
			}else if(!interactNodesBeingUsed[i] && interactNodes[i].requiredForInteract){
				returnVal = false;
				SetAllInteractNodesActive(false);
				return returnVal;
			}
		}
		
		if(!interactSequence){
			SetAllInteractNodesActive();
		}else{
			SetAllInteractNodesActive(returnVal);
		}
		
		return returnVal;
	}
	
	/// <summary>
	/// Moves interactSequenceID forward, wrapping, to the next occupied node and returns there
	/// without refreshing node activity. Example: three nodes occupied as [yes, no, yes] with id 0
	/// skip 1 and stop at 2. If the search comes back to the starting id, IsInteracting refreshes
	/// activity instead.
	/// </summary>
	public void IncrementInteractSequenceID(){
		int originalID = interactSequenceID;
		interactSequenceID = (interactSequenceID + 1) % interactNodes.Length;
		while(interactSequenceID != originalID){
			if(interactSequenceID >= interactNodes.Length){
				interactSequenceID = 0;
			}
			
			if(interactNodesBeingUsed[interactSequenceID]){
				return;
			}
			
			interactSequenceID = (interactSequenceID + 1) % interactNodes.Length;
		}
		
		IsInteracting();
	}
	
	/// <summary>
	/// Switching nodes off also resets the sequence to node 0. In sequence mode, only the node at
	/// interactSequenceID is turned on. Each occupied node whose state changes has its bunny
	/// refresh its interact animation.
	/// </summary>
	void SetAllInteractNodesActive(bool inActive = true){
		if (!inActive) {
			interactSequenceID = 0;
		}
		
		if(interactSequence && inActive){
			for(int i = 0; i < interactNodes.Length; i++){
				if(i == interactSequenceID && !interactNodes[i].isActive){
					interactNodes[i].isActive = true;
					
					if(interactNodesBeingUsed[i]){
						interactNodes[i].currentInteractingBunny.SetFurnitureInteractAnim(true);
					}
				}else if(i != interactSequenceID && interactNodes[i].isActive){
					interactNodes[i].isActive = false;
					
					if(interactNodesBeingUsed[i]){
						interactNodes[i].currentInteractingBunny.SetFurnitureInteractAnim(true);
					}
				}
			}
		}else{
			for(int i = 0; i < interactNodes.Length; i++){
				if(interactNodes[i].isActive != inActive){
					interactNodes[i].isActive = inActive;
					
					if(interactNodesBeingUsed[i]){
						interactNodes[i].currentInteractingBunny.SetFurnitureInteractAnim(true);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only mines can be maxed out, at or above the item's furnitureGemsMax.
	/// </summary>
	public bool IsAMaxedOutMine(){
		return isAMine && currentGems >= itemDef.furnitureGemsMax;
	}
	
	public override void DisableTouch(){
		TouchUnregister();
		
		gameObject.layer = 13;
	}
	
	/// <summary>
	/// Frees the slot before detaching the bunny, forces its state machine out of the current
	/// state, stops it wandering and moves it from the interacting data set back to the general
	/// bunny data set. RemovedInteractBunny runs even when the slot was already empty.
	/// </summary>
	public void EjectBunnyAtID(int inID){
		if (interactNodesBeingUsed [inID] == true) {
			interactNodesBeingUsed [inID] = false;
			
			FSMBunny interactingBunny = interactNodes[inID].currentInteractingBunny;
			
			if (interactingBunny != null) {
				interactNodes[inID].currentInteractingBunny = null;
				
				SimpleStateMachine bunnyInteractStateMachine = interactingBunny.GetComponent<SimpleStateMachine>();
				
				bunnyInteractStateMachine.ForceExitCurrentState();
				
				interactingBunny.StopFurnitureInteract();
				
				interactingBunny.allowWandering = false;
				
				//Move back the data
				BunnyInteractingDataControl.instance.dataManager.removeChild(interactingBunny);
				BunnyDataControl.instance.dataManager.addChild(interactingBunny);
			}
		}
		
		RemovedInteractBunny();
	}
	
	/// <summary>
	/// RemovedInteractBunny runs once for each bunny ejected and once more at the end.
	/// </summary>
	public void EjectBunnies(){
		for (int i = 0; i < interactNodesBeingUsed.Length; i++) {
			if (interactNodesBeingUsed[i] == true) {
				EjectBunnyAtID(i);
			}
		}
		
		RemovedInteractBunny();
	}
	
	/// <summary>
	/// The contact list is read before this collision is added to it, so dust, drop sounds and the
	/// place quest fire only on the first contact after the object was touching nothing.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision){
		int moverAngleAcceptMin = 60;
		
		// A mover that hits a wall at or above its own height at relative speed 1 or more reverses
		// its heading and turns again.
		if (mover && collision.transform.tag == "Walls") {
			
			if (collision.transform.position.y >= transform.position.y) {
				foreach (ContactPoint contact in collision.contacts) {
					Debug.DrawRay(contact.point, contact.normal, Color.white);
				}
				
				if (collision.relativeVelocity.magnitude >= 1f) {
					moverFinishedRotate = false;
					moverRotateTo *= -1.0f;
				}
			}
		}
		
		// A mover landing on the floor tilted between 60 and 300 degrees about z, at relative
		// speed 1 or more, makes a dust puff and goes back to turning upright toward its heading.
		if (mover && collision.transform.tag == "Floors") {
			if (Mathf.Abs(transform.eulerAngles.z) >= moverAngleAcceptMin) {
				if (Mathf.Abs(transform.eulerAngles.z) <= 360 - moverAngleAcceptMin) {
					if (collision.relativeVelocity.magnitude >= 1f) {
						MonoSingleton<FXManager>.instance.CreateDroppedEffect("Bunny_Dust_Cloud", 0, 1, 2, transform.position, Quaternion.identity);
						//Resets to working state
						moverFinishedRotate = false;
					}
				}
			}
		}
		
		if (collision.transform.tag == "Floors" || collision.transform.position.y<transform.position.y) {
			// Hard landings at relative speed 3 or more, on the floor or on something below, make
			// a dust cloud (floors only) and a drop sound sized by the item. Other size values
			// play no sound.
			if (collision.relativeVelocity.magnitude >= 3f && currentCollideObjects.Count == 0) {
				if (collision.transform.tag == "Floors") {
					MonoSingleton<FXManager>.instance.CreateDroppedEffect("Furniture_Dust_Cloud", 0, 0.85f, 2, transform.position, Quaternion.identity);
				}
				
				switch(itemDef.furnitureAudioDrop){
				case "small" :
					AudioManager.PlaySound("bv_furniFallSmall", transform.position);
					break;
					
				case "medium" :
					AudioManager.PlaySound("bv_furniFallMed", transform.position);
					break;
					
				case "large" :
					AudioManager.PlaySound("bv_furniFallLarge", transform.position);
					break;
				}
			}
		}
		
		// Before the game has fully loaded, contacts from restored furniture settling do not count
		// as a placement.
		if(SceneControl.gameFullyLoaded && currentCollideObjects.Count == 0){
			SetPlaceQuest();
		}
		
		currentCollideObjects.Add (collision.transform.gameObject);
	}
	
	/// <summary>
	/// Objects this furniture is touching, filled by OnCollisionEnter and emptied by the exit
	/// overloads. Sell and ReturnToInventory also remove this object from other furniture's lists.
	/// </summary>
	List<GameObject> currentCollideObjects = new List<GameObject>();
	
	public void OnCollisionExit(Collision collision){	
		currentCollideObjects.Remove(collision.transform.gameObject);
	}
	
	public void OnCollisionExit(GameObject inObject){	
		currentCollideObjects.Remove(inObject);
	}
	
	/// <summary>
	/// A failure popup is queued before the egg and mine check, so eggs and mines show it but stay
	/// in the world and skip the base return.
	/// </summary>
	public override void ReturnToInventory(bool inWasError = false) {
		if (returningToInventory) {
			//already started return process. return now
			return;
		}
		
		if(inWasError){
			SequentialPopupManager.instance.QueuePopupItem(new SequentialPopupItem{seqType = SequentialPopupType.NoMoney, dialogText = LocalizationData.Format("4433", name), titleText = LocalizationData.GetString("4432")});
		}
		
		if(isAnEgg){
			return;
		}else if(isAMine){
			return;
		}else{
			Debug.Log ("Returning To Inventory: "+this.gameObject.name);
			returningToInventory = true;
			
			LoggingControl.logInventoryAction(guid,
				LogInvItemType.Furniture,
				itemDef.defID,
				LogInvAction.PlaceInInventoryOrHarvestOrRemove,
				0,
				-1);
			
			// Gives back the place quest credit only if SetPlaceQuest had granted it.
			if(didSetPlaceQuest && itemDef.furniturePlaceQuest != "-1"){
				MonoSingleton<QuestData>.instance.DecrementQuestWithID(itemDef.furniturePlaceQuest, guid);
			}
			
			foreach(GameObject go in currentCollideObjects){
				if (go != null) {
					Furniture furn = go.GetComponent<Furniture> ();
					
					if (furn != null) {
						furn.OnCollisionExit (gameObject);
					}
				}
			}
			
			foreach (ZoneGridElement zge in affectedElements) {
				zge.furnitureCount--;
				if (zge.furnitureCount == 0) {
					MonoSingleton<GridSelectManager>.instance.UpdateRow ((int)zge.position.y);
				}
			}
			affectedElements.Clear ();
			
			EjectBunnies();
			
			Destroy (shadowObject);
			
			if (zone != null) {
				Zone.instance.furnitureCount--;
				PlayerData.instance.UpdatePlayerUI ();
			}
			
			if(parentsToFurnitureGroup){
				FurnitureDataControl.instance.dataManager.removeChild(this);
			}
		}
		
		base.ReturnToInventory();
	}
	
	/// <summary>
	/// Logs a placement and, when the item names a place quest (not "-1" or empty), adds one to it
	/// and records that. Furniture in the group is then autosaved.
	/// </summary>
	public void SetPlaceQuest(){
		LoggingControl.logInventoryAction(guid,
			LogInvItemType.Furniture,
			itemDef.defID,
			LogInvAction.PlaceInWorldOrFeed,
			0,
			-1);
		
		if (itemDef.furniturePlaceQuest != "-1" && itemDef.furniturePlaceQuest != string.Empty) {
			MonoSingleton<QuestData>.instance.IncrementQuestWithID(itemDef.furniturePlaceQuest, 1, guid);
			didSetPlaceQuest = true;
		}
		
		if(parentsToFurnitureGroup){
			FurnitureDataControl.instance.autoSave(this);
		}
	}
	
	public override void EnableTouch(){
		bool canBeTouched = true;
		
		if (canBeTouched) {
			base.EnableTouch();
		}
	}
	
	//Better performance if furniture don't bump into each other all the time
	public void PausePhysics(bool inPause){
		if (GetComponent<Rigidbody> () != null) {
			if (inPause) {
				if (GetComponent<Rigidbody> ().velocity.magnitude <= 0.1f) {
					GetComponent<Rigidbody> ().isKinematic = true;
					GetComponent<Rigidbody> ().useGravity = false;
				}
			} else {
				GetComponent<Rigidbody> ().isKinematic = isKinematic;
				GetComponent<Rigidbody> ().useGravity = useGravity;
			}
		}
	}
	
	/// <summary>
	/// Prepares a drag: hides the mode bar, frees the claimed tiles, records the fallback position
	/// and makes the body kinematic with a trigger collider, so physics does not push the object
	/// while the finger moves it.
	/// </summary>
	public override void TouchDragStart(){
		base.TouchDragStart();
		
		isDragging = true;
		
		Popup_ModeBar_Inventory modeBarInventory = (Popup_ModeBar_Inventory)HUDManager.instance.GetPopupPrefabWithName ("ModeBar_Furniture");
		
		modeBarOpen = modeBarInventory.shown;
		
		if (modeBarOpen) {
			modeBarInventory.DragHide ();
		}
		
		foreach (ZoneGridElement zge in affectedElements) {
			zge.furnitureCount--;
			if (zge.furnitureCount == 0) {
				MonoSingleton<GridSelectManager>.instance.UpdateRow ((int)zge.position.y);
			}
		}
		affectedElements.Clear ();
		
		lastGoodDragPosition = transform.position;
		
		//set rigidbody to kinematic
		if (GetComponent<Rigidbody> () != null) {
			GetComponent<Rigidbody> ().isKinematic = true;
			GetComponent<Collider> ().isTrigger = true;
		}
		
		transform.rotation = Quaternion.Euler (0, gameRotation, 0);
		
		startedInDragBorder = false;
		Vector2 unityTouchPos = GetTouchPos ();
		if (MonoSingletonNoCreate<Camera_Underground>.instance.IsInDragBorder (unityTouchPos)) {
			startedInDragBorder = true;
		}
	}
	
	/// <summary>
	/// Follows the touch each frame: converts it to world space at zDepth, checks the snapped tiles
	/// under the centre and both edges, then tests box overlap against nearby furniture and tile
	/// colliders. Valid spots follow the touch; invalid ones are lifted toward the camera and shown
	/// with a reject icon.
	/// </summary>
	public override void TouchDrag(){
		zone = Zone.instance;
		
		if(boxCollider == null){
			boxCollider = GetComponent<Collider>() as BoxCollider;
		}
		
		Vector2 unityTouchPos = GetTouchPos ();
		if (!startedInDragBorder) {
			MonoSingletonNoCreate<Camera_Underground>.instance.ProcessBorderDrag (unityTouchPos);
		} else if (!MonoSingletonNoCreate<Camera_Underground>.instance.IsInDragBorder (unityTouchPos)) {
			startedInDragBorder = false;
		}	
		
		Camera cam = MonoSingletonNoCreate<Camera_Underground>.instance.cam;
		Vector3 worldPoint = cam.ScreenToWorldPoint(new Vector3(unityTouchPos.x, unityTouchPos.y, cam.transform.position.z*-1.0f + zDepth));
		// World y is negated to get grid rows, and the cast of v+0.5 rounds halves up. Example:
		// world (3.7, -5.3) becomes grid (4, 5).
		worldPoint.y *= -1.0f;
		
		Vector3 snapWorldPoint = cam.ScreenToWorldPoint(new Vector3(unityTouchPos.x, unityTouchPos.y, cam.transform.position.z*-1.0f + zDepth));
		snapWorldPoint.y *= -1.0f;
		
		// The edge probes sit half the box width to each side, plus 0.05. Example: width 2 at x
		// 3.7 gives probes 2.75 and 4.75, which snap to columns 3 and 5. Both probes use the
		// centre tile's row.
		Vector3 snapWorldPointLeft = new Vector3(snapWorldPoint.x - boxCollider.size.x/2.0f + 0.05f, snapWorldPoint.y - boxCollider.size.y/2.0f + 0.05f, snapWorldPoint.z);
		Vector3 snapWorldPointRight = new Vector3(snapWorldPoint.x + boxCollider.size.x/2.0f + 0.05f, snapWorldPoint.y + boxCollider.size.y/2.0f + 0.05f, snapWorldPoint.z);
		
		snapWorldPoint.x = (int)(snapWorldPoint.x+0.5f);
		snapWorldPoint.y = (int)(snapWorldPoint.y+0.5f);
		
		snapWorldPointLeft.x = (int)(snapWorldPointLeft.x+0.5f);
		snapWorldPointLeft.y = (int)(snapWorldPointLeft.y+0.5f);
		
		snapWorldPointRight.x = (int)(snapWorldPointRight.x+0.5f);
		snapWorldPointRight.y = (int)(snapWorldPointRight.y+0.5f);
		
		ZoneGridElement tile = zone.GetTile((int)snapWorldPoint.x, (int)snapWorldPoint.y);
		ZoneGridElement tileLeft = zone.GetTile((int)snapWorldPointLeft.x, (int)snapWorldPoint.y);
		ZoneGridElement tileRight = zone.GetTile((int)snapWorldPointRight.x, (int)snapWorldPoint.y);
		
		validDragPosition = true;
		
		// Moves the object to the touch point before the overlap tests read its collider bounds.
		transform.position = new Vector3 (worldPoint.x, worldPoint.y*-1.0f, zDepth);
		
		//Collider overlap check
		MathHelper.BoundingBox selfBounds = new MathHelper.BoundingBox (boxCollider.bounds.min, boxCollider.bounds.max);
		
		if (tile != null) {
			// The spot is invalid if any of the three tiles is an A* obstacle or tunnel, if either
			// edge tile is missing, or if the left edge tile has neither tileObject nor
			// tileObjectPretty.
			if (tile.aStarObstacle || tile.collisionType == TileCollisionType.Tunnel ||
			     	tileLeft == null || tileRight == null ||
				 	(tileLeft != null && (tileLeft.aStarObstacle || tileLeft.collisionType == TileCollisionType.Tunnel || 
				 		((tileLeft.tileObject == null && tileLeft.tileObjectPretty == null)))) ||
				 	(tileRight != null && (tileRight.aStarObstacle || tileRight.collisionType == TileCollisionType.Tunnel))) {
				
				validDragPosition = false;
			}
			
			if (!allowOnTopLevel) {
				if(tile.position.y <=2){
					validDragPosition = false;
				}
				
				if(tile == zone.skyGridElement){
					validDragPosition = false;
				}
			}
		} else {
			validDragPosition = false;
		}
		
		if (validDragPosition) {
			// Only furniture within 10 units is checked, which keeps the cost down. Each child of
			// the furniture group is expected to carry a Furniture component.
			foreach (Transform child in zone.furnitureGroup) {	
				if (child != transform && Vector3.Distance (child.position, transform.position) <= 10.0f) {
					Furniture furn = child.GetComponent<Furniture>();
					
					if(!furn.allowPlacementInFront || !ignorePlacementLimit){
						MathHelper.BoundingBox boundsA = new MathHelper.BoundingBox(child.GetComponent<Collider>().bounds.min, child.GetComponent<Collider>().bounds.max);
						
						if (MathHelper.CollisionHelper.BoxIntersectsBox(ref selfBounds, ref boundsA)) {
							validDragPosition = false;
							break;
						}
					}
				}
			}
		}
		
		if (validDragPosition) {
			// Tiles within 10 units are searched for children named "colliderObject". The break
			// only leaves the inner loop, but validDragPosition stays false.
			foreach (Transform child in zone.tilesGroup) {
				if (Vector3.Distance (child.position, transform.position) <= 10.0f) {
					foreach(Transform subchild in child){
						if(subchild.name == "colliderObject"){
							MathHelper.BoundingBox boundsA = new MathHelper.BoundingBox(subchild.GetComponent<Collider>().bounds.min, subchild.GetComponent<Collider>().bounds.max);
						
							if (MathHelper.CollisionHelper.BoxIntersectsBox(ref selfBounds, ref boundsA)) {
								validDragPosition = false;
								break;
							}
						}
					}
				}
			}
		}
		
		
		if (validDragPosition) {
			HUDManager.instance.globalIconRejectDrag.active = false;
			transform.position = new Vector3 (worldPoint.x, worldPoint.y*-1.0f, zDepth);
			transform.ReplaceAllChildShaders("FENSANOR Mobile/Furniture Rejected", "FENSANOR Mobile/Furniture");
		} else {
			// Invalid spots are converted at liftZOffset nearer the camera, and y is not negated
			// here, so the object floats in front of the scene.
			worldPoint = cam.ScreenToWorldPoint(new Vector3(unityTouchPos.x, unityTouchPos.y, cam.transform.position.z*-1.0f - liftZOffset));
			
			transform.position = new Vector3 (worldPoint.x, worldPoint.y, -liftZOffset);
			HUDManager.instance.globalIconRejectDrag.active = true;
			// The reject icon is placed at the object's HUD position, offset by (0, 100).
			HUDManager.instance.globalIconRejectDrag.transform.position = MonoSingletonNoCreate<PlatformManager>.instance.WorldToHUDPoint(transform.position, new Vector2(0, 100));
		}
		
		if (shadowObject != null) {
			UpdateShadow ();
		}
	}
	
	/// <summary>
	/// Empty hooks for subclasses. RemovedInteractBunny is called from EjectBunnyAtID and
	/// EjectBunnies.
	/// </summary>
	public virtual void AddedInteractBunny(){
		
	}
	
	public virtual void RemovedInteractBunny(){
		
	}
	
	/// <summary>
	/// Grants offline progress once the main tutorial is done. A negative deltaTimeIn means the
	/// elapsed time is measured from the last saved state timestamp; a negative result does
	/// nothing. Mines earn gems, other furniture restores energy.
	/// </summary>
	public void giveCreditForBunniesOnFurnitureWhileAppClosed(double deltaTimeIn = -1) {
		if(!MonoSingleton<TutorialManager>.instance.IsMainTutorialCompleted()) {
			return;
		}
		
		double deltaTime = 0;
		
		//Figuring out what to do with the deltaTime
		if(deltaTimeIn < 0) {
			deltaTime = EpochUtils.getNowUTCSeconds() - GlobalDataControl.instance.lastStateTs;
		}
		else {
			deltaTime = deltaTimeIn;
		}

		if(deltaTime < 0) {
			return;
		}
		
		if(interactNodes == null || interactNodes.Length < 1) {
			lastUpdateTime = 0;
			return;
		}
		
		if(isAMine) {
			doAppClosedLogicForMine((float)deltaTime);
		}
		else {
			doAppClosedLogicForNormalFurniture((float)deltaTime);
		}
	}

	/// <summary>
	/// Simulates offline mining in segments. Seated bunnies are sorted by how many seconds of
	/// energy they have left. Each pass awards gems for the time up to the next bunny running dry,
	/// drains every bunny for that span and drops the emptied entry. The loop ends when time runs
	/// out, when no bunnies are left, or when the mine fills.
	/// </summary>
	private void doAppClosedLogicForMine(float deltaTimeIn) {
		if(!isAMine) {
			return;
		}
		
		//Create a list of all the bunnies and what time their energy will run out
		Dictionary<FSMBunny, float> bunnyTimes = new Dictionary<FSMBunny, float>();
		List<FSMBunny> bunniesSortedTimes = new List<FSMBunny>();
		for(int i = 0; i < interactNodesBeingUsed.Length; ++i) {
			if(!interactNodesBeingUsed[i]) {
				continue;
			}

			FSMBunny bunny = interactNodes[i].currentInteractingBunny;
			if(bunny == null) {
				continue;
			}
			
			// Seconds of work left: energy divided by energy used per minute, times 60. Example:
			// 30 energy at 2 per minute is 15 minutes, or 900 seconds.
			bunnyTimes[bunny] = bunny.energy / itemDef.furnitureEnergyUsedPerMinute * 60.0f;

			//Sort the bunnies
			bool wasAdded = false;
			// Insertion keeps the list in ascending order of time left, so the bunny that runs out
			// first is at index 0.
			for(int j = 0; j < bunniesSortedTimes.Count; ++j) {
				if(bunnyTimes[bunny] < bunnyTimes[bunniesSortedTimes[j]]) {
					bunniesSortedTimes.Insert(j, bunny);
					wasAdded = true;
					break;
				}
			}
			if(!wasAdded) {
				bunniesSortedTimes.Add(bunny);
			}
		}
		
		//Now we can begin the time calculations
		float timeLeft = deltaTimeIn;
		float subtractExtraTime = 0.0f;
		for(int i = 0; i < bunniesSortedTimes.Count; ++i) {
			float bunnyEnergyTime = bunnyTimes[bunniesSortedTimes[i]];
			float timeGiven = 0.0f;
			if(bunnyEnergyTime > timeLeft) {
				timeGiven = timeLeft;
			}
			else {
				timeGiven = bunnyEnergyTime;
			}
			// Each segment covers only the time beyond what earlier segments used, plus 0.01.
			// Example: bunnies with 900 s and 1500 s over 3600 s get segments of 900.01 s and 600
			// s.
			timeGiven -= (subtractExtraTime - 0.01f);
			
			//Now we can calculate the gems from the timeGiven, and update the gems of the mine
			double appClosedGems = calculateGemsEarned(timeGiven);
			double oldGems = currentGems;
			currentGems += appClosedGems;
			if(currentGems > itemDef.furnitureGemsMax) {
				currentGems = itemDef.furnitureGemsMax;
			}
			
			//We also can check if the mine now is full, and if it is, it will remove energy as if it is 
			//as full as it can be. This is save time but use the energy
			//and it will be complete
			if(IsAMaxedOutMine()) {
				// When the mine fills, the gems gained are converted back into the seconds they
				// took at the current rate. Example: 12 gems per minute at multiplier 2 is 0.4
				// gems per second, so 20 gems took 50 s. Every bunny loses that much energy and
				// the simulation stops.
				float deltaGems = (float)(currentGems - oldGems);
				float gemsPerSecond = (itemDef.furnitureGemsGainedPerMinute / 60.0f) * calculateGemMultiplier() ;
				float secondsTilMaxed = deltaGems / gemsPerSecond ;
				
				foreach(FSMBunny b in bunniesSortedTimes) {
					b.SubEnergy(EnergyCalculations.calculateAmountOfEnergyTransferedFromSeconds(secondsTilMaxed, this), false);
				}
				
				return;
			}
			
			//Update the bunnies using their interact energies, and update the time.
			//also, if a bunny is resting, we will use the rest of the time on overall
			//energy
			bool removeFirstBunny = false;
			foreach (FSMBunny bunny in bunniesSortedTimes) {
				bunny.updateBunnyEnergyFromFurnitureInteraction(timeGiven, true);
				
				if(bunny.energy <= 0) {
					removeFirstBunny = true;
					// A bunny that runs dry rests for the rest of the offline span. Example: 3600
					// s minus a first segment of 900.01 s leaves 2699.99 s.
					float remainingTime = deltaTimeIn - (subtractExtraTime+timeGiven);
					bunny.giveCreditForRestingWhileAppClosed(remainingTime);
				}
			}
			
			//Check to see if first bunny ran out of energy during the update
			if(removeFirstBunny) {
				// The first entry, the one with the shortest time, is removed. i is stepped back
				// so the next pass reads index 0 of the shortened list.
				FSMBunny firstBunny = bunniesSortedTimes[0];
				bunnyTimes.Remove(firstBunny);
				bunniesSortedTimes.Remove(firstBunny);
				--i;
			}
			
			//Update the time 
			subtractExtraTime += timeGiven;
		
			//Stop once all of the time has been given out
			if(subtractExtraTime >= timeLeft) {
				break;
			}
		}
	}
	
	/// <summary>
	/// Restful furniture gives each seated bunny energy for the whole offline span at its species'
	/// gain rate. Items with a gain rate of zero or less are skipped.
	/// </summary>
	private void doAppClosedLogicForNormalFurniture(float deltaTimeIn) {
		if(isAMine || itemDef.furnitureEnergyGainedPerMinute <= 0) {
			return;
		}
		
		for(int i = 0; i < interactNodesBeingUsed.Length; ++i) {
			if(!interactNodesBeingUsed[i]) {
				continue;
			}

			FSMBunny bunny = interactNodes[i].currentInteractingBunny;
			if(bunny == null) {
				continue;
			}
			
			float amountToGive = EnergyCalculations.calculateAmountOfEnergyTransferedFromSeconds(deltaTimeIn, this, bunny.breedSpeciesDef.energyGainPerMinute);
			bunny.AddEnergy(amountToGive, false, false);
		}
	}
	
	/// <summary>
	/// Adds up a multiplier for each seated bunny that is not flagged for ejection. It starts from
	/// the species multiplier, times 1.25 when the species' best interaction matches this
	/// furniture, times 1 + level/10 above level 1. Example: 1.0 matching at level 5 gives 1.25 *
	/// 1.5 = 1.875. It also writes each bunny's gems per minute; with no bunnies the total is 0.
	/// </summary>
	public float calculateGemMultiplier() {
		float finalMult = 0f;
		
		for(int i = 0; i < interactNodesBeingUsed.Length; ++i) {
			if(interactNodesBeingUsed[i]) {
				FSMBunny bunny = interactNodes[i].currentInteractingBunny;
				
				if(bunny != null) {
					if(!bunny.ejectMe) {
						float bunnyGemMultiplier = bunny.breedSpeciesDef.gemMultiplier;

						if(bunny.breedSpeciesDef.bestInteractionType == itemDef.furnitureInteractionType) {
							bunnyGemMultiplier *= 1.25f;
						}
						
						float levelMultiplier = bunny.level/10.0f;
						if(bunny.level <= 1) {
							levelMultiplier = 0.0f;
						}
						++levelMultiplier;
						bunnyGemMultiplier *= levelMultiplier;
						
						bunny.interactEnergyPerMinute = -1;
						bunny.interactGemsPerMinute = itemDef.furnitureGemsGainedPerMinute * bunnyGemMultiplier;
						
						finalMult += bunnyGemMultiplier;
					}
				}
			}
		}
		
		return finalMult;
	}
	
	//expects gems in per second and time in seconds
	public double calculateGemsEarned(double time) {
		return time * (itemDef.furnitureGemsGainedPerMinute / 60.0) * calculateGemMultiplier();
	}
	
	public override bool TouchRelease() {
		// Mines respond only once fully dug out. An occupied mover ejects its bunnies instead of
		// taking the normal release. The touch is reported as handled in every case.
		if (!isAMine || (isAMine && IsMineDugOut ())) {
			if(mover && IsInteracting()) {
				EjectBunnies();
			}else{
				base.TouchRelease();
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Per-frame mine visuals. On changes of the maxed state it swaps each node's first static
	/// animation between "read" and "gem" and toggles the effect. It ties the collider and
	/// interactive flag to the dug-out state, shows sparkles until the mine is dug out, and starts
	/// or stops the dig sound.
	/// </summary>
	public void UpdateMineOnCamera(){
		if (IsAMaxedOutMine () && !lastWasMaxedOut) {
			foreach (FurnitureInteractNode fin in interactNodes) {
				fin.anims [0].staticAnim = "read";
				
				if (fin.currentInteractingBunny != null) {
					fin.currentInteractingBunny.SetFurnitureInteractAnim (false);
				}
			}
			
			if (objectActivateOnInteract != null) {
				objectActivateOnInteract.SetActiveRecursively(false);
			}
			
			lastWasMaxedOut = true;
		} else if (!IsAMaxedOutMine () && lastWasMaxedOut) {
			foreach (FurnitureInteractNode fin in interactNodes) {
				fin.anims [0].staticAnim = "gem";
				
				if (fin.currentInteractingBunny != null) {
					fin.currentInteractingBunny.SetFurnitureInteractAnim (false);
				}
			}
			
			if (objectActivateOnInteract != null) {
				objectActivateOnInteract.SetActiveRecursively(true);
			}
			
			lastWasMaxedOut = false;
		}
		
		if(!IsMineDugOut()){
			if(interactive || boxCollider.enabled){
				interactive = false;
				boxCollider.enabled = false;
			}
		}else{
			if(!interactive || !boxCollider.enabled){
				interactive = true;
				boxCollider.enabled = true;
			}
		}
		
		if (IsMineDugOut ()) {
			if (mineSparklyInst.active) {
				mineSparklyInst.SetActive (false);
			}
		} else {
			if(!mineSparklyInst.active){
				mineSparklyInst.SetActive(true);
			}
		}
		
		if(mineSparklyInst.active){
			UpdateMineSparkly ();
		}
		
		if(fadeItemInst == null && isInteracting && !IsAMaxedOutMine()){
			fadeItemInst = MonoSingletonNoCreate<AudioManager>.instance.AddFadeItem("Gem Dig", transform, 3.0f, 1.5f, false);
		} else if(fadeItemInst!=null){
			if(!isInteracting || IsAMaxedOutMine()){
				MonoSingletonNoCreate<AudioManager>.instance.RemoveFadeItem(fadeItemInst);
				fadeItemInst = null;
			}
		}
	}
	
	/// <summary>
	/// Adds gems while the mine is worked, scaled by the day-cycle time multiplier and clamped to
	/// the maximum, with a cap of 10 until the dig tutorial is done. It then shows the gem slots
	/// once gems reach the threshold and hides them while the mine is selected.
	/// </summary>
	public void UpdateMineAlways(){
		if (isInteracting) {
			currentGems += calculateGemsEarned(Time.deltaTime * MonoSingleton<DayCycleManager>.instance.timeMultiplier);
			
			if (currentGems > itemDef.furnitureGemsMax) {
				currentGems = itemDef.furnitureGemsMax;
			}
			
			if (!MonoSingleton<TutorialManager>.instance.IsGemDigTutorialComplete ()) {
				if (currentGems >= 10) {
					currentGems = 10;
				}
			}
		}

		float valToUse = 1;
		if(MonoSingleton<TutorialManager>.instance.IsGemCollectTutorialComplete()){
			// Before the collect tutorial is finished, a single gem is enough to show the slots;
			// afterwards one eighth of the maximum is needed.
			valToUse = itemDef.furnitureGemsMax/8.0f;
		}
		
		if(currentGems >= valToUse && !mineGemSpawnsInstObj.activeInHierarchy && Zone.instance.selectedFurniture != transform){
			mineGemSpawnsInstObj.SetActive(true);
		}else if(mineGemSpawnsInstObj.activeInHierarchy) {
			if(currentGems < valToUse || Zone.instance.selectedFurniture == transform){
				mineGemSpawnsInstObj.SetActive(false);
			}
		}
		
		if (mineGemSpawnsInstObj.activeInHierarchy && (int)currentGems != lastIntGems) {
			lastIntGems = (int)currentGems;

			int numGemsToUse = 0;

			if(!MonoSingleton<TutorialManager>.instance.IsGemCollectTutorialComplete()){
				numGemsToUse = 1;
			} else {
				// Visible gems follow the fill ratio over eight slots. Example: 35 of 80 gives
				// 3.5, truncated to 3. The loop expects gemSpawns to have at least eight entries.
				numGemsToUse = (int)((float)currentGems/(float)itemDef.furnitureGemsMax*8.0f);
			}

			int i = 0;
			while(i<8){
				if(i<numGemsToUse){
					// Only slots that were hidden play the pop sound and animation, so gems
					// already on show do not replay.
					if(mineGemSpawnsInst.gemSpawns[i].gameObject.active==false){
						mineGemSpawnsInst.gemSpawns[i].gameObject.SetActive(true);
						AudioManager.PlaySound("Gem 1",mineGemSpawnsInst.gemSpawns[i].transform.position);
						mineGemSpawnsInst.gemSpawns[i].Play();
					}
				} else {
					mineGemSpawnsInst.gemSpawns[i].gameObject.SetActive(false);
				}
				i++;
			}
		}
	}

	/// <summary>
	/// Drives a mover. Wheel meshes spin in proportion to body speed; for example, 0.75 speed with
	/// maxima of 1.5 and 1.5 turns them 0.75 degrees per call. While worked, the mover first turns
	/// in place toward moverRotateTo with the motor off, then drives with motor torque and a
	/// forward push.
	/// </summary>
	public void UpdateMoverUnity5(){
		bool grounded = false;
		
		for (int i = 0; i < moverWheels.Length; i++) {
			if (moverWheels [i].isGrounded) {
				grounded = true;
				break;
			}
		}
		
		moverWheelSpeed = (GetComponent<Rigidbody>().velocity.magnitude / moverSpeedMax) * moverWheelSpeedMax;
		
		for (int i = 0; i < moverWheelMeshes.Length; i++) {
			moverWheelMeshes [i].Rotate (moverWheelSpeed, 0, 0);
		}
		
		if (isInteracting) {
			if (!moverFinishedRotate) {
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				
				Quaternion moverRotationTo = Quaternion.Euler (new Vector3(0, moverRotateTo, 0));
				
				// Slerps at 15 times the frame time and snaps exactly to the target once within 10
				// degrees, which ends the turn phase.
				transform.rotation = Quaternion.Slerp(transform.rotation, moverRotationTo, Time.deltaTime*15);
				
				if (Quaternion.Angle (transform.rotation, moverRotationTo) <= 10) {
					transform.eulerAngles = new Vector3(0, moverRotateTo, 0);
					moverFinishedRotate = true;
				}
				
				foreach (WheelCollider wheel in moverWheels) {
					wheel.motorTorque = 0;
				}
				
				moverDidAddForce = 0;
				
			} else {
				if (grounded) {
					if (GetComponent<Rigidbody>().velocity.magnitude > moverSpeedMax) {
						GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * moverSpeedMax;
					}
					
					foreach (WheelCollider wheel in moverWheels){
						wheel.motorTorque = motorTorque;
					}
					
					// Ten or more pushes while still below 0.1 speed count as stuck: the heading
					// flips and the turn phase starts again.
					if (GetComponent<Rigidbody>().velocity.magnitude < 0.1f && moverDidAddForce >= 10) {
						//Something went wrong, so rotate around the other direction
						
						moverRotateTo *= -1.0f;
						moverFinishedRotate = false;
					}
					
					// The push is along the negative forward axis, matching the mesh's 180 degree
					// turn in LoadMesh.
					GetComponent<Rigidbody>().AddForce (transform.forward * moverAccel * -1.0f);
					moverDidAddForce++;
				}else{
					moverDidAddForce = 0;
				}
			}
		}else{
			foreach (WheelCollider wheel in moverWheels) {
				wheel.motorTorque = 0;
			}
		}
	}
	
	/// <summary>
	/// Same two-phase turn and drive as UpdateMoverUnity5, but it moves the mover only by AddForce,
	/// never sets wheel motor torque, and logs speed on every call.
	/// </summary>
	public void UpdateMover(){
		//Determine if it's grounded
		bool grounded = false;
		
		for (int i = 0; i < moverWheels.Length; i++) {
			if (moverWheels [i].isGrounded) {
				grounded = true;
				break;
			}
		}
		
		moverWheelSpeed = (GetComponent<Rigidbody>().velocity.magnitude / moverSpeedMax) * moverWheelSpeedMax;

		Debug.Log("RigidBody - Velocity Magnitude: " + GetComponent<Rigidbody>().velocity.magnitude);
		Debug.Log("Mover Wheel Speed: " + moverWheelSpeed);

		for (int i = 0; i < moverWheelMeshes.Length; i++) {
			moverWheelMeshes [i].Rotate (moverWheelSpeed, 0, 0);
		}
		
		if (isInteracting) {
			if (!moverFinishedRotate) {
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				
				Quaternion moverRotationTo = Quaternion.Euler (new Vector3(0, moverRotateTo, 0));
				
				transform.rotation = Quaternion.Slerp(transform.rotation, moverRotationTo, Time.deltaTime*15);
				
				if (Quaternion.Angle (transform.rotation, moverRotationTo) <= 10) {
					transform.eulerAngles = new Vector3(0, moverRotateTo, 0);
					moverFinishedRotate = true;
				}
				
				moverDidAddForce = 0;
				
			} else {
				if (grounded) {
					if (GetComponent<Rigidbody>().velocity.magnitude > moverSpeedMax) {
						GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * moverSpeedMax;
					}
					
					if (GetComponent<Rigidbody>().velocity.magnitude < 0.1f && moverDidAddForce >= 10) {
						//Something went wrong, so rotate around the other direction
						Debug.LogError("STUCK!!!");
						moverRotateTo *= -1.0f;
						moverFinishedRotate = false;
					}
					
					GetComponent<Rigidbody>().AddForce (transform.forward * moverAccel * -1.0f);
					moverDidAddForce++;
				}else{
					moverDidAddForce = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Starts the interact presentation. It updates mine digging, counts the interact quest,
	/// silences any idle event sound, pauses the one-shot idle sound, restarts the effect particles
	/// and crossfades into the interact animation.
	/// </summary>
	public void InteractStart(){
		if (isAMine) {
			MineUpdateAllowDigging();
		}
		
		MonoSingleton<QuestData>.instance.IncrementQuestWithID(itemDef.furnitureInteractQuest);
		
		if (audioInteractStart != string.Empty) {
			AudioManager.PlaySound (audioInteractStart, transform);
		}
		
		if (animSoundComponent != null) {
			animSoundComponent.soundName = string.Empty;
		}
		
		if (!audioInteractUsesAnimForLoop) {
			if (audioInteract != string.Empty) {
				audioInteractInst = AudioManager.PlaySound (audioInteract, transform);
			}
		}
		
		if (audioIdleInst != null) {
			audioIdleInst.Pause();
		}
		
		if (objectActivateOnInteract != null) {
			ParticleSystem particles = objectActivateOnInteract.GetComponent<ParticleSystem>();
			
			if (particles != null) {
				particles.Clear();
				particles.Play();
			}
			
			objectActivateOnInteract.SetActiveRecursively(true);
		}
		
		if (animOnInteract != string.Empty) {
			mesh.GetComponent<Animation>().CrossFade(animOnInteract);
			
			if (audioInteract != string.Empty && audioInteractUsesAnimForLoop) {
				if (animSoundComponent == null) {
					animSoundComponent = mesh.AddComponent<AnimationEventSound>();
				}
				
				AnimationEvent eventBeat = new AnimationEvent();
				eventBeat.functionName = "PlayStartSound";
				eventBeat.time = 0;
				
				animSoundComponent.soundName = audioInteract;
				
				// The loop event is added only if the clip does not already have it, so repeated
				// interactions do not stack duplicate sound events on the shared clip.
				if (mesh.GetComponent<Animation>()[animOnInteract] != null && !ClipHasEvent(mesh.GetComponent<Animation>()[animOnInteract].clip, eventBeat.functionName)) {
					mesh.GetComponent<Animation>()[animOnInteract].clip.AddEvent (eventBeat);
				}
			}
		}
		
		lastWasInteracting = true;
	}
	
	/// <summary>
	/// Matches by function name only, whatever the event's time.
	/// </summary>
	private bool ClipHasEvent(AnimationClip inClip, string inFunctionName){
		foreach (AnimationEvent evt in inClip.events) {
			if (evt.functionName == inFunctionName) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Reverses InteractStart: stops the interact loop, plays the stop sound, brings back the idle
	/// sound (one-shot replay or animation event), stops and hides the effect and restarts the idle
	/// animation if it is not already playing.
	/// </summary>
	public void InteractEnd(){
		if (isAMine) {
			MineUpdateAllowDigging();
		}
		
		if (audioInteractStop != string.Empty) {
			AudioManager.PlaySound (audioInteractStop, transform);
		}
		
		if (audioInteractInst != null) {
			audioInteractInst.Stop();
			audioInteractInst = null;
		}
		
		if (animSoundComponent != null) {
			animSoundComponent.soundName = string.Empty;
		}
		
		if (!audioIdleUsesAnimForLoop) {
			if (audioIdleInst != null) {
				audioIdleInst.Play(0);
			}
		} else {		
			if (audioIdle != string.Empty) {	
				if (animSoundComponent == null) {
					animSoundComponent = mesh.AddComponent<AnimationEventSound>();
				}
				
				AnimationEvent eventBeat = new AnimationEvent();
				eventBeat.functionName = "PlayStartSound";
				eventBeat.time = 0;
				
				animSoundComponent.soundName = audioIdle;
				
				if (mesh.GetComponent<Animation>()[animOnIdle] != null && !ClipHasEvent(mesh.GetComponent<Animation>()[animOnIdle].clip, eventBeat.functionName)) {
					mesh.GetComponent<Animation>()[animOnIdle].clip.AddEvent (eventBeat);
				}
			}
		} 
		
		if (objectActivateOnInteract != null) {
			ParticleSystem particles = objectActivateOnInteract.GetComponent<ParticleSystem>();
			
			if (particles != null) {
				particles.Stop();
			}
			
			objectActivateOnInteract.SetActiveRecursively(false);
		}
		
		if (animOnIdle != string.Empty){
			if (mesh.GetComponent<Animation>() != null && !mesh.GetComponent<Animation>().IsPlaying(animOnIdle)) {
				mesh.GetComponent<Animation>().Stop();
				mesh.GetComponent<Animation>().Rewind(animOnIdle);
				mesh.GetComponent<Animation>().Play(animOnIdle);
			}
		}
		
		lastWasInteracting = false;
	}
	
	public void UpdateRotator(){
		if (rotatorNodes != null && rotatorNodes.Length > 0) {
			foreach (FurnitureInteractRotator fir in rotatorNodes) {
				// A rotator spins by its speed times frame time; when rotateOnlyWhenInteract is
				// set it spins only while the furniture is worked.
				if ((fir.rotateOnlyWhenInteract && isInteracting) || !fir.rotateOnlyWhenInteract) {
					fir.trans.Rotate(fir.speed * Time.deltaTime);
				}
			}
		}
	}
	
	/// <summary>
	/// Lets the tiles under the mine be filled only while nobody is working it. The rectangle comes
	/// from the Init-time bounds, with y negated to grid rows; the bottom edge is raised by 0.2
	/// before rounding. Example: a bottom at y -6.5 maps to row 6, where without the 0.2 it would
	/// map to row 7.
	/// </summary>
	public void MineUpdateAllowDigging(){
		Vector2 startPos = new Vector2 (colliderBounds.min.x + 0.5f, colliderBounds.max.y*-1 + 0.5f);
		Vector2 endPos = new Vector2 (colliderBounds.max.x + 0.5f, (colliderBounds.min.y +0.2f) * -1 + 0.5f);
		
		// IsInteracting also switches node activity on or off as a side effect.
		bool allowDigging = !IsInteracting ();
		
		for (int i = (int)startPos.x; i <= (int)endPos.x; i++) {
			for (int j = (int)startPos.y; j <= (int)endPos.y; j++) {
				ZoneGridElement zge = zone.GetTile (i, j);
				
				if (zge != null) {
					zge.allowFilling = allowDigging;
					MonoSingleton<GridSelectManager>.instance.UpdateRow ((int)zge.position.y);
				}
			}
		}
	}
	
	/// <summary>
	/// Releases all previous tile claims, then claims every tile in the collider rectangle, built
	/// the same way as in MineUpdateAllowDigging. Rows are refreshed only when a tile's count goes
	/// between zero and one.
	/// </summary>
	public void UpdateTiles() {
		Vector2 startPos = new Vector2 (colliderBounds.min.x + 0.5f, colliderBounds.max.y * -1 + 0.5f);
		Vector2 endPos = new Vector2 (colliderBounds.max.x + 0.5f, (colliderBounds.min.y + 0.2f) * -1 + 0.5f);
		
		foreach (ZoneGridElement zge in affectedElements) {
			zge.furnitureCount--;
			if (zge.furnitureCount == 0) {
				MonoSingleton<GridSelectManager>.instance.UpdateRow ((int)zge.position.y);
			}
		}
		affectedElements.Clear ();

		for (int i = (int)startPos.x; i <= (int)endPos.x; i++) {
			for (int j = (int)startPos.y; j <= (int)endPos.y; j++) {
				ZoneGridElement zge = zone.GetTile (i, j);
				
				if (zge != null) {
					affectedElements.Add (zge);
					zge.furnitureCount++;
					if (zge.furnitureCount == 1) {
						MonoSingleton<GridSelectManager>.instance.UpdateRow ((int)zge.position.y);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Casts down up to shadowHeight against layer mask 2048 (layer 11). The shadow is placed 0.07
	/// above the hit and scaled by 1 - distance / shadowHeight, so a hit 1.5 below with height 3
	/// gives scale 0.5. With no hit the shadow is hidden.
	/// </summary>
	public void UpdateShadow(){
		if (!useShadow) {
			if (shadowObject != null) {
				if (shadowObject.activeInHierarchy) {
					shadowObject.SetActiveRecursively(false);
				}
			}
			
			return;
		}
		
		bool grounded = Physics.Raycast (transform.position, new Vector3 (0, -1, 0), out floorCollideHit, shadowHeight, 2048);
		
		if (grounded) {
			if (!shadowObject.activeInHierarchy) {
				shadowObject.SetActiveRecursively(true);
			}
			
			shadowObject.transform.position = floorCollideHit.point - new Vector3 (0, -0.07f, 0);
			
			float dist = 1-(floorCollideHit.distance / shadowHeight);
			
			shadowObject.transform.localScale = new Vector3 (dist, dist, dist);
			shadowObject.transform.rotation = Quaternion.identity;
		} else {
			if (shadowObject.activeInHierarchy) {
				shadowObject.SetActiveRecursively(false);
			}
		}
	}
	
	public override void TouchDragRelease(Vector2 inPos){
		base.TouchDragRelease(inPos);
		isDragging = false;
		
		transform.ReplaceAllChildShaders("FENSANOR Mobile/Furniture Rejected", "FENSANOR Mobile/Furniture");
				
		HUDManager.instance.globalIconRejectDrag.active = false;
		
		// An invalid drop puts an already placed piece back where the drag began; a piece that was
		// never placed goes back to the inventory.
		if (!validDragPosition) {
			//Go back to that position
			if(wasReleasedFromInventory){
				transform.position = lastGoodDragPosition;
			}else{
				ReturnToInventory(false);
			}
		} else {
			// The first valid drop marks the piece as placed, so later bad drops snap back instead
			// of returning it.
			wasReleasedFromInventory = true;
			
			SetPlaceQuest();

			//Just some popups so they know what this furniture does to the bunnies
			if(!MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_PLACE_FIRST_FURN_ITEM)) {
				MonoSingleton<QuestData>.instance.GetQuestDefWithDefID(QuestDefIds.TUT_PLACE_FIRST_FURN_ITEM).CompleteQuest();
			}

			if(!MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_PLACE_DANCE_FLOOR)) {
				SequentialPopupManager.instance.QueuePopupItem(new SequentialPopupItem{seqType = SequentialPopupType.TutorialDialog, dialogText = LocalizationData.GetString("4465")});
				SequentialPopupManager.instance.QueuePopupItem(new SequentialPopupItem{seqType = SequentialPopupType.TutorialDialog, dialogText = LocalizationData.GetString("4466")});
				MonoSingleton<QuestData>.instance.GetQuestDefWithDefID(QuestDefIds.TUT_PLACE_DANCE_FLOOR).CompleteQuest();
			}
		}
		
		transform.rotation = Quaternion.Euler (0, gameRotation, 0);
		
		if (mover) {
			// Movers start a new turn toward their heading after being set down.
			moverFinishedRotate = false;
		}
		
		//set rigidbody back up.
		if (GetComponent<Rigidbody> () != null) {
			// Undoes the kinematic and trigger settings from TouchDragStart so the piece falls and
			// collides again.
			GetComponent<Rigidbody> ().isKinematic = false;
			GetComponent<Collider> ().isTrigger = boxColliderIsTrigger;
		}
		
		Popup_ModeBar_Inventory modeBarInventory = (Popup_ModeBar_Inventory)HUDManager.instance.GetPopupPrefabWithName ("ModeBar_Furniture");
		
		modeBarOpen = modeBarInventory.shown;
		
		if (modeBarOpen) {
			modeBarInventory.DragShow ();
		}
	}
}

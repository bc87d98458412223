using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State machine of one bunny. It idles and wanders along the den's tiles, walks to tiles it is sent
/// to and digs or fills them, sleeps when out of energy, watches and eats food dragged to it, and
/// sits on furniture (a dance floor included) while the player has not lifted it away. Energy is
/// spent digging and on mines and won back by food, rest and resting furniture; food gives
/// experience, and experience gives levels.
/// </summary>
public class FSMBunny : SimpleState
{
	public float energy = 10f;
	public float maxEnergy = 10f;
	public int experience;

	[NonSerialized]
	public BreedSpeciesDef breedSpeciesDef;

	public bool allowWandering = true;
	public bool allowOnTopLevel = false;
	public bool startInLiftState = false;

	public float moveSpeed = 1.5f;
	public float fallSpeed = 4f;
	public float wanderDelayMin = 2f;
	public float wanderDelayMax = 5f;
	public int wanderDistance = 3;
	public float digTime = 1f;
	public float digEnergyCost = 1f;
	public float eatTime = 3f;
	public float foodAttentionTime = 5f;
	public float interactSequenceTime = 2f;
	public float liftZOffset = 1f;
	public float zDepth = 0.35f;

	// the tile this bunny was sent to dig or fill, and the path that leads next to it
	[NonSerialized]
	public ZoneGridElement cDigTile;
	[NonSerialized]
	public List<ZoneGridElement> goalPath;
	[NonSerialized]
	public List<ZoneGridElement> reachableTileList = new List<ZoneGridElement>();

	// the furniture this bunny sits on, and what it earns there
	[NonSerialized]
	public Furniture currentInteractFurniture;
	[NonSerialized]
	public bool ejectMe = false;
	[NonSerialized]
	public float interactEnergyPerMinute;
	[NonSerialized]
	public float interactGemsPerMinute;

	[NonSerialized]
	public string fxEatFoodSpray = string.Empty;

	private bool inited = false;
	private SimpleStateMachine stateMachine;
	private Animation animatedMesh;

	private int pathIndex;
	private float idleTimer;
	private float digTimer;
	private Vector3 fallTarget;
	private Vector3 lastGoodPosition;
	private int interactNodeID = -1;
	private FurnitureInteractNodeAnim interactAnim;

	public int level
	{
		get { return GetLevelFromExperienceAmt(experience); }
	}

	public string breedSpeciesID
	{
		get { return breedSpeciesDef.defID; }
	}

	//---------------------------------------------------------------------------------
	public static int GetLevelFromExperienceAmt(int inExperience)
	{
		int[] experiencePerLevel = BreedData.instance.experiencePerLevel;
		int foundLevel = 0;
		for (int i = 0; i < experiencePerLevel.Length; i++)
		{
			if (inExperience >= experiencePerLevel[i])
			{
				foundLevel = i;
			}
		}
		return foundLevel;
	}

	/// <summary>
	/// A bunny sells for a tenth more of its store sell value for each level above the first.
	/// </summary>
	public static int GetSellValueWithLevel(int inSellValue, int inLevel)
	{
		return (int)(inSellValue * (1f + Mathf.Max(0, inLevel - 1) * 0.1f));
	}

	//---------------------------------------------------------------------------------
	public override void RegisterStates()
	{
		editorName = "FSMBunny";
		// The first state with no enter query is the default one.
		RegisterState("Idle Anim", null, null, IdleAnim, IdleAnim_Enter, null);
		RegisterState("Sleep", Sleep_EnterQuery, Sleep_ExitQuery, Sleep, Sleep_Enter, null);
		RegisterState("Dig", Dig_EnterQuery, Dig_ExitQuery, Dig, Dig_Enter, Dig_Exit);
		RegisterState("Wander", Wander_EnterQuery, PathDone_ExitQuery, MoveAlongPath, Wander_Enter, null);
		RegisterState("Move To Point", null, PathDone_ExitQuery, MoveAlongPath, MoveToPoint_Enter, null);
		RegisterState("Fall", null, Fall_ExitQuery, Fall, Fall_Enter, null);
		RegisterState("Lift", null, Never_ExitQuery, null, Lift_Enter, null);
		RegisterState("Furniture Interact", null, FurnitureInteract_ExitQuery, FurnitureInteract, FurnitureInteract_Enter, null);
		RegisterState("Food Attention Transition", null, Never_ExitQuery, FoodAttentionTransition, FoodAttentionTransition_Enter, null);
		RegisterState("Food Attention", null, null, null, FoodAttention_Enter, null);
		RegisterState("Eat Food From Drag", null, null, null, EatFoodFromDrag_Enter, null);
	}

	/// <summary>
	/// Runs once only. A guid of 1 or more passed in wins over the stored one, and a new guid is
	/// requested only when neither is at least 1.
	/// </summary>
	public override void Init(int inGuid = -1)
	{
		if (inited)
		{
			return;
		}
		inited = true;
		if (inGuid >= 1)
		{
			guid = inGuid;
		}
		else if (guid < 1)
		{
			guid = MonoSingletonNoCreate<NetworkControl>.instance.guidControl.requestGUID("normal");
		}
		zone = Zone.instance;
		breedSpeciesDef = BreedData.instance.GetSpeciesDefWithID(itemDef.bunnySpeciesID);
		touchUsingHUDCamera = false;
		if (UserControl.IsMyDen)
		{
			EnableTouch();
		}
		else
		{
			DisableTouch();
		}
		draggable = true;
		timeBeforeDrag = 0.2f;

		foreach (Animation anim in GetComponentsInChildren<Animation>())
		{
			animatedMesh = anim;
			break;
		}

		stateMachine = GetComponent<SimpleStateMachine>();
		stateMachine.GetState("Eat Food From Drag").delayTime = eatTime;
		stateMachine.GetState("Food Attention").delayTime = foodAttentionTime;

		transform.parent = zone.bunniesGroup;
		lastGoodPosition = transform.position;
		BunnyDataControl.instance.dataManager.addChild(this);
		// One more pet in the den: the top bar's pet count follows.
		PlayerData.instance.UpdatePlayerUI();
		if (startInLiftState)
		{
			stateMachine.SetState("Lift");
		}
		else if (transform.position.y > 0f)
		{
			// Spawned above the den (through the portal): it drops onto the surface below.
			fallTarget = new Vector3(transform.position.x, 0f, zDepth);
			stateMachine.SetState("Fall");
		}
	}

	//---------------------------------------------------------------------------------
	public void PlayAnim(string inName)
	{
		if (animatedMesh != null && animatedMesh[inName] != null)
		{
			animatedMesh.CrossFade(inName);
		}
	}

	/// <summary>
	/// Energy stays between 0 and maxEnergy. Food wakes a sleeping bunny; energy credited by
	/// furniture does not move it.
	/// </summary>
	public void AddEnergy(float inAmount, bool inAllowOverMax = false, bool inWakeUp = true)
	{
		energy += inAmount;
		if (!inAllowOverMax && energy > maxEnergy)
		{
			energy = maxEnergy;
		}
		if (inWakeUp && energy >= 1f && stateMachine != null && stateMachine.GetCurrentState() == "Sleep")
		{
			stateMachine.ForceExitCurrentState();
		}
	}

	/// <summary>
	/// A bunny left with less than one energy goes to sleep, unless it sits on furniture or the
	/// caller only settles the books.
	/// </summary>
	public void SubEnergy(float inAmount, bool inSleepWhenEmpty = true)
	{
		energy -= inAmount;
		if (energy < 0f)
		{
			energy = 0f;
		}
		if (inSleepWhenEmpty && energy < 1f && currentInteractFurniture == null && stateMachine != null)
		{
			stateMachine.SetState("Sleep");
		}
	}

	public void AddExperience(int inAmount, bool inCheckLevelUp = true, bool inPlayFX = true)
	{
		int oldLevel = level;
		experience += inAmount;
		if (inCheckLevelUp && level > oldLevel)
		{
			Debug.Log("FSMBunny " + name + " reached level " + level);
			if (inPlayFX)
			{
				MonoSingleton<FXManager>.instance.CreateDroppedEffect("Bunny_Level_Up", 0f, 2f, 2f, transform.position, Quaternion.identity);
			}
		}
	}

	/// <summary>
	/// Rest while the app was closed gives the species' own energy rate.
	/// </summary>
	public void giveCreditForRestingWhileAppClosed(float inSeconds)
	{
		if (inSeconds > 0f)
		{
			AddEnergy(inSeconds / 60f * breedSpeciesDef.energyGainPerMinute, false, false);
		}
	}

	/// <summary>
	/// A mine uses the bunny's energy while it fills; a bunny out of energy there asks to be
	/// ejected. Resting furniture gives energy.
	/// </summary>
	public void updateBunnyEnergyFromFurnitureInteraction(float inSeconds, bool inAppClosed)
	{
		Furniture furniture = currentInteractFurniture;
		if (furniture == null)
		{
			return;
		}
		if (furniture.isAMine)
		{
			if (!furniture.IsAMaxedOutMine())
			{
				SubEnergy(EnergyCalculations.calculateAmountOfEnergyTransferedFromSeconds(inSeconds, furniture), false);
			}
			if (energy <= 0f && !inAppClosed)
			{
				ejectMe = true;
			}
		}
		else if (furniture.itemDef.furnitureEnergyGainedPerMinute > 0f)
		{
			interactEnergyPerMinute = furniture.itemDef.furnitureEnergyGainedPerMinute + breedSpeciesDef.energyGainPerMinute;
			AddEnergy(EnergyCalculations.calculateAmountOfEnergyTransferedFromSeconds(inSeconds, furniture, breedSpeciesDef.energyGainPerMinute), false, false);
		}
	}

	//---------------------------------------------------------------------------------
	public override bool TouchRelease()
	{
		PlayAnim("poke");
		return base.TouchRelease();
	}

	public override void TouchDragStart()
	{
		base.TouchDragStart();
		if (currentInteractFurniture != null)
		{
			currentInteractFurniture.EjectBunnyAtID(interactNodeID);
		}
		CancelDigTile();
		lastGoodPosition = transform.position;
		stateMachine.SetState("Lift");
	}

	public override void TouchDrag()
	{
		Vector2 touchPos = GetTouchPos();
		Camera cam = MonoSingletonNoCreate<Camera_Underground>.instance.cam;
		float z = zDepth - liftZOffset;
		Vector3 worldPoint = cam.ScreenToWorldPoint(new Vector3(touchPos.x, touchPos.y, cam.transform.position.z * -1f + z));
		transform.position = new Vector3(worldPoint.x, worldPoint.y, z);
	}

	/// <summary>
	/// Dropped on furniture with a free seat, the bunny sits there; dropped on an open tile, it falls
	/// onto it. Elsewhere it goes back where it was lifted from, or to the inventory when it came
	/// from there.
	/// </summary>
	public override void TouchDragRelease(Vector2 inPos)
	{
		base.TouchDragRelease(inPos);
		Vector3 dropPos = new Vector3(transform.position.x, transform.position.y, zDepth);

		foreach (Transform furnitureTrans in zone.furnitureGroup)
		{
			Furniture furniture = furnitureTrans.GetComponent<Furniture>();
			if (furniture == null || !furniture.interactive || furniture.interactNodes.Length == 0)
			{
				continue;
			}
			Bounds bounds = furniture.boxCollider.bounds;
			if (dropPos.x >= bounds.min.x && dropPos.x <= bounds.max.x && dropPos.y >= bounds.min.y && dropPos.y <= bounds.max.y)
			{
				int nodeID = furniture.GetFreeNodeID(dropPos);
				if (nodeID >= 0)
				{
					wasReleasedFromInventory = true;
					startInLiftState = false;
					StartFurnitureInteract(furniture, nodeID);
					return;
				}
			}
		}

		ZoneGridElement tile = zone.GetTile(Mathf.RoundToInt(dropPos.x), Mathf.RoundToInt(-dropPos.y));
		if (tile != null && !tile.aStarObstacle && (allowOnTopLevel || tile.position.y > 0))
		{
			wasReleasedFromInventory = true;
			startInLiftState = false;
			fallTarget = new Vector3(tile.position.x, -tile.position.y, zDepth);
		}
		else if (startInLiftState)
		{
			ReturnToInventory(true);
			return;
		}
		else
		{
			fallTarget = lastGoodPosition;
		}
		stateMachine.SetState("Fall");
	}

	/// <summary>
	/// The bunny goes back to the inventory with its name, energy and experience.
	/// </summary>
	public override void ReturnToInventory(bool inWasError = false)
	{
		if (currentInteractFurniture != null)
		{
			currentInteractFurniture.EjectBunnyAtID(interactNodeID);
		}
		CancelDigTile();
		LoggingControl.logInventoryAction(guid, LogInvItemType.Bunny, itemDef.defID, LogInvAction.PlaceInInventoryOrHarvestOrRemove, 0, -1);

		InventoryItem inventoryItem = PlayerData.instance.AddInventoryItemWithDefID(itemDef.defID, true, guid);
		inventoryItem.bunnyName = name;
		inventoryItem.bunnyEnergy = energy;
		inventoryItem.bunnyExperience = experience;

		RemoveFromWorld();
	}

	public void Sell()
	{
		int sellValue = GetSellValueWithLevel(itemDef.storeSellValue, level);
		PlayerData.instance.AddGems(sellValue, true, 0f);
		LoggingControl.logCurrencyAction(LogCurrencyType.Gems, sellValue, PlayerData.instance.gems, LogCurrencySourceType.Store, LogCurrencySourceId.Bunny, itemDef.defID);
		LoggingControl.logInventoryAction(guid, LogInvItemType.Bunny, itemDef.defID, LogInvAction.Sell, 0, -1);
		CountData.instance.IncrementCount(itemDef.defID, CountType.BunnySold, 1);
		if (currentInteractFurniture != null)
		{
			currentInteractFurniture.EjectBunnyAtID(interactNodeID);
		}
		CancelDigTile();
		RemoveFromWorld();
	}

	private void RemoveFromWorld()
	{
		if (zone.selectedBunny == transform)
		{
			zone.SelectTouchable(null);
		}
		BunnyDataControl.instance.dataManager.removeChild(this);
		TouchUnregister();
		// Taken out of the bunnies group now, so counts made this frame leave it out.
		transform.parent = null;
		PlayerData.instance.UpdatePlayerUI();
		Destroy(gameObject);
	}

	private void CancelDigTile()
	{
		if (cDigTile != null)
		{
			cDigTile.isBeingWorkedOn = false;
			cDigTile = null;
		}
		goalPath = null;
	}

	//---------------------------------------------------------------------------------
	/// <summary>
	/// Takes the seat: the bunny rides the seat's node, and its save data moves to the interacting
	/// bunnies.
	/// </summary>
	public void StartFurnitureInteract(Furniture inFurniture, int inNodeID)
	{
		FurnitureInteractNode node = inFurniture.interactNodes[inNodeID];
		inFurniture.interactNodesBeingUsed[inNodeID] = true;
		node.currentInteractingBunny = this;
		currentInteractFurniture = inFurniture;
		interactNodeID = inNodeID;
		ejectMe = false;
		interactEnergyPerMinute = 0f;
		interactGemsPerMinute = 0f;

		interactAnim = node.anims.Length > 0 ? node.anims[UnityEngine.Random.Range(0, node.anims.Length)] : null;
		Transform seat = (interactAnim != null && interactAnim.animNode != null) ? interactAnim.animNode : node.interactNode;
		transform.parent = seat;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;

		BunnyDataControl.instance.dataManager.removeChild(this);
		BunnyInteractingDataControl.instance.dataManager.addChild(this);
		inFurniture.AddedInteractBunny();
		stateMachine.SetState("Furniture Interact");
	}

	/// <summary>
	/// Called by the furniture once it has freed the seat: the bunny drops back into the den.
	/// </summary>
	public void StopFurnitureInteract()
	{
		if (currentInteractFurniture == null)
		{
			return;
		}
		currentInteractFurniture = null;
		interactNodeID = -1;
		interactAnim = null;
		ejectMe = false;
		interactEnergyPerMinute = 0f;
		interactGemsPerMinute = 0f;

		Vector3 position = transform.position;
		transform.parent = zone.bunniesGroup;
		transform.rotation = Quaternion.identity;
		transform.position = new Vector3(position.x, position.y, zDepth);

		ZoneGridElement tile = zone.GetTile(Mathf.RoundToInt(position.x), Mathf.RoundToInt(-position.y));
		fallTarget = tile != null && !tile.aStarObstacle ? new Vector3(tile.position.x, -tile.position.y, zDepth) : lastGoodPosition;
		stateMachine.SetState("Fall");
	}

	/// <summary>
	/// An active seat plays its clip; a seat waiting its turn in a sequence plays idle.
	/// </summary>
	public void SetFurnitureInteractAnim(bool inRestart)
	{
		if (currentInteractFurniture == null || animatedMesh == null)
		{
			return;
		}
		string anim = currentInteractFurniture.interactNodes[interactNodeID].isActive && interactAnim != null ? interactAnim.staticAnim : "idle";
		if (inRestart || !animatedMesh.IsPlaying(anim))
		{
			PlayAnim(anim);
		}
	}

	//---------------------------------------------------------------------------------
	private bool Never_ExitQuery()
	{
		return false;
	}

	private Vector2 CurrentTile()
	{
		return new Vector2(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(-transform.position.y));
	}

	// Idle Anim
	public void IdleAnim_Enter()
	{
		PlayAnim("idle");
		idleTimer = UnityEngine.Random.Range(wanderDelayMin, wanderDelayMax);
	}

	public void IdleAnim()
	{
		idleTimer -= Time.deltaTime;
	}

	// Sleep
	public bool Sleep_EnterQuery()
	{
		return energy < 1f && currentInteractFurniture == null;
	}

	public bool Sleep_ExitQuery()
	{
		return energy >= 1f;
	}

	public void Sleep_Enter()
	{
		CancelDigTile();
		PlayAnim("sleep");
	}

	public void Sleep()
	{
		AddEnergy(Time.deltaTime / 60f * breedSpeciesDef.energyGainPerMinute, false, false);
	}

	// Wander: a walk to a random open tile a few tiles away.
	public bool Wander_EnterQuery()
	{
		return allowWandering && idleTimer <= 0f && stateMachine.GetCurrentState() == "Idle Anim";
	}

	public void Wander_Enter()
	{
		idleTimer = UnityEngine.Random.Range(wanderDelayMin, wanderDelayMax);
		goalPath = null;
		pathIndex = 0;
		Vector2 start = CurrentTile();
		// A few random tiles are tried; an open one the bunny can reach is walked to.
		for (int attempt = 0; attempt < 5 && goalPath == null; attempt++)
		{
			int targetX = (int)start.x + UnityEngine.Random.Range(-wanderDistance, wanderDistance + 1);
			int targetY = (int)start.y + UnityEngine.Random.Range(-1, 2);
			ZoneGridElement target = zone.GetTile(targetX, targetY);
			if (target == null || target.aStarObstacle || (targetX == (int)start.x && targetY == (int)start.y) || (!allowOnTopLevel && targetY <= 0))
			{
				continue;
			}
			List<ZoneGridElement> path = zone.AStarSearch((int)start.x, (int)start.y, targetX, targetY);
			if (path.Count > 0)
			{
				Debug.Log("FSMBunny " + name + " wanders from tile " + start.x + "," + start.y + " to " + targetX + "," + targetY);
				goalPath = path;
				PlayAnim("walk");
			}
		}
	}

	// Move To Point: a walk along goalPath.
	public void MoveToPoint_Enter()
	{
		pathIndex = 0;
		PlayAnim("walk");
	}

	public bool PathDone_ExitQuery()
	{
		return goalPath == null || pathIndex >= goalPath.Count;
	}

	public void MoveAlongPath()
	{
		if (goalPath == null || pathIndex >= goalPath.Count)
		{
			return;
		}
		ZoneGridElement next = goalPath[pathIndex];
		Vector3 target = new Vector3(next.position.x, -next.position.y, zDepth);
		if (target.x != transform.position.x)
		{
			// The bunny turns toward the way it walks.
			transform.rotation = Quaternion.Euler(0f, target.x < transform.position.x ? -90f : 90f, 0f);
		}
		transform.position = Vector3.MoveTowards(transform.position, target, moveSpeed * Time.deltaTime);
		if (transform.position == target)
		{
			pathIndex++;
			lastGoodPosition = target;
			if (pathIndex >= goalPath.Count)
			{
				goalPath = null;
				transform.rotation = Quaternion.identity;
			}
		}
	}

	// Dig: once next to its tile, the bunny digs it out, or fills it back in.
	public bool Dig_EnterQuery()
	{
		return cDigTile != null && goalPath == null;
	}

	public bool Dig_ExitQuery()
	{
		return cDigTile == null;
	}

	public void Dig_Enter()
	{
		digTimer = digTime;
		PlayAnim("dig");
		AudioManager.PlaySound("bv_dig", transform.position);
	}

	public void Dig()
	{
		bool isDig = zone.digTiles.Contains(cDigTile);
		// A tile the player took back off the list is left alone.
		if (!isDig && !zone.fillTiles.Contains(cDigTile))
		{
			CancelDigTile();
			return;
		}
		digTimer -= Time.deltaTime;
		if (digTimer > 0f)
		{
			return;
		}
		ZoneGridElement tile = cDigTile;
		CancelDigTile();
		if (isDig)
		{
			zone.DigTile(tile);
		}
		else
		{
			zone.FillTile(tile);
		}
		SubEnergy(digEnergyCost);
	}

	public void Dig_Exit()
	{
		CancelDigTile();
	}

	// Fall: down onto the tile it was dropped on.
	public void Fall_Enter()
	{
		PlayAnim("fall");
	}

	public bool Fall_ExitQuery()
	{
		return transform.position == fallTarget;
	}

	public void Fall()
	{
		transform.position = Vector3.MoveTowards(transform.position, fallTarget, fallSpeed * Time.deltaTime);
		if (transform.position == fallTarget)
		{
			lastGoodPosition = fallTarget;
			MonoSingleton<FXManager>.instance.CreateDroppedEffect("Bunny_Dust_Cloud", 0f, 1f, 2f, transform.position, Quaternion.identity);
		}
	}

	// Lift: held by the player's finger.
	public void Lift_Enter()
	{
		PlayAnim("lift");
	}

	// Furniture Interact
	public bool FurnitureInteract_ExitQuery()
	{
		return currentInteractFurniture == null;
	}

	public void FurnitureInteract_Enter()
	{
		SetFurnitureInteractAnim(true);
	}

	public void FurnitureInteract()
	{
		Furniture furniture = currentInteractFurniture;
		if (furniture == null)
		{
			return;
		}
		updateBunnyEnergyFromFurnitureInteraction(Time.deltaTime, false);
		if (ejectMe)
		{
			furniture.EjectBunnyAtID(interactNodeID);
			return;
		}
		if (interactAnim != null && interactAnim.rotatorNode != null)
		{
			transform.rotation = interactAnim.rotatorNode.rotation;
		}
		// In a sequence the seats take turns.
		if (furniture.interactSequence && furniture.interactNodes[interactNodeID].isActive && currentStateTime >= interactSequenceTime)
		{
			currentStateTime = 0f;
			furniture.IncrementInteractSequenceID();
		}
	}

	// Food dragged close: the bunny turns to it, watches it, and eats it when it is dropped.
	public void FoodAttentionTransition_Enter()
	{
		PlayAnim("food_attention_start");
	}

	public void FoodAttentionTransition()
	{
		if (currentStateTime >= 0.5f)
		{
			stateMachine.SetState("Food Attention");
		}
	}

	public void FoodAttention_Enter()
	{
		PlayAnim("food_attention");
	}

	public void EatFoodFromDrag_Enter()
	{
		PlayAnim("eat");
		if (!string.IsNullOrEmpty(fxEatFoodSpray))
		{
			MonoSingleton<FXManager>.instance.CreateDroppedEffect(fxEatFoodSpray, 0.5f, eatTime, 2f, transform.position, Quaternion.identity);
		}
	}
}

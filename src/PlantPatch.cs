/*
 * Runs one garden patch through its states: overgrown, clear, seeds falling, growing, fully grown,
 * and then harvested back to clear. PlantSeed spawns a sign and one plant model per spot. After
 * that, Update adds scaled game time to timeSincePlanted each frame, SetStateFromTime turns a
 * growing plant into a full grown one once growthTime is reached, and UpdateScaleAndOffset eases
 * the models toward their end size. SetState switches state and keeps the seed button,
 * ready-to-pick effect, offscreen tag and the selected-patch popup in step with it. Picking grants
 * the item, experience and quest progress, then ClearOut destroys everything spawned and resets
 * the timer.
 */
using UnityEngine;
using System;

public class PlantPatch : Touchable
{
    public PlantPatchCurrentState state = PlantPatchCurrentState.Overgrown;
    
    public int worldID = -1;
    /// <summary>
    /// Set by SetOnCamera. While false, UpdateScaleAndOffset leaves the models alone unless forced,
    /// and a newly spawned ready-to-pick effect starts hidden.
    /// </summary>
    private bool onCamera = true;
    private float liftZOffset = 3.0f;
    public bool paused = false;
    public bool isBeingWorkedOn = false;
    /// <summary>
    /// When false, TouchRelease ignores touches. It is changed through SetTouchable, which also
    /// shows or hides the seed button.
    /// </summary>
    private bool touchable = true;
    /// <summary>
    /// Rolled again by SetRandomWeedGrowthTime from weedGrowthTimeRange, whose x is the low end and
    /// y the high end.
    /// </summary>
    private float weedGrowthTime = 3.0f;
    
	// NETWORK
	public int guid = -1;
    /// <summary>
    /// Identifier the harvested food item will carry. Any value below 1 means none is reserved yet,
    /// so PlantSeed, FinishGrowingNow and Pick request one on demand. Pick sets it back to -1 once
    /// the item is in the inventory.
    /// </summary>
    public int reservedFoodGuid = -1;

    /// <summary>
    /// Created in Init and bound to this patch.
    /// </summary>
    public DeltaRemoteSerializable<BVModels.PlantPatchState> serializer;
	
    private Animation meshAnim;
    public float zDepth = 0.0f;

    public GameObject seedButton;
    private GameObject seedButtonInst;

    public Transform seedButtonLocator;

    private Zone zone;

    public GameObject highlightPrefab;

    private GameObject instHighlight;

    public InventoryItemDef plantDef;

    /// <summary>
    /// Counted in the same units as timeSincePlanted. Reaching it is what makes the plant full
    /// grown.
    /// </summary>
    public int growthTime = 0;
    public int pickTime = 0;
    public int bonusTime = 0;
    /// <summary>
    /// Advanced by Update and by giveCreditForPlantsGrowingWhileAppClosed. It is reset by ClearOut
    /// and overwritten by PlantSeed and FinishGrowingNow.
    /// </summary>
    public double timeSincePlanted = 0;
    /// <summary>
    /// Growth fraction the models were last sized for. Every SetState resets it to 0, so the next
    /// resize check is not suppressed.
    /// </summary>
    private float	lastUpdatedGrowthPercent = 0.0f;

    /// <summary>
    /// Indexed by plant count minus one: a plant with three models uses entry 2 and its spots.
    /// </summary>
    public PlantPatchSpot[] plantSpotArray;
    /// <summary>
    /// One transform per spawned plant model, in the same order as the spot list they were placed
    /// on. It is null while nothing is planted.
    /// </summary>
    private Transform[] instPlants;

    public GameObject overGrownPrefab;
    private GameObject instOvergrownObj;

    public GameObject signPrefab;
    public GameObject signPos;
    private GameObject instSign;

    public GameObject FXReadyToPickPrefab;
    public GameObject FXReadyToPickPos;
    private GameObject instFXReadyToPick;

    public Vector2 weedGrowthTimeRange;
    public GameObject[] weedTypes;
    private GameObject instWeed;

	public void Init()
	{
		// A patch that already holds a guid, for example one restored from saved data, keeps it.
		// Only a value below 1 asks the network control for a new one.
		if (guid < 1)
		{
			guid = NetworkControl.instance.guidControl.requestGUID ("plantPatch");
		}
		
		serializer = new DeltaRemoteSerializable<BVModels.PlantPatchState> (this);
		
		touchUsingHUDCamera = false;
		this.gameObject.layer = 14;
        zone = Zone.instance;
        TouchRegister("WorldUI");

		touchableType = TouchableType.PlantPatch;
        // Gives each patch its own weed time within weedGrowthTimeRange.
        SetRandomWeedGrowthTime();
	}

	public void CreateOvergrowth()
	{
		// The overgrowth is only spawned once. If it already exists, the state is not touched
		// either.
		if (instOvergrownObj == null)
		{

			instOvergrownObj = (GameObject)GameObject.Instantiate(overGrownPrefab);
			instOvergrownObj.transform.parent = this.transform;
            instOvergrownObj.transform.localPosition = Vector3.zero;

			SetState(PlantPatchCurrentState.Overgrown);
		}
	}

    public void RemoveOvergrowth(bool inFanfare = true)
    {
        // This does nothing outside the Overgrown state, so it cannot knock a seeded or growing
        // patch back to Clear.
        if (state == PlantPatchCurrentState.Overgrown)
        {
            if (instOvergrownObj != null) {
                Destroy(instOvergrownObj);
                instOvergrownObj = null;
            }

            SetState(PlantPatchCurrentState.Clear);
        }
    }

    public void SetRandomWeedGrowthTime()
    {
        weedGrowthTime = UnityEngine.Random.Range(weedGrowthTimeRange.x, weedGrowthTimeRange.y);
    }

    /// <summary>
    /// Skips the remaining growth for inStarCost stars. With too few stars nothing happens at all:
    /// no charge, no logging and no state change.
    /// </summary>
    public void FinishGrowingNow(int inStarCost)
    {
        if(PlayerData.instance.stars >= inStarCost)
        {
            PlayerData.instance.SubtractStars(inStarCost);

            LoggingControl.logCurrencyAction(LogCurrencyType.Stars, -inStarCost, PlayerData.instance.stars, LogCurrencySourceType.SpeedUp, LogCurrencySourceId.Seed, plantDef.defID);

            // The food guid is reserved here so the speed-up log entry and the later harvest share
            // the same identifier.
            if (reservedFoodGuid < 1)
            {
                reservedFoodGuid = NetworkControl.instance.guidControl.requestGUID ("normal");
            }
            LoggingControl.logInventoryAction(reservedFoodGuid, LogInvItemType.Food, plantDef.defID, LogInvAction.PlaceOnFurnitureInertOrSpeedUp, inStarCost);
			
            // Setting the timer exactly to growthTime makes the growth fraction 1 and satisfies
            // SetStateFromTime's >= test, so Update keeps the plant full grown.
            timeSincePlanted = growthTime;
            SetState(PlantPatchCurrentState.FullGrownPlant);

            if (this.transform == zone.selectedPlantPatch)
            {
                zone.popup_PlantPatch_Actions.UpdateUI();
            }
        }
    }

    /// <summary>
    /// The single place that applies side effects for a state. Callers pass the new state and this
    /// method updates the button, effect, offscreen tag and popup to match.
    /// </summary>
    public void SetState(PlantPatchCurrentState inState)
    {
        state = inState;

        // Forces the next UpdateScaleAndOffset to resize. For example, growth at 0.5 differs from
        // 0 by far more than 0.001.
        lastUpdatedGrowthPercent = 0.0f;

        if (state == PlantPatchCurrentState.Clear)
        {
            // The seed button is created once, on first entry into Clear. Later entries only
            // reactivate it and replay its animations.
            if (seedButtonInst == null)
            {
                seedButtonInst = (GameObject)GameObject.Instantiate(seedButton);
                seedButtonInst.transform.parent = this.seedButtonLocator;
                seedButtonInst.transform.localPosition = Vector3.zero;
            }

            seedButtonInst.SetActiveRecursively(true);
            // The intro clip starts at once, and the idle clip is queued to begin after it
            // finishes.
            seedButtonInst.GetComponent<Animation>().PlayQueued("seedButton_In", QueueMode.PlayNow);
            seedButtonInst.GetComponent<Animation>().PlayQueued("seedButton_Idle", QueueMode.CompleteOthers);
        }
        else
        {
            if (seedButtonInst != null && seedButtonInst.active == true)
            {
                seedButtonInst.SetActiveRecursively(false);
            }
        }

        // Leaving FullGrownPlant removes the ready-to-pick effect, so it never shows on a growing
        // or cleared patch.
        if (inState != PlantPatchCurrentState.FullGrownPlant)
        {
            if (instFXReadyToPick != null)
            {
                Destroy(instFXReadyToPick);
                instFXReadyToPick = null;
            }
        }

        // The offscreen tag is on only for a full grown plant in the player's own den. Every other
        // case turns it off.
        if (inState != PlantPatchCurrentState.FullGrownPlant)
        {
            this.gameObject.GetComponent<OffscreenTag>().enabled = false;
        }
        else if (UserControl.IsMyDen)
        {
            this.gameObject.GetComponent<OffscreenTag>().enabled = true;
        }
        else
        {
            this.gameObject.GetComponent<OffscreenTag>().enabled = false;
        }

        switch (inState)
        {
            case PlantPatchCurrentState.FullGrownPlant:
                {
                    // Removes any earlier effect so that entering FullGrownPlant again does not
                    // leave two copies.
                    if (instFXReadyToPick != null)
                    {
                        Destroy(instFXReadyToPick);
                    }

                    instFXReadyToPick = (GameObject)GameObject.Instantiate(FXReadyToPickPrefab);
                    instFXReadyToPick.transform.parent = FXReadyToPickPos.transform;
                    instFXReadyToPick.transform.localPosition = Vector3.zero;

                    AudioManager.PlaySound("Plants Ready", transform.position);

                    // The effect is spawned even off camera but hidden, so SetOnCamera(true) can
                    // simply reactivate it.
                    if (onCamera == false)
                    {
                        instFXReadyToPick.SetActive(false);
                    }
                }
                break;
        }

        // zone is only assigned in Init, so this check covers SetState calls made before Init,
        // such as one from CreateOvergrowth.
        if (zone != null && zone.selectedPlantPatch == this.transform)
        {
            zone.popup_PlantPatch_Actions.UpdateUI();
        }
    }

    /// <summary>
    /// Clear, FallingSeeds and Overgrown are left as they are. Any other state, PaidPlant included,
    /// becomes FullGrownPlant or GrowingPlant by comparing the timer to growthTime. For example,
    /// with growthTime 60, a timer of 59.9 gives growing and 60 gives full grown.
    /// </summary>
    public void SetStateFromTime()
    {
        if (state == PlantPatchCurrentState.Clear ||
            state == PlantPatchCurrentState.FallingSeeds ||
            state == PlantPatchCurrentState.Overgrown)
        {
            return;
        }

        // Set plant state
        PlantPatchCurrentState newPlantState = state;

        if (timeSincePlanted >= growthTime)
        {
            newPlantState = PlantPatchCurrentState.FullGrownPlant;
        }
        else if (timeSincePlanted < growthTime)
        {
            newPlantState = PlantPatchCurrentState.GrowingPlant;
        }

        // SetState runs only on an actual change, so the ready sound and effect fire once rather
        // than every frame.
        if (state != newPlantState)
        {
            SetState(newPlantState);
        }
    }

    /// <summary>
    /// Growth fraction = timeSincePlanted / growthTime, capped at 1. For example, 30 of 120 gives
    /// 0.25. Scale follows a quadratic ease-out and each offset axis a linear ease, both driven by
    /// that fraction and the plant definition's start and end transform states.
    /// </summary>
    public void UpdateScaleAndOffset(bool inForce = false)
    {
        if (instPlants != null)
        {
            var newGrowthPercent =  Mathf.Min(1.0f, (float)(timeSincePlanted / growthTime));
            // Small changes are skipped. With growthTime 1000, the models are resized about once
            // per unit of timeSincePlanted (0.001 × 1000).
            if (inForce || (newGrowthPercent - lastUpdatedGrowthPercent) >= 0.001f)
            {
                // The fraction is recorded even while off camera, where no model is resized. That
                // is why SetOnCamera(true) forces a resize.
                lastUpdatedGrowthPercent = newGrowthPercent;

                if (onCamera || inForce) {
                    foreach (var plant in instPlants)
                    {
                        float scale = Quadratic.EaseOut(newGrowthPercent, plantDef.plantStartTransformState.scale, plantDef.plantEndTransformState.scale, 1.0f);

                        plant.localScale = new Vector3(scale, scale, scale);

                        Vector3 offset = Vector3.zero;
                        offset.x = Linear.EaseNone (newGrowthPercent,  plantDef.plantStartTransformState.offSet.x,  plantDef.plantEndTransformState.offSet.x, 1.0f);
                        offset.y = Linear.EaseNone (newGrowthPercent,  plantDef.plantStartTransformState.offSet.y,  plantDef.plantEndTransformState.offSet.y, 1.0f);
                        offset.z = Linear.EaseNone (newGrowthPercent,  plantDef.plantStartTransformState.offSet.z,  plantDef.plantEndTransformState.offSet.z, 1.0f);


                        plant.localPosition = offset;

                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Adds time that passed outside the running game. The default argument -1 means "measure it":
    /// now minus GlobalDataControl's lastStateTs, so a save at 1000 seconds and a current time of
    /// 1600 adds 600.
    /// </summary>
    public void giveCreditForPlantsGrowingWhileAppClosed(double deltaTimeIn = -1)
    {
        if (state == PlantPatchCurrentState.Clear ||
            state == PlantPatchCurrentState.FallingSeeds ||
            state == PlantPatchCurrentState.Overgrown)
        {
            return;
        }

        double deltaTime = 0;
        if (deltaTimeIn < 0) {
            deltaTime = EpochUtils.getNowUTCSeconds() - GlobalDataControl.instance.lastStateTs;
        } else {
            deltaTime = deltaTimeIn;
        }

        // A negative gap, with the clock earlier than the saved timestamp, is ignored rather than
        // subtracted.
        if (deltaTime < 0)
        {
            return;
        }
        
        // Only the timer moves here. The state catches up on the next Update through
        // SetStateFromTime.
        timeSincePlanted += deltaTime;
    }

	/// <summary>
	/// Activates or deactivates the plant models and ready effect together.
	/// </summary>
	public void SetOnCamera(bool inSet)
	{
		onCamera = inSet;
		
		if (inSet == true)
		{
			if (instPlants != null)
			{
				foreach (var plant in instPlants)
				{
					plant.gameObject.SetActive(true);
				}				
			}

            if (instFXReadyToPick != null)
            {
                instFXReadyToPick.SetActive(true);
            }
		
			// A forced resize is needed because updates made off camera only recorded the growth
			// fraction and left the models at their old size.
			UpdateScaleAndOffset(true);
		}
		else
		{
			if (instPlants != null)
			{
				foreach (var plant in instPlants)
				{
					plant.gameObject.SetActive(false);
				}				
			}

            if (instFXReadyToPick != null)
            {
                instFXReadyToPick.SetActive(false);
            }
		}
	}

    public void Update()
    {        
        // Wait for all systems to load before doing the plant time check
        if (SceneControl.gameFullyLoaded == false)
        {
            return;
        }

        // A paused patch stops gaining time, so its plant neither grows nor ripens.
        if (paused == true)
            return;

        if (state == PlantPatchCurrentState.Clear ||
            state == PlantPatchCurrentState.Overgrown)
        {
            return;
        }

        // Time also accrues during FallingSeeds, but PlantSeed overwrites timeSincePlanted when
        // the seed lands.
        timeSincePlanted += Time.deltaTime * DayCycleManager.instance.timeMultiplier;

        SetStateFromTime();
        UpdateScaleAndOffset(false);
    }

    /// <summary>
    /// A full grown or paid plant counts a pick, advances pick quests and is harvested into the
    /// inventory. A growing plant only deselects. Other states only make sure a food guid is
    /// reserved.
    /// </summary>
    public void Pick()
    {
        switch (state)
        {
            case PlantPatchCurrentState.FullGrownPlant:
            case PlantPatchCurrentState.PaidPlant:

                //Handle quest restrictions
                CountData.instance.IncrementCount(plantDef.defID, CountType.PlantPicked, 1);
                // Every active quest flagged for picking vegetables advances by one, plus the
                // plant's own pick quest unless it is empty or "-1".
                foreach (PlayerQuestDef currentQuestDef in QuestData.instance.playerQuestDefs)
                {
					if (currentQuestDef.isPickVeggies >= 1)
                    {
						QuestData.instance.IncrementQuestWithID(currentQuestDef.questID, 1);
                    }
                }
				if ((plantDef.plantPickQuest != String.Empty) && (plantDef.plantPickQuest != "-1"))
                {
					QuestData.instance.IncrementQuestWithID(plantDef.plantPickQuest, 1);
                }

                break;
        }
		
		// The guid is reserved before the harvest branch so the log entry and the inventory item
		// carry the same identifier.
		if (reservedFoodGuid < 1)
		{
			reservedFoodGuid = NetworkControl.instance.guidControl.requestGUID ("normal");
		}
		
        switch (state)
        {
            case PlantPatchCurrentState.FullGrownPlant:
        	case PlantPatchCurrentState.PaidPlant:
				
                if (state == PlantPatchCurrentState.PaidPlant)
                {
                    // No experience, as we have already gotten it when buying the seeds
                }
                else
                {
                    PlayerData.instance.AddExperienceWithText(plantDef.plantPickExperience, transform.position);	
                }
                LoggingControl.logInventoryAction(reservedFoodGuid, LogInvItemType.Food, plantDef.defID, LogInvAction.PlaceInInventoryOrHarvestOrRemove, 0);
                // The item takes the reserved guid, which is then released so the next planting
                // reserves a fresh one.
                PlayerData.instance.AddInventoryItemWithDefID(plantDef.defID,true, reservedFoodGuid);
                reservedFoodGuid = -1;
                
				// The patch is emptied before deselecting it.
				ClearOut();
                zone.SelectTouchable(null);
                break;

            case PlantPatchCurrentState.GrowingPlant:
                zone.SelectTouchable(null);
                break;
        }
        
    }

    /// <summary>
    /// Returns the patch to an empty, seedable Clear state. It unregisters the patch from
    /// PlantPatchDataControl, shows the seed button through SetState, and destroys every spawned
    /// plant, weed, sign and effect.
    /// </summary>
    public void ClearOut()
    {		
		PlantPatchDataControl.instance.dataManager.removeChild(this);
		
        SetState(PlantPatchCurrentState.Clear);
        
        meshAnim = null;
        plantDef = null;

        // Re-enables the collider so the empty patch can be touched and raycast again.
        GetComponent<Collider>().enabled = true;

        // Remove plants           
        if (instPlants != null && instPlants.Length > 0)
        {
            foreach (var plant in instPlants)
            {
                Destroy(plant.gameObject);
            }
            instPlants = null;
        }

        // Remove weeds
        if (instWeed != null)
        {
            Destroy(instWeed);
        }

        // Remove sign
        if (instSign != null)
        {
            Destroy(instSign);
        }

        // Remove Ready to Pick FX
        if (instFXReadyToPick != null)
        {
            Destroy(instFXReadyToPick);
        }

        instWeed = null;
        instSign = null;
        instFXReadyToPick = null;

        timeSincePlanted = 0;
    }

    /// <summary>
    /// Only a Clear patch is changed. Flattening the collider to a 0.2 high box centred at 0.1
    /// keeps it between the base and 0.2. PlantSeed later raises it to 2 high, centred at 1.
    /// </summary>
    public void PrepareForSeeds()
    {
        if (state == PlantPatchCurrentState.Clear)
        {
            BoxCollider boxCollider = (BoxCollider)GetComponent<Collider>();
            boxCollider.size = new Vector3(boxCollider.size.x, 0.2f, boxCollider.size.z); 
            boxCollider.center = new Vector3(boxCollider.center.x, 0.1f, boxCollider.center.z);

            SetState(PlantPatchCurrentState.FallingSeeds);
        }
    }
	
	/// <summary>
	/// Searches this patch's own hierarchy, inactive objects included, and returns the first object
	/// whose name matches exactly, or null.
	/// </summary>
	public GameObject GetChild( GameObject inParent, string name )
	{
		Component[] transforms = GetComponentsInChildren( typeof(Transform), true );

		foreach(Transform aTransform in transforms)
		{
			if( aTransform.gameObject.name == name )
				return aTransform.gameObject;
		}
		
		return null;
	}
	
	/// <summary>
	/// Without a spawned sign there is nothing to update, so this is a no-op before PlantSeed
	/// creates one.
	/// </summary>
	public void SetSignIcon()
	{
		if (instSign == null)
		{
			return;	
		}
		
        instSign.GetComponent<Sign>().iconLoader.SetTextureAndReload(plantDef.iconName);
	}
	
    /// <summary>
    /// Each optional argument below 0 (the default -1) falls back to the plant definition or a
    /// fresh value. A restored patch can pass its saved guid, timer and times instead.
    /// </summary>
    public void PlantSeed(string inPlantDefID, int reservedGuidIn = -1, double timeSincePlantedIn = -1,
        int growthTimeIn = -1, int pickTimeIn = -1, int bonusTimeIn = -1)
    {
        // Overgrowth is cleared first so the Clear test below passes in the same call.
        if (state == PlantPatchCurrentState.Overgrown)
        {
            RemoveOvergrowth(false);
        }

        // Seeds are accepted only on an empty or seeding patch. A growing or full grown patch
        // ignores the call.
        if (state == PlantPatchCurrentState.Clear || state == PlantPatchCurrentState.FallingSeeds)
        {
			if (reservedGuidIn < 1) {
				reservedFoodGuid = NetworkControl.instance.guidControl.requestGUID ("normal");
			} else {
				reservedFoodGuid = reservedGuidIn;
			}
			
            plantDef = ItemData.instance.GetItemDefWithDefID(inPlantDefID);

            // Only the purchase is logged here; no currency is subtracted. Calls made before the
            // game is fully loaded log nothing. Gems take priority over stars.
            if (SceneControl.gameFullyLoaded)
            {
                if (plantDef.storeCost > 0)
                {
                    LoggingControl.logCurrencyAction(LogCurrencyType.Gems, -plantDef.storeCost, PlayerData.instance.gems, LogCurrencySourceType.Store, LogCurrencySourceId.Seed, plantDef.defID);
                }
                else if (plantDef.storeStarCost > 0)
                {
                    LoggingControl.logCurrencyAction(LogCurrencyType.Stars, -plantDef.storeStarCost, PlayerData.instance.stars, LogCurrencySourceType.Store, LogCurrencySourceId.Seed, plantDef.defID);
                }
            }

            if (growthTimeIn < 0)
            {
                growthTime = plantDef.plantGrowthTime;
            }
            else
            {
                growthTime = growthTimeIn;
            }

            if (pickTimeIn < 0)
            {
                pickTime = plantDef.plantPickTime;
            }
            else
            {
                pickTime = pickTimeIn;
            }

            if (bonusTimeIn < 0)
            {
                bonusTime = plantDef.plantBonusTime;
            }
            else
            {
                bonusTime = bonusTimeIn;
            }

            // Adjust collider
            BoxCollider boxCollider = (BoxCollider)GetComponent<Collider>();
            boxCollider.size = new Vector3(boxCollider.size.x, 2f, boxCollider.size.z); 
            boxCollider.center = new Vector3(boxCollider.center.x, 1f, boxCollider.center.z);

            if (plantDef != null)
            {
                instSign = (GameObject)GameObject.Instantiate(signPrefab);
                instSign.transform.parent = signPos.transform;
                instSign.transform.localPosition = Vector3.zero;
                AudioManager.PlaySound("bv_plantSignEnter", transform.position);
				SetSignIcon();

				if (timeSincePlantedIn >= 0) {
					timeSincePlanted = timeSincePlantedIn;
				} else {
					timeSincePlanted = 0;
				}

                // A growing amount of 0 or less is corrected to 1 on the shared definition itself,
                // so at least one model is spawned.
                if (plantDef.plantGrowingAmount <= 0)
                {
                    plantDef.plantGrowingAmount = 1;
                }

                instPlants = new Transform[plantDef.plantGrowingAmount];

                SetState(PlantPatchCurrentState.GrowingPlant);
                this.gameObject.name = plantDef.plantPatchName;

                if (zone.selectedPlantPatch == this.transform)
                {
                    zone.popup_PlantPatch_Actions.UpdateTitle(plantDef.plantPatchName);
                    zone.popup_PlantPatch_Actions.UpdateUI();
                }

                int index = 0;
                // With a growing amount of n, the spots come from plantSpotArray[n - 1]. index
                // fills instPlants in the order of those spots.
                foreach (var plantSpot in plantSpotArray[plantDef.plantGrowingAmount - 1].plantSpots)
                {
                    // The fetched Plant object only supplies plantMesh. Its LoadedResource flag is
                    // cleared before the object is destroyed on each pass.
                    Plant plantPrefab = PrefabManager.instance.GetPrefabWithID(plantDef.plantGrowingResource).GetComponent<Plant>();

                    GameObject inst = (GameObject)GameObject.Instantiate(plantPrefab.plantMesh);
					
					plantPrefab.gameObject.GetComponent<LoadedResource>().triggersFreeResourceAtZeroRefCount = false;

                    GameObject.Destroy(plantPrefab.gameObject);

                    inst.transform.parent = plantSpot;
                    inst.transform.localPosition = Vector3.zero;
                    // Optional "Alive" and "Dead" groups are toggled so a fresh plant shows only
                    // its living form.
                    Transform aliveGroup = inst.transform.Find("Alive");
                    if (aliveGroup != null)
                    {
                        aliveGroup.gameObject.SetActiveRecursively(true);
                    }
                    Transform deadGroup = inst.transform.Find("Dead");
                    if (deadGroup != null)
                    {
                        deadGroup.gameObject.SetActiveRecursively(false);
                    }

                    instPlants[index] = inst.transform;
                    index++;
                }

                // Forced so the new models start at the right size for the timer, even off camera.
                UpdateScaleAndOffset(true);
            }
            else
            {
                Debug.Log("plantDef is null: " + inPlantDefID);
            }
		}

	}

	public void Highlight()
	{
		// At most one highlight exists. Repeated calls while highlighted do nothing.
		if (instHighlight == null)
		{			
			instHighlight = (GameObject)GameObject.Instantiate(highlightPrefab);
			instHighlight.transform.parent = this.transform;
			instHighlight.transform.localPosition = Vector3.zero;
		}	
	}

	public void UnHighlight()
	{
		if (instHighlight != null)
		{
			GameObject.Destroy(instHighlight);
			instHighlight = null;
		}
	}

    /// <summary>
    /// Harvestable plants are picked on release, and growing plants become the selected touchable.
    /// Overgrown, clear and seeding patches clear the selection, and a clear patch also opens the
    /// seed popup. The touch is always reported as handled.
    /// </summary>
    public override bool TouchRelease()
    {
        if (touchable == true)
        {
            if (state == PlantPatchCurrentState.FullGrownPlant || state == PlantPatchCurrentState.PaidPlant)
            {
                AudioManager.PlaySound("Plants Picked");
                Pick();
            }
            else if (state != PlantPatchCurrentState.Overgrown && state != PlantPatchCurrentState.Clear && state != PlantPatchCurrentState.FallingSeeds)
            {
                zone.SelectTouchable(this);
            }
            else
            {
                zone.SelectTouchable(null);
                if (state == PlantPatchCurrentState.Clear)
                {
                    AudioManager.PlaySound("bv_select");
                    HUDManager.instance.ShowPopup("ModeBar_Seed");
                }
            }
        }

        return true;
    }

	public void SetTouchable(bool isTouchable)
	{
		// The flag is stored even when no seed button exists yet. Only the button display depends
		// on it.
		touchable = isTouchable;		
		if (seedButtonInst == null)
		{
			return;	
		}

        if (isTouchable)
        {
            // Touchability returning shows the button again only for a Clear patch. Other states
            // keep it hidden.
            if (state == PlantPatchCurrentState.Clear)
            {
                seedButtonInst.SetActiveRecursively(true);
                seedButtonInst.GetComponent<Animation>().PlayQueued("seedButton_In", QueueMode.PlayNow);
                seedButtonInst.GetComponent<Animation>().PlayQueued("seedButton_Idle", QueueMode.CompleteOthers);
            }
        }
        else
        {
            if (seedButtonInst.active)
            {
                seedButtonInst.SetActiveRecursively(false);
            }
        }
	}
}

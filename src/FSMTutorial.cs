/*
 * Runs the game's scripted tutorial as a set of named states on a SimpleState base. Each state is
 * registered with an enter query, an exit query, a per-tick execute method and optional enter and
 * exit hooks. Almost every step is tied to a quest ID: its enter query asks whether that quest is
 * still incomplete, and its exit query usually waits until the quest is complete and the
 * sequential popup queue has drained. Each execute method is a small script keyed on its own stage
 * counter, and its chain of separate if blocks lets several stages advance in a single tick. The
 * states share one guide arrow, the popup references Init fills in, currentStateName (read by
 * enterState, so each enter hook sets it first) and prevStateName (written by each exit hook).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-state code sits in regions below, each using a stage counter declared in the Variables
/// region; quest completion, not the stage counter, is what the exit queries mostly check.
/// </summary>
public class FSMTutorial : SimpleState
{
	/// <summary>
	/// World positions handed to Camera_Underground.SetGameControlledPosition; Init picks one of
	/// the first four as undergroundCamLoc.
	/// </summary>
	private Vector3 undergroundCamLocTablet = new Vector3(5f, -2.0f, -8f);
	private Vector3 undergroundCamLocPhone = new Vector3(4.8f, -2.55f, -8f);
	private Vector3 undergroundCamLocPhone4Series = new Vector3(3f, -2.55f, -8f);
	/// <summary>
	/// Used for the second room in DigAnotherRoom and for PlaceTramp: 6 units right of and 1.45
	/// lower than the Phone4Series den view (9 vs 3, -4.0 vs -2.55).
	/// </summary>
	private Vector3 undergroundCam2LocPhone4Series = new Vector3(9f, -4.0f, -8f);

	private Vector3 marketCamLoc = new Vector3(1f, 2.208496f, -5.598587f);
	/// <summary>
	/// portalEffectLoc and portalBurstEffectLoc differ only in z (0.779 vs 0); ShowPortal plays
	/// both of its effects at portalEffectLoc, while PortalBunny plays its burst at
	/// portalBurstEffectLoc.
	/// </summary>
	private Vector3 portalEffectLoc = new Vector3(14f, 3.376758f, 0.779f);
	private Vector3 portalBurstEffectLoc = new Vector3(14f, 3.376758f, 0f);
	/// <summary>
	/// Target of PortalCamera, shared by ShowPortal, NameBunny, PlantCarrot, PickCarrot,
	/// PortalBunny and PlantCarrot2.
	/// </summary>
	private Vector3 portalCamLoc = new Vector3(14f, 1f, -3.5f);

	#region Variables
	/// <summary>
	/// Guards Init so the two arrows are instantiated and the popups fetched only once per
	/// component.
	/// </summary>
	private bool inited = false;
	/// <summary>
	/// Name of the active tutorial step; enter hooks set it before calling enterState, because
	/// togglePlantPatchesTouchable decides patch touchability from it.
	/// </summary>
	private string currentStateName = "";
	/// <summary>
	/// Stays empty until the first exit hook runs; PortalBunny treats an empty value as leave to
	/// start its dialog at once, and FollowBunny_Enter compares it with "PortalBunny".
	/// </summary>
	private string prevStateName = "";
	private SimpleStateMachine stateMachine;
	/// <summary>
	/// Den camera target shared by several states; Init always leaves it equal to
	/// undergroundCamLocPhone4Series, which the dig states compare against.
	/// </summary>
	private Vector3 undergroundCamLoc;

	/// <summary>
	/// Shared guide arrow. States compare its follow2DTransform or follow3DTransform with the
	/// wanted target, so the block that sets skin, direction, offset and text runs only when the
	/// target changes, not every frame.
	/// </summary>
	public TutorialArrow arrow;
	public TutorialArrow arrow2;

	public bool finishedPortal = false;
	/// <summary>
	/// Set by the StartTutorial execute method; StartTutorial_EnterQuery turns false once it is
	/// true.
	/// </summary>
	public bool tutorialStarted = false;
	public GameObject portalObject;
	public GameObject portalBurstObject;
	/// <summary>
	/// Set when a bunny comes out of the portal; ShowPortal returns early while it is true, so
	/// later ticks cannot spawn a second starter bunny.
	/// </summary>
	public bool spawnedBunny = false;

	public Popup_Bunny_Card popupBunnyActions;
	public Popup_Bunny_Name popupBunnyName;

	/// <summary>
	/// First child of bunniesGroup, cached by NameBunny_Enter; OutOfEnergy_Enter and
	/// FeedCarrot_Exit fetch it again only while the field is still null.
	/// </summary>
	private Transform transBunny;
	private FSMBunny fsmBunny;

	#region NameBunny
	/// <summary>
	/// Each stage counter starts at 0 and is changed only by its own state's hooks. Nothing here
	/// resets one, so if a state is entered again it resumes at the stored stage instead of
	/// starting over.
	/// </summary>
	private int nameBunnyStage = 0;
	#endregion

	#region DigBegin
	private int digBeginStage = 0;
	public Popup_ModeBar_Digging popupDigging;
	/// <summary>
	/// Den tile coordinates passed as (x, y) to Zone.GetTile. DigDenBegin reads entry 15, so the
	/// list needs at least 16 entries.
	/// </summary>
	public List<Vector2> initialDenTiles;
	/// <summary>
	/// Empty GameObject used only as a 3D anchor for the arrow over a dig tile; created once and
	/// reused by DigAnotherRoom, which moves it.
	/// </summary>
	private GameObject tempDigGO;
	#endregion

	#region OutOfEnergy
	private int outOfEnergyStage = 0;
	#endregion

	#region PlantCarrot
	public PlantPatch firstPatch;
	public Popup_ModeBar_Inventory popupInventory;
	public Popup_PlantPatch_Edit popupPlantPatch;
	public Popup_YesNo_Dialog popupConfirmFinishWithStars;
	#endregion

	#region Feed Carrot
	private int feedCarrotStage = 0;
	#endregion

	#region DigEnd
	private int digEndStage = 0;
	#endregion

	#region GemDig
	private int gemDigStage = 0;
	private int gemCollectStage = 0;
	#endregion

	#region Portal Bunny
	private int portalBunnyStage = 0;
	#endregion

	#region Follow Bunny
	private int followBunnyStage = 0;
	/// <summary>
	/// Captured on entering FollowBunny so its first dialog waits 4 seconds after the visitor bunny
	/// spawn instead of 1.
	/// </summary>
	private bool prevStateWasPortalBunny = false;
	#endregion

	#region QuestLog
	public Popup_Quest_Items popupQuestLog;
	public Popup_Tutorial_Dialog_No_Ok peckPopup;
	private int questLogStage = 0;
	#endregion

	#region HowToShop
	private int howToShopStage = 0;
	public GameObject storeModel;
	public GameObject storeModelButton;
	public Popup_ModeBar_Paint popupModeBarPaint;
	public Popup_Store_Categories popupStoreCategories;
	public Popup_Store_Category popupStoreCategory;
	public Popup_Store_Buy_Item popupStoreBuyItem;
	#endregion

	#region HowToFindFurnInventory
	private int howToFindFurnInvStage = 0;
	#endregion

	#region StartBreeding
	private Popup_Breed_Start popupBreedStart;
	private int startBreedingStage = 0;
	#endregion

	#region FinishBreeding
	private Popup_Breeding popupBreeding;
	private int finishBreedingStage = 0;
	#endregion

	#region BabyBunny
	private int babyBunnyStage = 0;
	private Popup_Bunny_Birth popupBirth;
	#endregion

	#region GetGiftFromPeck
	private int getGiftFromPeckStage = 0;
	#endregion

	#region DigAnotherRoom
	private int digAnotherRoomStage = 0;
	/// <summary>
	/// Tile coordinates of the second room, checked the same way as initialDenTiles in
	/// DigAnotherRoom.
	/// </summary>
	public List<Vector2> digRoomTiles;
	#endregion

	#region PlaceTramp
	private int placeTrampStage = 0;
	#endregion

	#region InteractTramp
	private int interactTrampStage = 0;
	#endregion

	#endregion

	#region Setup

	/// <summary>
	/// Each RegisterState call binds a name to enter query, exit query, execute, enter and exit
	/// delegates. Most enter hooks write the same name into currentStateName, which
	/// togglePlantPatchesTouchable matches against.
	/// </summary>
	public override void RegisterStates()
	{
		editorName = "FSMTutorial";

		// StartTutorial has no enter or exit hook, so it changes neither currentStateName nor
		// prevStateName.
		RegisterState("StartTutorial",
		              new Simple_Delegate_Query(StartTutorial_EnterQuery),
		              new Simple_Delegate_Query(StartTutorial_ExitQuery),
		              new Simple_Delegate_Execute(StartTutorial),
		              null, null);

		RegisterState("ShowPortal",
		              new Simple_Delegate_Query(ShowPortal_EnterQuery),
		              new Simple_Delegate_Query(ShowPortal_ExitQuery),
		              new Simple_Delegate_Execute(ShowPortal),
		              new Simple_Delegate_Enter(ShowPortal_Enter),
		              new Simple_Delegate_Exit(ShowPortal_Exit));

		RegisterState("NameBunny",
		              new Simple_Delegate_Query(NameBunny_EnterQuery),
		              new Simple_Delegate_Query(NameBunny_ExitQuery),
		              new Simple_Delegate_Execute(NameBunny),
		              new Simple_Delegate_Enter(NameBunny_Enter),
		              new Simple_Delegate_Exit(NameBunny_Exit));

		RegisterState("DigDenBegin",
		              new Simple_Delegate_Query(DigDenBegin_EnterQuery),
		              new Simple_Delegate_Query(DigDenBegin_ExitQuery),
		              new Simple_Delegate_Execute(DigDenBegin),
		              new Simple_Delegate_Enter(DigDenBegin_Enter),
		              new Simple_Delegate_Exit(DigDenBegin_Exit));

		RegisterState("OutOfEnergy",
		              new Simple_Delegate_Query(OutOfEnergy_EnterQuery),
		              new Simple_Delegate_Query(OutOfEnergy_ExitQuery),
		              new Simple_Delegate_Execute(OutOfEnergy),
		              new Simple_Delegate_Enter(OutOfEnergy_Enter),
		              new Simple_Delegate_Exit(OutOfEnergy_Exit));

		RegisterState("PlantCarrot",
		              new Simple_Delegate_Query(PlantCarrot_EnterQuery),
		              new Simple_Delegate_Query(PlantCarrot_ExitQuery),
		              new Simple_Delegate_Execute(PlantCarrot),
		              new Simple_Delegate_Enter(PlantCarrot_Enter),
		              new Simple_Delegate_Exit(PlantCarrot_Exit));

		RegisterState("PickCarrot",
		              new Simple_Delegate_Query(PickCarrot_EnterQuery),
		              new Simple_Delegate_Query(PickCarrot_ExitQuery),
		              new Simple_Delegate_Execute(PickCarrot),
		              new Simple_Delegate_Enter(PickCarrot_Enter),
		              new Simple_Delegate_Exit(PickCarrot_Exit));

		RegisterState("FeedCarrot",
		              new Simple_Delegate_Query(FeedCarrot_EnterQuery),
		              new Simple_Delegate_Query(FeedCarrot_ExitQuery),
		              new Simple_Delegate_Execute(FeedCarrot),
		              new Simple_Delegate_Enter(FeedCarrot_Enter),
		              new Simple_Delegate_Exit(FeedCarrot_Exit));

		RegisterState("DigDenEnd",
		              new Simple_Delegate_Query(DigDenEnd_EnterQuery),
		              new Simple_Delegate_Query(DigDenEnd_ExitQuery),
		              new Simple_Delegate_Execute(DigDenEnd),
		              new Simple_Delegate_Enter(DigDenEnd_Enter),
		              new Simple_Delegate_Exit(DigDenEnd_Exit));

		RegisterState("InteractGemDig",
		              new Simple_Delegate_Query(InteractGemDig_EnterQuery),
		              new Simple_Delegate_Query(InteractGemDig_ExitQuery),
		              new Simple_Delegate_Execute(InteractGemDig),
		              new Simple_Delegate_Enter(InteractGemDig_Enter),
		              new Simple_Delegate_Exit(InteractGemDig_Exit));

		RegisterState("GemCollect",
		              new Simple_Delegate_Query(GemCollect_EnterQuery),
		              new Simple_Delegate_Query(GemCollect_ExitQuery),
		              new Simple_Delegate_Execute(GemCollect),
		              new Simple_Delegate_Enter(GemCollect_Enter),
		              new Simple_Delegate_Exit(GemCollect_Exit));

		RegisterState("PortalBunny",
		              new Simple_Delegate_Query(PortalBunny_EnterQuery),
		              new Simple_Delegate_Query(PortalBunny_ExitQuery),
		              new Simple_Delegate_Execute(PortalBunny),
		              new Simple_Delegate_Enter(PortalBunny_Enter),
		              new Simple_Delegate_Exit(PortalBunny_Exit));

		RegisterState("FollowBunny",
		              new Simple_Delegate_Query(FollowBunny_EnterQuery),
		              new Simple_Delegate_Query(FollowBunny_ExitQuery),
		              new Simple_Delegate_Execute(FollowBunny),
		              new Simple_Delegate_Enter(FollowBunny_Enter),
		              new Simple_Delegate_Exit(FollowBunny_Exit));

		RegisterState("QuestLog",
		              new Simple_Delegate_Query(QuestLog_EnterQuery),
		              new Simple_Delegate_Query(QuestLog_ExitQuery),
		              new Simple_Delegate_Execute(QuestLog),
		              new Simple_Delegate_Enter(QuestLog_Enter),
		              new Simple_Delegate_Exit(QuestLog_Exit));

		RegisterState("PlantCarrot2",
		              new Simple_Delegate_Query(PlantCarrot2_EnterQuery),
		              new Simple_Delegate_Query(PlantCarrot2_ExitQuery),
		              new Simple_Delegate_Execute(PlantCarrot2),
		              new Simple_Delegate_Enter(PlantCarrot2_Enter),
		              new Simple_Delegate_Exit(PlantCarrot2_Exit));

		RegisterState("HowToShop",
		              new Simple_Delegate_Query(HowToShop_EnterQuery),
		              new Simple_Delegate_Query(HowToShop_ExitQuery),
		              new Simple_Delegate_Execute(HowToShop),
		              new Simple_Delegate_Enter(HowToShop_Enter),
		              new Simple_Delegate_Exit(HowToShop_Exit));

		RegisterState("FindFurnitureInventory",
		              new Simple_Delegate_Query(FindFurnitureInventory_EnterQuery),
		              new Simple_Delegate_Query(FindFurnitureInventory_ExitQuery),
		              new Simple_Delegate_Execute(FindFurnitureInventory),
		              new Simple_Delegate_Enter(FindFurnitureInventory_Enter),
		              new Simple_Delegate_Exit(FindFurnitureInventory_Exit));

		RegisterState("StartBreeding",
		              new Simple_Delegate_Query(StartBreeding_EnterQuery),
		              new Simple_Delegate_Query(StartBreeding_ExitQuery),
		              new Simple_Delegate_Execute(StartBreeding),
		              new Simple_Delegate_Enter(StartBreeding_Enter),
		              new Simple_Delegate_Exit(StartBreeding_Exit));

		RegisterState("FinishBreeding",
		              new Simple_Delegate_Query(FinishBreeding_EnterQuery),
		              new Simple_Delegate_Query(FinishBreeding_ExitQuery),
		              new Simple_Delegate_Execute(FinishBreeding),
		              new Simple_Delegate_Enter(FinishBreeding_Enter),
		              new Simple_Delegate_Exit(FinishBreeding_Exit));

		RegisterState("BabyBunny",
		              new Simple_Delegate_Query(BabyBunny_EnterQuery),
		              new Simple_Delegate_Query(BabyBunny_ExitQuery),
		              new Simple_Delegate_Execute(BabyBunny),
		              new Simple_Delegate_Enter(BabyBunny_Enter),
		              new Simple_Delegate_Exit(BabyBunny_Exit));

		RegisterState("GetGiftFromPeck",
		              new Simple_Delegate_Query(GetGiftFromPeck_EnterQuery),
		              new Simple_Delegate_Query(GetGiftFromPeck_ExitQuery),
		              new Simple_Delegate_Execute(GetGiftFromPeck),
		              new Simple_Delegate_Enter(GetGiftFromPeck_Enter),
		              new Simple_Delegate_Exit(GetGiftFromPeck_Exit));

		RegisterState("DigAnotherRoom",
		              new Simple_Delegate_Query(DigAnotherRoom_EnterQuery),
		              new Simple_Delegate_Query(DigAnotherRoom_ExitQuery),
		              new Simple_Delegate_Execute(DigAnotherRoom),
		              new Simple_Delegate_Enter(DigAnotherRoom_Enter),
		              new Simple_Delegate_Exit(DigAnotherRoom_Exit));

		RegisterState("PlaceTramp",
		              new Simple_Delegate_Query(PlaceTramp_EnterQuery),
		              new Simple_Delegate_Query(PlaceTramp_ExitQuery),
		              new Simple_Delegate_Execute(PlaceTramp),
		              new Simple_Delegate_Enter(PlaceTramp_Enter),
		              new Simple_Delegate_Exit(PlaceTramp_Exit));

		RegisterState("InteractTramp",
		              new Simple_Delegate_Query(InteractTramp_EnterQuery),
		              new Simple_Delegate_Query(InteractTramp_ExitQuery),
		              new Simple_Delegate_Execute(InteractTramp),
		              new Simple_Delegate_Enter(InteractTramp_Enter),
		              new Simple_Delegate_Exit(InteractTramp_Exit));

		// Finish passes null for both queries, the execute method and the exit hook, so
		// Finish_Enter holds all of the end-of-tutorial work.
		RegisterState("Finish",
		              null,
		              null,
		              null,
		              new Simple_Delegate_Enter(Finish_Enter),
		              null);
	}

	/// <summary>
	/// The inited flag makes this run once; inGuid is not read. The popup lookups use direct casts,
	/// so a prefab of a different type under one of these names throws InvalidCastException.
	/// </summary>
	public override void Init(int inGuid = -1)
	{
		if (!inited)
		{
			Debug.Log("FSMtutorial.Init()");
			inited = true;

			// Matches the first registered state name; each later enter hook overwrites it.
			currentStateName = "StartTutorial";
			prevStateName = string.Empty;

			// The second assignment overwrites the first, so undergroundCamLoc is always the
			// Phone4Series vector, and the comparisons with it in the dig states always take their
			// Phone4Series branch.
			undergroundCamLoc = undergroundCamLocTablet;
			undergroundCamLoc = undergroundCamLocPhone4Series;

			#region Templates
			// Two arrow instances are built from HUD template prefabs; nearly all guidance uses
			// arrow, and arrow2 is only ever hidden.
			arrow = Instantiate<GameObject>(HUDManager.instance.GetTemplatePrefabWithName("TutorialArrow1")).GetComponent<TutorialArrow>();
			arrow2 = Instantiate<GameObject>(HUDManager.instance.GetTemplatePrefabWithName("TutorialArrow2")).GetComponent<TutorialArrow>();
			#endregion

			#region Popup Templates
			popupBunnyActions = (Popup_Bunny_Card)HUDManager.instance.GetPopupPrefabWithName("Bunny_Card");
			popupBunnyName = (Popup_Bunny_Name)HUDManager.instance.GetPopupPrefabWithName("Bunny_Name");
			popupDigging = (Popup_ModeBar_Digging)HUDManager.instance.GetPopupPrefabWithName("ModeBar_Digging");
			popupModeBarPaint = (Popup_ModeBar_Paint)HUDManager.instance.GetPopupPrefabWithName("ModeBar_Paint");
			popupInventory = (Popup_ModeBar_Inventory)HUDManager.instance.GetPopupPrefabWithName("ModeBar_Seed");
			popupPlantPatch = (Popup_PlantPatch_Edit)HUDManager.instance.GetPopupPrefabWithName("Object_PlantPatch");
			popupConfirmFinishWithStars = (Popup_YesNo_Dialog)HUDManager.instance.GetPopupPrefabWithName("YesNo_Dialog");
			popupQuestLog = (Popup_Quest_Items)HUDManager.instance.GetPopupPrefabWithName("Quest_Log");
			peckPopup = (Popup_Tutorial_Dialog_No_Ok)HUDManager.instance.GetPopupPrefabWithName("Tutorial_Dialog_No_Ok");
			popupStoreCategories = (Popup_Store_Categories)HUDManager.instance.GetPopupPrefabWithName("Shop");
			popupStoreCategory = (Popup_Store_Category)HUDManager.instance.GetPopupPrefabWithName("ShopCategory");
			popupStoreBuyItem = (Popup_Store_Buy_Item)HUDManager.instance.GetPopupPrefabWithName("Store_Buy_Item");
			popupBreedStart = (Popup_Breed_Start)HUDManager.instance.GetPopupPrefabWithName("Object_BreedStart");
			popupBreeding = (Popup_Breeding)HUDManager.instance.GetPopupPrefabWithName("Object_Breeding");
			popupBirth = (Popup_Bunny_Birth)HUDManager.instance.GetPopupPrefabWithName("Bunny_Birth");
			#endregion

			stateMachine = GetComponent<SimpleStateMachine>();
		}
	}

	/// <summary>
	/// Common reset each enter hook calls after setting currentStateName. It passes false for every
	/// left and right HUD button flag, applies patch touchability for the new name and clears the
	/// four TutorialManager permissions, which enter or execute code then grants again one at a
	/// time.
	/// </summary>
	private void enterState()
	{
		HUDManager.instance.leftButtons.SetEnable(false, false, false, false);
		HUDManager.instance.rightButtons.SetEnable(false, false, false, false, false);
		togglePlantPatchesTouchable();

		MonoSingleton<TutorialManager>.instance.allowOpenStore = false;
		MonoSingleton<TutorialManager>.instance.allowBunnyCard = false;
		MonoSingleton<TutorialManager>.instance.allowUseDancefloor = false;
		MonoSingleton<TutorialManager>.instance.allowTouchFurniture = false;
	}

	/// <summary>
	/// Plant patches are touchable only under the listed state names; any other name, the empty
	/// string included, turns them off.
	/// </summary>
	private void togglePlantPatchesTouchable()
	{
		bool touchable = false;

		switch (currentStateName)
		{
			case "PlantCarrot":
			case "PlantCarrot2":
			case "PickCarrot":
			case "PeckDisappear":
			case "HowToShop":
			case "FindFurnitureInventory":
			case "GetGiftFromPeck":
			case "FindGiftFromPeck":
			case "Finish":
				touchable = true;
				break;
			default:
				touchable = false;
				break;
		}

		// Children of plantPatchesGroup without a PlantPatch component are skipped.
		foreach (Transform trans in Zone.instance.plantPatchesGroup)
		{
			PlantPatch pp = trans.GetComponent<PlantPatch>();
			if (pp != null)
			{
				pp.SetTouchable(touchable);
			}
		}
	}

	/// <summary>
	/// Returns the direct child with the lowest world x, that is the leftmost scroller button. Ties
	/// keep the earlier child, and a parent with no children yields null. Example: children at x
	/// 120, 40 and 40 return the second child.
	/// </summary>
	private Transform getSmallestXTrans(Transform transform)
	{
		Transform returnTransform = null;

		foreach (Transform trans in transform)
		{
			if (returnTransform == null || trans.position.x < returnTransform.position.x)
			{
				returnTransform = trans;
			}
		}

		return returnTransform;
	}

	#endregion

	#region StartTutorial
	/// <summary>
	/// Lets StartTutorial run only until tutorialStarted is set.
	/// </summary>
	private bool StartTutorial_EnterQuery()
	{
		return !tutorialStarted;
	}

	private bool StartTutorial_ExitQuery()
	{
		return true;
	}

	/// <summary>
	/// Flips tutorialStarted once; the check makes later ticks do nothing.
	/// </summary>
	private void StartTutorial()
	{
		if (!tutorialStarted)
		{
			tutorialStarted = true;
			Debug.Log("TUT Start() !");
		}
	}
	#endregion


	#region Dialog Box Wrappers
	/// <summary>
	/// A delay of exactly 0 queues the dialog immediately; any other value queues it from a
	/// coroutine after WaitForSeconds. During that wait the item is not yet queued, so
	/// SequentialQueueIsEmpty_Query can report empty before the dialog exists.
	/// </summary>
	public void ShowDialogBoxWithText(string inText, string inAnalyticURI, float inDelay = 0f)
	{
		if (inDelay == 0f)
		{
			MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(new SequentialPopupItem() { seqType = SequentialPopupType.TutorialDialog, dialogText = inText, analyticURI = inAnalyticURI });
		}
		else
		{
			StartCoroutine(DelayedShowDialogBoxWithText(inText, inAnalyticURI, inDelay));
		}
	}

	private IEnumerator DelayedShowDialogBoxWithText(string inText, string inAnalyticURI, float inDelay)
	{
		yield return new WaitForSeconds(inDelay);
		MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(new SequentialPopupItem() { seqType = SequentialPopupType.TutorialDialog, dialogText = inText, analyticURI = inAnalyticURI });
	}

	/// <summary>
	/// Queues a dialog with no analytics URI and no delay option.
	/// </summary>
	public void ShowDialogBoxNoOkWithText(string inText)
	{
		MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(new SequentialPopupItem() { seqType = SequentialPopupType.TutorialDialogNoOk, dialogText = inText });
	}
	#endregion

	#region Queries
	/// <summary>
	/// Treats an inactive SequentialPopupManager as an empty queue; most stages use it to wait
	/// until every queued dialog has been dismissed.
	/// </summary>
	private bool SequentialQueueIsEmpty_Query()
	{
		return MonoSingleton<SequentialPopupManager>.instance.IsInactive();
	}

	/// <summary>
	/// The completion check most exit queries use: the quest must be complete and no sequential
	/// popup may still be pending.
	/// </summary>
	private bool IsQuestCompleteAndSequentialQueueEmpty(string inQuestID)
	{
		return SequentialQueueIsEmpty_Query() && MonoSingleton<QuestData>.instance.IsQuestComplete(inQuestID);
	}

	private bool IsQuestIncomplete(string inQuestID)
	{
		return !MonoSingleton<QuestData>.instance.IsQuestComplete(inQuestID);
	}

	/// <summary>
	/// Checks only quest completion, exactly like IsQuestIncomplete; every quest-gated enter query
	/// goes through it.
	/// </summary>
	private bool IsQuestIncompleteAndHasntRun(string inQuestID)
	{
		return !MonoSingleton<QuestData>.instance.IsQuestComplete(inQuestID);
	}

	/// <summary>
	/// Returns the first child of furnitureGroup, in sibling order, that carries a DanceFloor
	/// component; otherwise it logs an error and returns null, and the callers here check for null.
	/// </summary>
	private DanceFloor GetDanceFloor()
	{
		DanceFloor tempDanceFloor = null;

		foreach (Transform trans in Zone.instance.furnitureGroup)
		{
			tempDanceFloor = trans.GetComponent<DanceFloor>();
			if (tempDanceFloor != null)
			{
				return tempDanceFloor;
			}
		}

		Debug.LogError("OH NO THERE'S NO DANCE FLOOR IN TUTORIAL");
		return null;
	}

	/// <summary>
	/// Same search as GetDanceFloor for an Egg component, returning null without logging when none
	/// is found.
	/// </summary>
	private Egg GetEgg()
	{
		Egg returnEgg = null;

		foreach (Transform trans in Zone.instance.furnitureGroup)
		{
			returnEgg = trans.GetComponent<Egg>();
			if (returnEgg != null)
			{
				return returnEgg;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the first furniture child whose itemDef.defID equals FurnitureDefIds.MINI_TRAMP, or
	/// null after the loop.
	/// </summary>
	private Furniture GetMiniTramp()
	{
		Furniture returnTramp = null;

		foreach (Transform trans in Zone.instance.furnitureGroup)
		{
			returnTramp = trans.GetComponent<Furniture>();
			if (returnTramp.itemDef.defID == FurnitureDefIds.MINI_TRAMP)
			{
				return returnTramp;
			}
		}

		return null;
	}
	#endregion

	#region Setters
	/// <summary>
	/// Changes only bunnies present at the call; ShowPortal calls it after spawning so that the
	/// starter bunny is included.
	/// </summary>
	private void SetWandering(bool inWander)
	{
		foreach (Transform trans in Zone.instance.bunniesGroup)
		{
			FSMBunny fsmBunny = trans.GetComponent<FSMBunny>();
			if (fsmBunny != null)
			{
				fsmBunny.allowWandering = inWander;
			}
		}
	}

	/// <summary>
	/// Sets allowOnTopLevel on every bunny currently under bunniesGroup, skipping children without
	/// an FSMBunny.
	/// </summary>
	private void SetAllowOnTopLevel(bool allowOnTop)
	{
		foreach (Transform trans in Zone.instance.bunniesGroup)
		{
			FSMBunny fsmBunny = trans.GetComponent<FSMBunny>();
			if (fsmBunny != null)
			{
				fsmBunny.allowOnTopLevel = allowOnTop;
			}
		}
	}
	#endregion

	#region Camera
	/// <summary>
	/// Does nothing while the camera is already game-controlled, so PlantCarrot, PortalBunny and
	/// PlantCarrot2 call ReleaseGameControl first. inInstantSnap is passed through unchanged.
	/// </summary>
	private void PortalCamera(bool inInstantSnap = false)
	{
		if (MonoSingletonNoCreate<Camera_Underground>.instance.gameControlled) { return; }
		MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(portalCamLoc, inInstantSnap);
	}

	/// <summary>
	/// Targets 2.5 units above the dance floor at z -7.5; a floor at (5, -4.5) gives (5, -2, -7.5).
	/// Unlike PortalCamera it does not check gameControlled first.
	/// </summary>
	private void DanceFloorCamera()
	{
		DanceFloor dance = GetDanceFloor();
		if (dance != null)
		{
			MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(new Vector3(dance.transform.position.x, dance.transform.position.y + 2.5f, -7.5f));
		}
	}

	/// <summary>
	/// Same idea as DanceFloorCamera but at z -5.5; a tramp at (10, -4.5) gives (10, -2, -5.5).
	/// </summary>
	private void MiniTrampCamera()
	{
		Furniture tramp = GetMiniTramp();
		if (tramp != null)
		{
			MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(new Vector3(tramp.transform.position.x, tramp.transform.position.y + 2.5f, -5.5f));
		}
	}
	#endregion

	#region ShowPortal
	/// <summary>
	/// Runs only while TUT_PORTAL is incomplete, which ShowPortal itself completes once the bunny
	/// spawns.
	/// </summary>
	public bool ShowPortal_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_PORTAL);
	}

	public bool ShowPortal_ExitQuery()
	{
		// Time-based only: the state lasts at least 8 seconds, 5 more than the 3-second spawn
		// delay in ShowPortal.
		return currentStateTime >= 8f;
	}

	public void ShowPortal_Enter()
	{
		AnalyticsControl.trackEvent("/tutorial#start");
		// Overwrites the star balance with 11 rather than adding to it, then logs 11 as both the
		// amount and the new balance; PickCarrot later relies on having at least 1 star.
		int tutorialStarsToSet = 11;
		PlayerData.instance.stars = tutorialStarsToSet;
		LoggingControl.logCurrencyAction(LogCurrencyType.Stars, tutorialStarsToSet, PlayerData.instance.stars, LogCurrencySourceType.Tutorial, LogCurrencySourceId.None, "-1");

		// Set before enterState because enterState reads it.
		currentStateName = "ShowPortal";
		enterState();

		AudioManager.PlaySound("Portal");
		// Snaps straight to the portal view; has no effect if the camera is already
		// game-controlled.
		PortalCamera(true);
		MonoSingleton<FXManager>.instance.CreateDroppedEffect("Portal", 0f, 5f, 4f, portalEffectLoc, Quaternion.identity);
	}

	public void ShowPortal()
	{
		// Once the bunny has spawned, the remaining ticks of this state do nothing until the
		// 8-second exit.
		if (spawnedBunny) { return; }

		// The 3-second wait times the bunny's appearance after the portal effect created in
		// ShowPortal_Enter.
		if (currentStateTime >= 3f)
		{
			spawnedBunny = true;

			MonoSingleton<FXManager>.instance.CreateDroppedEffect("Portal_Burst", 0f, 0.5f, 3f, portalEffectLoc, Quaternion.identity);
			// Starter bunny: species DUST_0 at tile (14, -4), 1000 experience and 9 energy, under
			// a fresh GUID from guidControl; PortalBunny spawns its visitor on the same tile.
			FSMBunny starter = MonoSingleton<BunnySpawner>.instance.SpawnBunny(new BunnySpawnProps() { guid = MonoSingletonNoCreate<NetworkControl>.instance.guidControl.requestGUID("normal"), tilePos = new Vector2(14, -4), bunnyDefID = BunnyDefIds.DUST_0, experience = 1000, energy = 9f });
			CountData.instance.IncrementCount(starter.breedSpeciesID, CountType.BunnyOwned, 1);
			// Runs after the spawn so that the new bunny's wandering is also switched off.
			SetWandering(false);
			// Completes TUT_PORTAL, which makes ShowPortal_EnterQuery false from now on; the exit
			// query still waits for 8 seconds of state time.
			MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_PORTAL, 1);
		}
	}

	public void ShowPortal_Exit()
	{
		// Each exit hook records the state being left; FollowBunny_Enter and PortalBunny read the
		// value.
		prevStateName = currentStateName;
	}
	#endregion

	#region Name Bunny
	public bool NameBunny_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_RENAME_BUNNY);
	}

	/// <summary>
	/// Caches the first child of bunniesGroup as the bunny to be named; with no bunny present
	/// GetChild(0) throws.
	/// </summary>
	public void NameBunny_Enter()
	{
		currentStateName = "NameBunny";
		enterState();

		SetWandering(false);

		// Called without ReleaseGameControl, so if ShowPortal's camera control is still active
		// this call changes nothing.
		PortalCamera();

		transBunny = Zone.instance.bunniesGroup.GetChild(0);
		fsmBunny = transBunny.GetComponent<FSMBunny>();
	}

	/// <summary>
	/// Stage 0 walks the bunny toward tile (13, 0); stage 1 queues two dialogs after a second;
	/// stage 2 points at the bunny once they close; stage 3 points at the name-edit button when the
	/// bunny card opens; stage 4 hides the arrow once the name popup opens. Completing
	/// TUT_RENAME_BUNNY happens outside this method.
	/// </summary>
	public void NameBunny()
	{
		if (nameBunnyStage == 0)
		{
			List<ZoneGridElement> pathList = new List<ZoneGridElement>();
			// Tile rows run opposite to world y, so the row is the negated integer y; a bunny at
			// (14.2, -4.5) starts from tile (14, 4), because the cast truncates -4.5 to -4 before
			// negation.
			pathList = Zone.instance.AStarSearch((int)fsmBunny.transform.position.x, -1 * (int)fsmBunny.transform.position.y, 13, 0);
			fsmBunny.goalPath = pathList;

			SimpleStateMachine ssm = fsmBunny.GetComponent<SimpleStateMachine>();
			// The bunny's own SimpleStateMachine then follows goalPath in its "Move To Point"
			// state.
			ssm.SetState("Move To Point");

			// Restarting the timer makes stage 1 wait a full second from the start of the walk.
			currentStateTime = 0;
			nameBunnyStage = 1;
		}

		if (nameBunnyStage == 1 && currentStateTime > 1f)
		{
			ShowDialogBoxWithText(LocalizationData.GetString("4335"), "/tutorial#Wow");
			ShowDialogBoxWithText(LocalizationData.GetString("4336"), "/tutorial#ImPeck");
			nameBunnyStage = 2;
		}

		if (nameBunnyStage == 2)
		{
			// Granted again on each stage-2 tick because enterState cleared it; the bunny card
			// cannot be opened without it.
			MonoSingleton<TutorialManager>.instance.allowBunnyCard = true;

			if (SequentialQueueIsEmpty_Query())
			{
				if (arrow.follow3DTransform != transBunny)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Left;
					// 3D-follow offsets in this class are small numbers such as 0.435 and -0.7,
					// while 2D-follow offsets such as 72 or -92 are much larger.
					arrow.offset = new Vector3(43.5f / 100, -70f / 100);
					arrow.follow2DTransform = null;
					arrow.follow3DTransform = transBunny;
					arrow.SetText(LocalizationData.GetString("4332"));
					arrow.gameObject.SetActiveRecursively(true);
				}

				nameBunnyStage = 3;
			}
		}

		if (nameBunnyStage == 3)
		{
			if (popupBunnyActions.shown)
			{
				// Re-pointing only when the target differs keeps the arrow from being rebuilt
				// every tick while the card stays open.
				if (arrow.follow2DTransform != popupBunnyActions.buttonNameEdit.transform)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Left;
					arrow.offset = new Vector3(72f, 0f);
					arrow.follow2DTransform = popupBunnyActions.buttonNameEdit.transform;
					arrow.follow3DTransform = null;
					arrow.SetText(LocalizationData.GetString("4333"));
					arrow.gameObject.SetActiveRecursively(true);
				}

				nameBunnyStage = 4;
			}
		}

		if (nameBunnyStage == 4)
		{
			if (popupBunnyName.shown)
			{
				arrow.gameObject.SetActiveRecursively(false);

				nameBunnyStage = 5;
			}

			// Both checks sit inside the stage-4 block, so closing the card sends the flow back to
			// stage 2, even in the same tick the name popup was detected.
			if (!popupBunnyActions.shown)
			{
				nameBunnyStage = 2;
			}
		}
	}

	public bool NameBunny_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_RENAME_BUNNY);
	}

	/// <summary>
	/// If TUT_COMPLETE is already done, this only hides both arrows and returns, leaving
	/// selectedBunny and prevStateName as they were; otherwise it clears the selection and queues
	/// two dialogs that the next state waits on through its queue check.
	/// </summary>
	public void NameBunny_Exit()
	{
		if (MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_COMPLETE))//has done tuto but not start new save
		{
			arrow.gameObject.SetActiveRecursively(false);
			arrow2.gameObject.SetActiveRecursively(false);
			return;
		}
		else
		{
			Zone.instance.SelectTouchable(null);

			ShowDialogBoxWithText(LocalizationData.GetString("4337"), "/tutorial#NiceName");
			ShowDialogBoxWithText(LocalizationData.GetString("4338"), "/tutorial#LongWayFromHome");
		}

		Zone.instance.selectedBunny = null;
		prevStateName = currentStateName;
	}
	#endregion

	#region DigDenBegin
	public bool DigDenBegin_EnterQuery()
	{
		// Tied to TUT_DIG_BEGIN, which stage 8 of DigDenBegin completes.
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_DIG_BEGIN);
	}

	public void DigDenBegin_Enter()
	{
		// Cleared for the length of this state; DigDenBegin_Exit sets it back to true.
		MonoSingleton<TutorialManager>.instance.saveMarkedTiles = false;

		currentStateName = "DigDenBegin";
		enterState();

		SetWandering(false);
		SetAllowOnTopLevel(false);

		// A den tile counts as ready when it is tagged for digging or already Rough. If every tile
		// is ready, or initialDenTiles is empty, the state jumps to stage 8 and completes the
		// quest on its first tick without the guided marking.
		bool hasDenTilesMarked = true;

		foreach (Vector2 v in initialDenTiles)
		{
			if (!Zone.instance.GetTile((int)v.x, (int)v.y).tag_Dig && Zone.instance.GetTile((int)v.x, (int)v.y).digState != DigStateEnum.Rough)
			{
				hasDenTilesMarked = false;
				break;
			}
		}

		if (hasDenTilesMarked)
		{
			MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(undergroundCamLoc);

			digBeginStage = 8;
		}
	}

	/// <summary>
	/// Stages: wait for the queue, pan to the den, wait for arrival, show the marking dialog, arrow
	/// the dig button until the dig popup opens, lock Go and Cancel, then watch the marked tiles
	/// until the popup closes; stage 8 completes the quest and stage 9 is idle.
	/// </summary>
	public void DigDenBegin()
	{
		if (digBeginStage == 0 && SequentialQueueIsEmpty_Query())//popup finished
		{
			digBeginStage = 1;
		}

		if (digBeginStage == 1)//need camera pan
		{
			MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(undergroundCamLoc);
			digBeginStage = 2;
		}

		// Converting both positions to Vector2 drops z, so the camera only has to come within 0.1
		// of the target in x and y.
		if (digBeginStage == 2 && Vector2.Distance(MonoSingletonNoCreate<Camera_Underground>.instance.parentTransform.position, undergroundCamLoc) < 0.1f)
		{
			ShowDialogBoxWithText(LocalizationData.GetString("4339"), "/tutorial#NeedPlaceToLive");
			digBeginStage = 3;
		}

		if (digBeginStage == 3 && SequentialQueueIsEmpty_Query())
		{
			digBeginStage = 4;
		}

		if (digBeginStage == 4)
		{
			if (!popupDigging.shown)
			{
				HUDManager.instance.leftButtons.SetEnable(false, false, false, false);
				// Only the third right-hand button flag stays on while the arrow points at digBtn.
				HUDManager.instance.rightButtons.SetEnable(false, false, true, false, false);

				if (arrow.follow2DTransform != HUDManager.instance.rightButtons.digBtn.transform)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Right;
					arrow.offset = new Vector3(-92f, 0f);
					arrow.follow2DTransform = HUDManager.instance.rightButtons.digBtn.transform;
					arrow.follow3DTransform = null;
					arrow.SetText(LocalizationData.GetString("4334"));
					arrow.gameObject.SetActiveRecursively(true);
				}
			}
			else//dig popup showing
			{
				arrow.follow2DTransform = null;
				arrow.gameObject.SetActiveRecursively(false);

				digBeginStage = 5;
			}
		}

		if (digBeginStage == 5)
		{
			ShowDialogBoxWithText(LocalizationData.GetString("4340"), "/tutorial#TapSquares");

			// Go and Cancel stay disabled so the player can only tag tiles; stage 7 enables Go
			// once every den tile is ready, and OutOfEnergy enables Cancel again.
			popupDigging.buttonGo.Disable();
			popupDigging.buttonCancel.Disable();

			digBeginStage = 6;
		}

		if (digBeginStage == 6 && SequentialQueueIsEmpty_Query())
		{
			digBeginStage = 7;
			// Restarting the timer here is what the 8-second arrow delay in stage 7 counts from.
			currentStateTime = 0f;
			HUDManager.instance.rightButtons.SetEnable(false, false, false, false, false);
		}

		if (digBeginStage == 7)
		{
			#region Cancelled Digging, reset dialog box
			// Closing the dig popup during stage 7 ends the lesson: the arrow is hidden, the dig
			// button disabled, the active popup cleared, and stage 8 completes the quest.
			if (!popupDigging.shown)
			{
				currentStateTime = 0f;

				arrow.gameObject.SetActiveRecursively(false);

				if (!HUDManager.instance.rightButtons.digBtn.disabled)
				{
					HUDManager.instance.rightButtons.digBtn.Disable();
				}

				HUDManager.instance.ClearActivePopup();

				digBeginStage = 8;
			}
			else if (popupDigging.shown)
			{
				bool hasDenTilesMarked = true;

				foreach (Vector2 v in initialDenTiles)
				{
					if (!Zone.instance.GetTile((int)v.x, (int)v.y).tag_Dig && Zone.instance.GetTile((int)v.x, (int)v.y).digState != DigStateEnum.Rough)
					{
						hasDenTilesMarked = false;
						break;
					}
				}

				// Go is enabled only on the change to all-ready, and disabled again when a tile is
				// untagged, so Enable and ShowInTutorial run once per change rather than every
				// tick.
				if (hasDenTilesMarked && popupDigging.buttonGo.disabled)
				{
					popupDigging.buttonGo.Enable();
					popupDigging.ShowInTutorial();
				}
				else if (!hasDenTilesMarked && !popupDigging.buttonGo.disabled)
				{
					popupDigging.buttonGo.Disable();
				}

				#region Show arrow
				//magic number 15, the square where energy will be wasted, when people only have a little energy - they can't dig because it costs three, need to arrow the right square!
				if (tempDigGO == null)
				{
					// Anchors the arrow at den tile 15 with the tile's y negated to get world y; a
					// tile at position (8, 3) gives an anchor at (8, -3, 0).
					ZoneGridElement digTile = Zone.instance.GetTile((int)initialDenTiles[15].x, (int)initialDenTiles[15].y);
					tempDigGO = new GameObject();
					tempDigGO.transform.position = new Vector3(digTile.position.x, digTile.position.y * -1f, 0f);
				}

				if (currentStateTime >= 8f && arrow.follow3DTransform != tempDigGO.transform)//need 8 seconds for them to finish kickstart
				{
					// Since Init always sets the Phone4Series camera, this branch is the one
					// taken: it only retargets the arrow and leaves skin, text and visibility as
					// they already are.
					if (undergroundCamLoc == undergroundCamLocPhone4Series)
					{
						arrow.follow3DTransform = tempDigGO.transform;
					}
					else
					{
						arrow.SetRedSkin();
						arrow.direction = ZoneTileDirection.Left;
						Vector3 offset = new Vector3(1.4f, 0);
						arrow.offset = offset;
						arrow.follow2DTransform = null;
						arrow.follow3DTransform = tempDigGO.transform;
						arrow.SetText(LocalizationData.GetString("4341"));
						arrow.gameObject.SetActiveRecursively(true);
					}
				}
				#endregion
			}
			#endregion
		}

		// Completes TUT_DIG_BEGIN exactly once; stage 9 has no work, and the exit query then waits
		// for the popup queue.
		if (digBeginStage == 8)
		{
			MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_DIG_BEGIN, 1);
			digBeginStage = 9;
		}
	}

	public bool DigDenBegin_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_DIG_BEGIN);
	}

	public void DigDenBegin_Exit()
	{
		// Turns tile saving back on, undoing the change made in DigDenBegin_Enter.
		MonoSingleton<TutorialManager>.instance.saveMarkedTiles = true;

		prevStateName = currentStateName;
	}
	#endregion

	#region OutOfEnergy
	public bool OutOfEnergy_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_OUT_OF_ENERGY);
	}

	public void OutOfEnergy_Enter()
	{
		currentStateName = "OutOfEnergy";
		enterState();

		SetWandering(false);
		SetAllowOnTopLevel(false);

		// Fetched again only when still null, for example when this state is entered without
		// NameBunny_Enter having run.
		if (transBunny == null)
		{
			transBunny = Zone.instance.bunniesGroup.GetChild(0);
		}

		if (fsmBunny == null)
		{
			fsmBunny = transBunny.GetComponent<FSMBunny>();
		}
	}

	public void OutOfEnergy()
	{
		// Waits for the cached bunny's energy to fall below 1 (0.5 qualifies, 1.0 does not), then
		// re-enables Cancel on the dig popup, queues the tired dialog and completes the quest in
		// the same tick.
		if (outOfEnergyStage == 0 && fsmBunny.energy < 1)
		{
			popupDigging.buttonCancel.Enable();

			ShowDialogBoxWithText(LocalizationData.GetString("4342"), "/tutorial#TuckeredOut");

			MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_OUT_OF_ENERGY, 1);
			outOfEnergyStage = 1;
		}
	}

	public bool OutOfEnergy_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_OUT_OF_ENERGY);
	}

	public void OutOfEnergy_Exit()
	{
		prevStateName = currentStateName;
	}
	#endregion

	#region PlantCarrot
	public bool PlantCarrot_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_PLANT_CARROT);
	}

	public void PlantCarrot_Enter()
	{
		currentStateName = "PlantCarrot";
		enterState();

		SetWandering(false);
		SetAllowOnTopLevel(false);
		// Released first because PortalCamera does nothing while the camera is game-controlled,
		// and DigDenBegin left it that way.
		MonoSingletonNoCreate<Camera_Underground>.instance.ReleaseGameControl();
		PortalCamera();

		// Queued on entry, so the queue check in PlantCarrot holds back every arrow until this
		// dialog is dismissed.
		ShowDialogBoxWithText(LocalizationData.GetString("4343"), "/tutorial#GrownOwnFood");
	}

	public void PlantCarrot()
	{
		// Guidance runs only while the first patch is Clear; once a seed is planted, the arrow is
		// left as it was until the exit hook hides it.
		if (SequentialQueueIsEmpty_Query() && firstPatch.state == PlantPatchCurrentState.Clear)
		{
			if (!popupInventory.shown)
			{
				// Also rebuilds the arrow when a previous step hid it, not only when its target
				// differs.
				if (arrow.follow3DTransform != firstPatch.transform || !arrow.gameObject.activeSelf)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Down;
					arrow.offset = new Vector3(0, 1.5f);
					arrow.follow2DTransform = null;
					arrow.follow3DTransform = firstPatch.transform;
					arrow.SetText(LocalizationData.GetString("4344"));
					arrow.gameObject.SetActiveRecursively(true);
				}
			}
			else if (popupInventory.shown && popupInventory.managerOption == "SeedPacket")
			{
				// The seed inventory's leftmost button is the one the arrow points at.
				Transform smallestXTrans = getSmallestXTrans(popupInventory.scroller.buttonsGroup);

				if (arrow.follow2DTransform != smallestXTrans)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Left;
					arrow.offset = new Vector3(105f, 0);
					arrow.follow2DTransform = smallestXTrans;
					arrow.follow3DTransform = null;
					arrow.SetText(LocalizationData.GetString("4345"));
					arrow.gameObject.SetActiveRecursively(true);
				}
			}
		}
	}

	public bool PlantCarrot_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_PLANT_CARROT);
	}

	/// <summary>
	/// Hides the inventory and the arrow, then queues a dialog that the next state's queue checks
	/// wait on.
	/// </summary>
	public void PlantCarrot_Exit()
	{
		popupInventory.Hide();
		arrow.gameObject.SetActiveRecursively(false);

		prevStateName = currentStateName;

		ShowDialogBoxWithText(LocalizationData.GetString("4346"), "/tutorial#SpecialSeeds");
	}
	#endregion

	#region PickCarrot
	public bool PickCarrot_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_PICK_CARROT);
	}

	public void PickCarrot_Enter()
	{
		currentStateName = "PickCarrot";
		enterState();

		SetWandering(false);
		SetAllowOnTopLevel(false);
		PortalCamera(false);

		// The patch stays paused, with growthTime set to 60, until the player selects it.
		firstPatch.paused = true;
		firstPatch.growthTime = 60;
	}

	/// <summary>
	/// With no dialog pending, the arrow points at the patch until a patch is selected, then at
	/// Finish Now if the player has stars or at the time-left label if not. While a dialog is
	/// pending, an arrow on Finish Now is hidden.
	/// </summary>
	public void PickCarrot()
	{
		if (SequentialQueueIsEmpty_Query())
		{
			if (Zone.instance.selectedPlantPatch == null)
			{
				if (arrow.follow3DTransform != firstPatch.transform || !arrow.isActiveAndEnabled)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Down;
					arrow.offset = new Vector3(0, 2);
					arrow.follow2DTransform = null;
					arrow.follow3DTransform = firstPatch.transform;

					// The arrow text depends on whether the patch is still growing.
					if (firstPatch.state == PlantPatchCurrentState.GrowingPlant)
					{
						arrow.SetText(LocalizationData.GetString("4347"));
					}
					else
					{
						arrow.SetText(LocalizationData.GetString("4348"));
					}

					arrow.gameObject.SetActiveRecursively(true);
				}
			}
			else
			{
				// Growth resumes as soon as any plant patch is selected.
				if (firstPatch.paused)
				{
					firstPatch.paused = false;
				}

				// ShowPortal_Enter set the balance to 11, so the Finish Now branch is the usual
				// one; with 0 stars the arrow points at the time-left label instead.
				if (PlayerData.instance.stars >= 1)
				{
					// The check on the confirm popup keeps the arrow from reappearing over Finish
					// Now while the star confirmation is open.
					if (!popupConfirmFinishWithStars.shown && arrow.follow2DTransform != popupPlantPatch.buttonFinishNow.transform)
					{
						arrow.SetRedSkin();
						arrow.direction = ZoneTileDirection.Right;
						arrow.offset = new Vector3(-125f, 0);
						arrow.follow2DTransform = popupPlantPatch.buttonFinishNow.transform;
						arrow.follow3DTransform = null;
						arrow.SetText(LocalizationData.GetString("4349"));
						arrow.gameObject.SetActiveRecursively(true);
					}
				}
				else
				{
					if (arrow.follow2DTransform != popupPlantPatch.labelTimeLeft.transform)
					{
						arrow.SetRedSkin();
						arrow.direction = ZoneTileDirection.Right;
						arrow.offset = new Vector3(-100, 0);
						arrow.follow2DTransform = popupPlantPatch.labelTimeLeft.transform;
						arrow.follow3DTransform = null;
						arrow.SetText(LocalizationData.GetString("4350"));
						arrow.gameObject.SetActiveRecursively(true);
					}
				}
			}
		}
		else
		{
			if (popupConfirmFinishWithStars.shown)
			{
				// Clearing follow2DTransform lets the Finish Now arrow be rebuilt once the
				// confirmation closes and the queue is empty again.
				if (arrow.follow2DTransform == popupPlantPatch.buttonFinishNow.transform)
				{
					arrow.follow2DTransform = null;
					arrow.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}

	public bool PickCarrot_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_PICK_CARROT);
	}

	public void PickCarrot_Exit()
	{
		arrow.gameObject.SetActiveRecursively(false);

		prevStateName = currentStateName;
	}
	#endregion

	#region FeedCarrot
	public bool FeedCarrot_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_FEED_CARROT);
	}

	public void FeedCarrot_Enter()
	{
		currentStateName = "FeedCarrot";
		enterState();
		// Re-enables only the first right-hand button flag after enterState has cleared all of
		// them.
		HUDManager.instance.rightButtons.SetEnable(true, false, false, false, false);

		SetWandering(false);
		SetAllowOnTopLevel(false);
	}

	public void FeedCarrot()
	{
		if (feedCarrotStage == 0)
		{
			// Pans to the den once; stage 1 does the rest.
			MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(undergroundCamLoc);
			feedCarrotStage = 1;
		}

		if (feedCarrotStage == 1)
		{
			// && binds tighter than ||, so this reads as "inventory hidden, or shown with an
			// option other than Plant"; in that case the arrow points at the food button.
			if (!popupInventory.shown || popupInventory.shown && popupInventory.managerOption != "Plant")
			{
				if (arrow.follow2DTransform != HUDManager.instance.rightButtons.foodBtn.transform)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Right;
					arrow.offset = new Vector3(-92f, 0);
					arrow.follow2DTransform = HUDManager.instance.rightButtons.foodBtn.transform;
					arrow.follow3DTransform = null;
					arrow.SetText(LocalizationData.GetString("4351"));
					arrow.gameObject.SetActiveRecursively(true);
				}
			}
			else if (popupInventory.shown && popupInventory.managerOption == "Plant")
			{
				// With the Plant inventory open, the leftmost item is the one to feed.
				Transform smallestXTrans = getSmallestXTrans(popupInventory.scroller.buttonsGroup);

				if (arrow.follow2DTransform != smallestXTrans)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Left;
					arrow.offset = new Vector3(115f, 0);
					arrow.follow2DTransform = smallestXTrans;
					arrow.follow3DTransform = null;
					arrow.SetText(LocalizationData.GetString("4352"));
					arrow.gameObject.SetActiveRecursively(true);
				}
			}
		}
	}

	public bool FeedCarrot_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_FEED_CARROT);
	}

	public void FeedCarrot_Exit()
	{
		// Disables every HUD button before the next state's enterState runs.
		HUDManager.instance.leftButtons.setEnableAll(false);
		HUDManager.instance.rightButtons.setEnableAll(false);

		if (transBunny == null)
		{
			transBunny = Zone.instance.bunniesGroup.GetChild(0);
		}

		if (fsmBunny == null)
		{
			fsmBunny = transBunny.GetComponent<FSMBunny>();
		}

		// Adds a flat 7 energy to the cached bunny on exit.
		fsmBunny.AddEnergy(7f);

		popupInventory.Hide();
		arrow.gameObject.SetActiveRecursively(false);

		prevStateName = currentStateName;
	}
	#endregion

	#region DigEnd
	public bool DigDenEnd_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_DIG_END);
	}

	public void DigDenEnd_Enter()
	{
		currentStateName = "DigDenEnd";
		enterState();

		SetWandering(false);
		SetAllowOnTopLevel(false);
	}

	public void DigDenEnd()
	{
		if (digEndStage == 0)
		{
			// The den counts as dug when no tile is still Blank; any other dig state, Rough
			// included, passes.
			bool hasDug = true;

			foreach (Vector2 v in initialDenTiles)
			{
				if (Zone.instance.GetTile((int)v.x, (int)v.y).digState == DigStateEnum.Blank)
				{
					hasDug = false;
					break;
				}
			}

			if (hasDug)
			{
				// Raises the player to level 2 by adding the amount GetExperienceNeededForLevel(2)
				// returns, only if below level 2.
				if (PlayerData.instance.level < 2)
				{
					PlayerData.instance.AddExperience(PlayerData.instance.GetExperienceNeededForLevel(2), true);
				}

				ShowDialogBoxWithText(LocalizationData.GetString("4353"), "/tutorial#MoreYouGrow");
				ShowDialogBoxWithText(LocalizationData.GetString("4354"), "/tutorial#GemDigFound");

				arrow.gameObject.SetActiveRecursively(false);

				digEndStage = 1;
			}
		}

		// The quest is completed only after both dialogs are dismissed, so the exit query's queue
		// check passes at the same time.
		if (digEndStage == 1 && SequentialQueueIsEmpty_Query())
		{
			digEndStage = 2;
			MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_DIG_END, 1);
		}
	}

	public bool DigDenEnd_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_DIG_END);
	}

	public void DigDenEnd_Exit()
	{
		prevStateName = currentStateName;
	}
	#endregion

	#region InteractGemDig
	/// <summary>
	/// Finds the gem dig by its exact world position (4.5, -4.5) using float equality; if nothing
	/// sits exactly there, it logs an error and returns null.
	/// </summary>
	private Transform getGemDigTransform()
	{
		foreach (Transform t in Zone.instance.furnitureGroup)
		{
			if (t.position.x == 4.5f && t.position.y == -4.5f)
			{
				return t;
			}
		}

		Debug.LogError("WHOEVER MOVED THE GEM DIG IS FIRED!");
		return null;
	}

	public bool InteractGemDig_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_INTERACT_GEM_DIG);
	}

	public void InteractGemDig_Enter()
	{
		currentStateName = "InteractGemDig";
		enterState();

		SetWandering(false);
		SetAllowOnTopLevel(false);
	}

	/// <summary>
	/// Refills every bunny's energy on each tick of this state.
	/// </summary>
	public void InteractGemDig()
	{
		foreach (Transform trans in Zone.instance.bunniesGroup)
		{
			FSMBunny tempFB = trans.GetComponent<FSMBunny>();
			if (tempFB != null)
			{
				tempFB.energy = tempFB.maxEnergy;
			}
		}

		// Sets up the arrow once; after that, completing TUT_INTERACT_GEM_DIG happens outside this
		// method.
		if (gemDigStage == 0)
		{
			var gemDigTransform = getGemDigTransform();

			arrow.SetRedSkin();
			arrow.direction = ZoneTileDirection.Down;
			arrow.offset = new Vector3(0f, 1.6f);
			arrow.follow2DTransform = null;
			arrow.follow3DTransform = gemDigTransform;
			arrow.SetText(LocalizationData.GetString("4355"));

			arrow.gameObject.SetActiveRecursively(true);

			gemDigStage = 1;
		}
	}

	public bool InteractGemDig_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_INTERACT_GEM_DIG);
	}

	public void InteractGemDig_Exit()
	{
		arrow.follow3DTransform = null;
		arrow.gameObject.SetActiveRecursively(false);
		prevStateName = currentStateName;
	}
	#endregion

	#region GemCollect
	public bool GemCollect_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_GEM_COLLECT);
	}

	public void GemCollect_Enter()
	{
		currentStateName = "GemCollect";
		enterState();

		SetWandering(false);
		SetAllowOnTopLevel(false);

		// Pans back to the den view for the gem collection lesson.
		MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(undergroundCamLoc);
	}

	public void GemCollect()
	{
		if (gemCollectStage == 0 && SequentialQueueIsEmpty_Query())
		{
			gemCollectStage = 1;
		}

		if (gemCollectStage == 1)
		{
			// Checks every furniture child for at least one gem; a match queues the mining dialog
			// and restarts the timer.
			foreach (Transform trans in Zone.instance.furnitureGroup)
			{
				Furniture tempFurn = trans.GetComponent<Furniture>();
				if (tempFurn != null && tempFurn.currentGems >= 1)
				{
					ShowDialogBoxWithText(LocalizationData.GetString("4356"), "/tutorial#MiningGems");

					currentStateTime = 0f;
					gemCollectStage = 2;
				}
			}
		}

		if (gemCollectStage == 2 && SequentialQueueIsEmpty_Query())
		{
			// Restarting the timer makes the following 5-second wait count from the moment the
			// dialog closes.
			currentStateTime = 0;
			gemCollectStage = 3;
		}

		if (gemCollectStage == 3 && currentStateTime >= 5f)//wait 5 seconds for them to play
		{
			var gemDigTransform = getGemDigTransform();

			// Repointed only when the target differs; completing TUT_GEM_COLLECT happens outside
			// this method.
			if(arrow.follow3DTransform != gemDigTransform)
			{
				arrow.SetRedSkin();
				arrow.direction = ZoneTileDirection.Right;
				arrow.offset = new Vector3(-1.2f, 1f);
				arrow.follow2DTransform = null;
				arrow.follow3DTransform = gemDigTransform;
				arrow.SetText(LocalizationData.GetString("4357"));
				arrow.gameObject.SetActiveRecursively(true);
			}
		}
	}

	public bool GemCollect_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_GEM_COLLECT);
	}

	public void GemCollect_Exit()
	{
		arrow.gameObject.SetActiveRecursively(false);
		prevStateName = currentStateName;
	}
	#endregion

	#region PortalBunny
	public bool PortalBunny_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_PORTAL_BUNNY);
	}

	public bool PortalBunny_ExitQuery()
	{
		// Unlike most exit queries, this one does not wait for the popup queue to drain.
		return !IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_PORTAL_BUNNY);
	}

	public void PortalBunny_Enter()
	{
		currentStateName = "PortalBunny";
		enterState();

		SetWandering(false);
		SetAllowOnTopLevel(false);
	}

	public void PortalBunny()
	{
		if (portalBunnyStage == 0)
		{
			// Starts on the first tick with positive state time, or at once when no state has
			// exited yet and prevStateName is still empty.
			if (currentStateTime > 0 || prevStateName == string.Empty)
			{
				ShowDialogBoxWithText(LocalizationData.GetString("4358"), "/tutorial#Visitor");
				portalBunnyStage = 1;
			}
		}

		if (portalBunnyStage == 1 && SequentialQueueIsEmpty_Query())
		{
			portalBunnyStage = 2;
		}

		if (portalBunnyStage == 2)
		{
			// Released first so that PortalCamera is not skipped by its gameControlled check.
			MonoSingletonNoCreate<Camera_Underground>.instance.ReleaseGameControl();
			PortalCamera();

			AudioManager.PlaySound("Portal");
			MonoSingleton<FXManager>.instance.CreateDroppedEffect("Portal", 0f, 5f, 4f, portalEffectLoc, Quaternion.identity);

			// Restarted so the visitor appears 3 seconds after this portal effect.
			currentStateTime = 0f;
			portalBunnyStage = 3;
		}

		if (portalBunnyStage == 3 && currentStateTime >= 3f)
		{
			spawnedBunny = true;

			MonoSingleton<FXManager>.instance.CreateDroppedEffect("Portal_Burst", 0f, 0.5f, 3f, portalBurstEffectLoc, Quaternion.identity);
			// Visitor bunny: species SUN_0 on the starter's tile (14, -4), 1000 experience and 10
			// energy; FollowBunny later looks it up by this species.
			FSMBunny bunny = MonoSingleton<BunnySpawner>.instance.SpawnBunny(new BunnySpawnProps() { guid = MonoSingletonNoCreate<NetworkControl>.instance.guidControl.requestGUID("normal"), tilePos = new Vector2(14, -4), bunnyDefID = BunnyDefIds.SUN_0, experience = 1000, energy = 10f });
			CountData.instance.IncrementCount(bunny.breedSpeciesID, CountType.BunnyOwned, 1);

			MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_PORTAL_BUNNY, 1);
			portalBunnyStage = 4;
		}
	}

	public void PortalBunny_Exit()
	{
		prevStateName = currentStateName;
	}
	#endregion

	#region FollowBunny
	public bool FollowBunny_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_FOLLOW_BUNNY);
	}

	public bool FollowBunny_ExitQuery()
	{
		return !IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_FOLLOW_BUNNY);
	}

	public void FollowBunny_Enter()
	{
		// Read before this state's own exit hook overwrites prevStateName.
		prevStateWasPortalBunny = prevStateName == "PortalBunny";

		currentStateName = "FollowBunny";
		enterState();

		SetWandering(false);
		SetAllowOnTopLevel(false);
	}

	public void FollowBunny()
	{
		if (followBunnyStage == 0)
		{
			// Waits 4 seconds when PortalBunny came just before, otherwise 1 second.
			if (currentStateTime >= (prevStateWasPortalBunny ? 4 : 1))
			{
				ShowDialogBoxWithText(LocalizationData.GetString("4359"), "/tutorial#NotAnotherOne");
				followBunnyStage = 1;
			}
		}

		if (followBunnyStage == 1 && SequentialQueueIsEmpty_Query())//popup should have finished
		{
			FSMBunny bunny = null;

			// Keeps the last SUN_0 bunny in sibling order and walks it toward tile (4, 5).
			foreach (Transform trans in Zone.instance.bunniesGroup)
			{
				FSMBunny tempBunny = trans.GetComponent<FSMBunny>();
				if (tempBunny.itemDef.defID == BunnyDefIds.SUN_0)
				{
					bunny = tempBunny;
				}
			}

			List<ZoneGridElement> pathList = new List<ZoneGridElement>();
			pathList = Zone.instance.AStarSearch((int)bunny.transform.position.x, -1 * (int)bunny.transform.position.y, 4, 5);
			bunny.goalPath = pathList;

			SimpleStateMachine ssm = bunny.GetComponent<SimpleStateMachine>();
			ssm.SetState("Move To Point");

			followBunnyStage = 2;
			currentStateTime = 0;
		}

		// The camera follows to the den 0.7 seconds after the walk starts.
		if (followBunnyStage == 2 && currentStateTime > .7f)
		{
			MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(undergroundCamLoc);
			followBunnyStage = 3;
			currentStateTime = 0;
		}

		// The three dialogs come 6 seconds after the pan; stage 4 then waits for them to close
		// before completing the quest.
		if (followBunnyStage == 3 && currentStateTime > 6f)
		{
			ShowDialogBoxWithText(LocalizationData.GetString("4360"), "/tutorial#Romantic");
			ShowDialogBoxWithText(LocalizationData.GetString("4361"), "/tutorial#PlaceHasPotential");
			ShowDialogBoxWithText(LocalizationData.GetString("4362"), "/tutorial#GoalsToGetYouStarted");
			followBunnyStage = 4;
		}


		if (followBunnyStage == 4 && SequentialQueueIsEmpty_Query())
		{
			MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_FOLLOW_BUNNY, 1);
			followBunnyStage = 5;
		}
	}

	public void FollowBunny_Exit()
	{
		prevStateName = currentStateName;
	}
	#endregion

	#region QuestLog
	public bool QuestLog_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_QUEST_LOG);
	}

	public void QuestLog_Enter()
	{
		currentStateName = "QuestLog";
		enterState();

		SetWandering(false);
		SetAllowOnTopLevel(false);
		// Only the first left-hand button flag is on during this state.
		HUDManager.instance.leftButtons.SetEnable(true, false, false, false);
		// Refreshed so the quest log opened in this state shows the current quests.
		MonoSingleton<QuestData>.instance.RefreshActiveQuests();
	}

	public void QuestLog()
	{
		if (questLogStage == 0)
		{
			if (!popupQuestLog.shown)
			{
				if (arrow.follow2DTransform != HUDManager.instance.leftButtons.questLogBtn.transform)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Left;
					arrow.offset = new Vector3(88f, 0);
					arrow.follow2DTransform = HUDManager.instance.leftButtons.questLogBtn.transform;
					arrow.follow3DTransform = null;
					arrow.SetText(LocalizationData.GetString("4363"));
					arrow.gameObject.SetActiveRecursively(true);
				}
			}
			else
			{
				// Opening the quest log moves on at once; the arrow is hidden in stage 1.
				currentStateTime = 0f;
				questLogStage = 1;
			}
		}

		if (questLogStage == 1)
		{
			arrow.gameObject.SetActiveRecursively(false);
			ShowDialogBoxWithText(LocalizationData.GetString("4364"), "/tutorial#FirstGoal");
			questLogStage = 2;
		}

		// Completes the quest only after the log is closed and the dialog dismissed, so the exit
		// query can pass on the next check.
		if (questLogStage == 2 && !popupQuestLog.shown && SequentialQueueIsEmpty_Query())
		{
			MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_QUEST_LOG, 1);
			questLogStage = 3;
		}
	}

	public bool QuestLog_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_QUEST_LOG);
	}

	public void QuestLog_Exit()
	{
		prevStateName = currentStateName;
	}
	#endregion

	#region PlantCarrot2
	public bool PlantCarrot2_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_PLANT_CARROT2);
	}

	public void PlantCarrot2_Enter()
	{
		currentStateName = "PlantCarrot2";
		enterState();

		SetWandering(false);
		SetAllowOnTopLevel(false);
		// Released first so PortalCamera is not skipped.
		MonoSingletonNoCreate<Camera_Underground>.instance.ReleaseGameControl();
		PortalCamera();
	}

	/// <summary>
	/// Guides replanting while the patch is Clear, points at the growing patch while its popup is
	/// closed, and hides the arrow in every other patch state; nothing runs while a dialog is
	/// pending.
	/// </summary>
	public void PlantCarrot2()
	{
		if(SequentialQueueIsEmpty_Query())
		{
			if (firstPatch.state == PlantPatchCurrentState.Clear)
			{
				if (!popupInventory.shown)
				{
					if (arrow.follow3DTransform != firstPatch.transform || !arrow.gameObject.activeSelf)
					{
						arrow.SetRedSkin();
						arrow.direction = ZoneTileDirection.Down;
						arrow.offset = new Vector3(0, 1.5f);
						arrow.follow2DTransform = null;
						arrow.follow3DTransform = firstPatch.transform;
						arrow.SetText(LocalizationData.GetString("4344"));

						arrow.gameObject.SetActiveRecursively(true);
					}
				}
				else if (popupInventory.shown && popupInventory.managerOption == "SeedPacket")
				{
					Transform smallestXTrans = getSmallestXTrans(popupInventory.scroller.buttonsGroup);

					// Unlike PlantCarrot, this also rebuilds the arrow when it was hidden.
					if (arrow.follow2DTransform != smallestXTrans || !arrow.gameObject.activeSelf)
					{
						arrow.SetRedSkin();
						arrow.direction = ZoneTileDirection.Left;
						arrow.offset = new Vector3(105f, 0);
						arrow.follow2DTransform = smallestXTrans;
						arrow.follow3DTransform = null;
						arrow.SetText(LocalizationData.GetString("4345"));
						arrow.gameObject.SetActiveRecursively(true);
					}
				}
			}
			else if (firstPatch.state == PlantPatchCurrentState.GrowingPlant && !popupPlantPatch.shown)
			{
				// Runs on every tick that matches, with no target check, so the arrow is rebuilt
				// each frame while the plant grows and the patch popup stays closed.
				arrow.SetRedSkin();
				arrow.direction = ZoneTileDirection.Down;
				arrow.offset = new Vector3(0, 1.5f);
				arrow.follow2DTransform = null;
				arrow.follow3DTransform = firstPatch.transform;
				arrow.SetText(LocalizationData.GetString("4365"));
				arrow.gameObject.SetActiveRecursively(true);
			}
			else
			{
				arrow.gameObject.SetActiveRecursively(false);
			}
		}
	}

	public bool PlantCarrot2_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_PLANT_CARROT2);
	}

	public void PlantCarrot2_Exit()
	{
		popupInventory.Hide();
		arrow.gameObject.SetActiveRecursively(false);

		prevStateName = currentStateName;

		// Raises the player to level 3 by adding the amount GetExperienceNeededForLevel(3)
		// returns, only if below level 3.
		if (PlayerData.instance.level < 3)
		{
			PlayerData.instance.AddExperience(PlayerData.instance.GetExperienceNeededForLevel(3), true);
		}

		// Logs a 700-gem tutorial entry against the current gem balance; no gem total changes
		// here.
		LoggingControl.logCurrencyAction(LogCurrencyType.Gems, 700, PlayerData.instance.gems, LogCurrencySourceType.Tutorial, LogCurrencySourceId.None, "-1");
	}
	#endregion

	#region HowToShop
	public bool HowToShop_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_HOW_TO_SHOP);
	}

	public void HowToShop_Enter()
	{
		currentStateName = "HowToShop";
		enterState();

		// Repeats PlantCarrot2_Exit's level-up, so the player is at level 3 or above here however
		// this state was reached.
		if (PlayerData.instance.level < 3)
		{
			PlayerData.instance.AddExperience(PlayerData.instance.GetExperienceNeededForLevel(3), true);
		}

		// The gem log entry is repeated only while the balance is below 700.
		if (PlayerData.instance.gems < 700)
		{
			LoggingControl.logCurrencyAction(LogCurrencyType.Gems, 700, PlayerData.instance.gems, LogCurrencySourceType.Tutorial, LogCurrencySourceId.None, "-1");
		}
	}

	/// <summary>
	/// Stages: clear the screen and queue the shop dialog, pan to the market, point at the store
	/// model, lock the store to the furnishing category, lock the category view, point at the first
	/// item, point at Buy, then finish when the dance floor purchase quest completes.
	/// </summary>
	public void HowToShop()
	{
		if (howToShopStage == 0)
		{
			// Closes any open popup and clears the selection so the shop dialog starts from a bare
			// screen.
			HUDManager.instance.HideActivePopup();
			Zone.instance.SelectTouchable(null);
			HUDManager.instance.leftButtons.setEnableAll(false);
			HUDManager.instance.rightButtons.setEnableAll(false);
			SetWandering(false);

			ShowDialogBoxWithText(LocalizationData.GetString("4366"), "/tutorial#LetsShop");

			howToShopStage = 1;
		}

		if (howToShopStage == 1 && SequentialQueueIsEmpty_Query())
		{
			MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(marketCamLoc);
			howToShopStage = 2;
		}

		// Same x/y-only arrival check as the den pans, against marketCamLoc.
		if (howToShopStage == 2 && Vector2.Distance(MonoSingletonNoCreate<Camera_Underground>.instance.parentTransform.position, marketCamLoc) < 0.1f)
		{
			arrow.SetRedSkin();
			arrow.direction = ZoneTileDirection.Left;
			arrow.offset = new Vector3(1.5f, 2f);
			arrow.follow2DTransform = null;
			arrow.follow3DTransform = storeModel.transform;
			arrow.SetText(LocalizationData.GetString("4367"));
			arrow.gameObject.SetActiveRecursively(true);

			howToShopStage = 3;
		}

		if (howToShopStage == 3)
		{
			// Granted again on each stage-3 tick, since enterState cleared it.
			MonoSingleton<TutorialManager>.instance.allowOpenStore = true;

			if (popupStoreCategories.shown)
			{
				// Only the furnishing category stays usable, and the close button is hidden so the
				// store cannot be left mid-lesson.
				popupStoreCategories.bunniesButton.Disable();
				popupStoreCategories.foodButton.Disable();
				popupStoreCategories.starsButton.Disable();
				popupStoreCategories.closeButton.setVisible(false);

				arrow.SetRedSkin();
				arrow.direction = ZoneTileDirection.Left;
				arrow.offset = new Vector3(116f, 0f);
				arrow.follow2DTransform = popupStoreCategories.furnishingButton.transform;
				arrow.follow3DTransform = null;
				arrow.SetText(LocalizationData.GetString("4368"));
				arrow.gameObject.SetActiveRecursively(true);

				howToShopStage = 4;
			}
		}

		if (howToShopStage == 4 && popupStoreCategory.shown)
		{
			arrow.gameObject.SetActiveRecursively(false);
			popupStoreCategory.buttonBack.setVisible(false);
			popupStoreCategory.buttonClose.setVisible(false);
			popupStoreCategory.buttonBuy.setVisible(false);
			popupStoreCategory.buttonSell.setVisible(false);
			// Hides back, close, buy and sell controls and stops scrolling, so the first item
			// stays where the stage-5 arrow points.
			popupStoreCategory.backgroundBuySell.active = false;
			popupStoreCategory.scroller.draggable = false;

			ShowDialogBoxWithText(LocalizationData.GetString("4369"), "/tutorial#UseStarsOrGems");

			howToShopStage = 5;
		}

		if (howToShopStage == 5 && SequentialQueueIsEmpty_Query())
		{
			// Purple skin for this one arrow, on the leftmost item of the category.
			Transform smallestXTrans = getSmallestXTrans(popupStoreCategory.scroller.buttonsGroup);

			arrow.SetPurpleSkin();
			arrow.direction = ZoneTileDirection.Left;
			arrow.offset = new Vector3(135f, 0f);
			arrow.follow2DTransform = smallestXTrans;
			arrow.follow3DTransform = null;
			arrow.SetText(LocalizationData.GetString("4370"));
			arrow.gameObject.SetActiveRecursively(true);

			howToShopStage = 6;
		}

		// The buy popup is watched through isActive rather than shown.
		if (howToShopStage == 6 && popupStoreBuyItem.isActive)
		{
			popupStoreBuyItem.buttonClose.setVisible(false);
			arrow.SetRedSkin();
			arrow.direction = ZoneTileDirection.Left;
			arrow.offset = new Vector3(132f, 0f);
			arrow.follow2DTransform = popupStoreBuyItem.buttonBuy.transform;
			arrow.follow3DTransform = null;
			arrow.SetText(LocalizationData.GetString("4371"));
			arrow.gameObject.SetActiveRecursively(true);

			howToShopStage = 7;
		}

		// Waits for TUT_BUY_DANCE_FLOOR, completed outside this class. Then it restores scrolling,
		// completes TUT_PECK_DISAPPEAR and then TUT_HOW_TO_SHOP, refreshing the active quests
		// before each increment.
		if (howToShopStage == 7 && MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_BUY_DANCE_FLOOR))
		{
			popupStoreCategory.scroller.draggable = true;
			arrow.gameObject.SetActiveRecursively(false);
			MonoSingleton<QuestData>.instance.RefreshActiveQuests();
			MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_PECK_DISAPPEAR, 1);
			MonoSingleton<QuestData>.instance.RefreshActiveQuests();
			MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_HOW_TO_SHOP, 1);
			howToShopStage = 8;
		}
	}

	public bool HowToShop_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_HOW_TO_SHOP);
	}

	public void HowToShop_Exit()
	{
		// Re-enables the store buttons and all HUD buttons, releases the camera and lets bunnies
		// wander again.
		popupStoreCategories.bunniesButton.Enable();
		popupStoreCategories.foodButton.Enable();
		popupStoreCategories.starsButton.Enable();
		popupStoreCategory.buttonSell.Enable();
		HUDManager.instance.leftButtons.setEnableAll(true);
		HUDManager.instance.rightButtons.setEnableAll(true);

		MonoSingletonNoCreate<Camera_Underground>.instance.ReleaseGameControl();
		SetWandering(true);

		prevStateName = currentStateName;
	}
	#endregion

	#region FindFurnitureInventory
	public bool FindFurnitureInventory_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_FIND_FURNITURE_INVENTORY);
	}

	public void FindFurnitureInventory_Enter()
	{
		currentStateName = "FindFurnitureInventory";
		enterState();

		HUDManager.instance.leftButtons.setEnableAll(false);
		HUDManager.instance.rightButtons.setEnableAll(false);
	}

	public void FindFurnitureInventory()
	{
		if (howToFindFurnInvStage == 0)
		{
			// Closes store popups that may still be open from HowToShop.
			popupStoreBuyItem.Hide();
			popupStoreCategory.Hide();

			Zone.instance.SelectTouchable(null);
			HUDManager.instance.leftButtons.setEnableAll(false);
			HUDManager.instance.rightButtons.setEnableAll(false);
			SetWandering(false);

			howToFindFurnInvStage = 1;
		}

		if (howToFindFurnInvStage == 1 && SequentialQueueIsEmpty_Query())
		{
			MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(undergroundCamLoc);
			howToFindFurnInvStage = 2;
		}

		// Waits both for the camera to reach the den in x and y and for the queue to drain before
		// pointing at the decorate button.
		if (howToFindFurnInvStage == 2 && Vector2.Distance(MonoSingletonNoCreate<Camera_Underground>.instance.parentTransform.position, undergroundCamLoc) < 0.1f && SequentialQueueIsEmpty_Query())
		{
			// Enabled directly after the button-wide disabling in the enter hook.
			HUDManager.instance.rightButtons.decorateBtn.Enable();

			arrow.SetRedSkin();
			arrow.direction = ZoneTileDirection.Right;
			arrow.offset = new Vector3(-92f, 0f);
			arrow.follow2DTransform = HUDManager.instance.rightButtons.decorateBtn.transform;
			arrow.follow3DTransform = null;
			arrow.SetText(LocalizationData.GetString("4372"));
			arrow.gameObject.SetActiveRecursively(true);

			howToFindFurnInvStage = 3;
		}

		// Once the paint mode bar opens, the arrow moves to its furniture button.
		if (howToFindFurnInvStage == 3 && popupModeBarPaint.shown)
		{
			arrow.SetRedSkin();
			arrow.direction = ZoneTileDirection.Up;
			arrow.offset = new Vector3(0f, -108f);
			arrow.follow2DTransform = popupModeBarPaint.furnitureButton.transform;
			arrow.follow3DTransform = null;
			arrow.SetText(LocalizationData.GetString("4373"));
			arrow.gameObject.SetActiveRecursively(true);

			howToFindFurnInvStage = 4;
		}

		if (howToFindFurnInvStage == 4)
		{
			// Closing the paint bar hides the arrow without moving back a stage, so it is not
			// shown again.
			if (!popupModeBarPaint.shown)
			{
				arrow.gameObject.SetActiveRecursively(false);
			}

			// Ends when TUT_PLACE_DANCE_FLOOR is complete, which happens outside this class.
			if (MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_PLACE_DANCE_FLOOR))
			{
				arrow.gameObject.SetActiveRecursively(false);
				MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_FIND_FURNITURE_INVENTORY, 1);

				howToFindFurnInvStage = 5;
			}
		}
	}

	public bool FindFurnitureInventory_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_FIND_FURNITURE_INVENTORY);
	}

	public void FindFurnitureInventory_Exit()
	{
		prevStateName = currentStateName;
	}
	#endregion

	#region StartBreeding
	public bool StartBreeding_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_START_BREED);
	}

	public void StartBreeding_Enter()
	{
		currentStateName = "StartBreeding";
		enterState();

		MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(undergroundCamLoc);

		// Furniture can be touched from the start of this state, while the dance floor stays
		// locked until stage 8.
		MonoSingleton<TutorialManager>.instance.allowTouchFurniture = true;
		SetWandering(false);
		SetAllowOnTopLevel(false);
		HUDManager.instance.leftButtons.SetEnable(true, false, false, false);
		MonoSingleton<QuestData>.instance.RefreshActiveQuests();
	}

	/// <summary>
	/// Stages: breeding dialog, arrow to the quest log, goal dialog, wait for the log to close,
	/// eject bunnies from furniture and show the dance floor, walk bunnies to it, wait for two
	/// interactions, then prompt the party start; stage 10 falls back to 8 if the count drops.
	/// </summary>
	public void StartBreeding()
	{
		if (startBreedingStage == 0)
		{
			ShowDialogBoxWithText(LocalizationData.GetString("4374"), "/tutorial#NewGoalBreeding");
			startBreedingStage = 1;
		}

		if (startBreedingStage == 1 && SequentialQueueIsEmpty_Query())
		{
			startBreedingStage = 2;
		}

		if (startBreedingStage == 2)
		{
			if (!popupQuestLog.shown)
			{
				if (arrow.follow2DTransform != HUDManager.instance.leftButtons.questLogBtn.transform)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Left;
					arrow.offset = new Vector3(88f, 0);
					arrow.follow2DTransform = HUDManager.instance.leftButtons.questLogBtn.transform;
					arrow.follow3DTransform = null;
					arrow.SetText(LocalizationData.GetString("4375"));
					arrow.gameObject.SetActiveRecursively(true);
				}
			}
			else
			{
				// Opening the log moves on; stage 3 hides the arrow and queues the next dialog.
				currentStateTime = 0f;
				startBreedingStage = 3;
			}
		}

		if (startBreedingStage == 3)
		{
			arrow.gameObject.SetActiveRecursively(false);
			ShowDialogBoxWithText(LocalizationData.GetString("4376"), "/tutorial#TimeToHitDanceFloor");
			startBreedingStage = 4;
		}

		if (startBreedingStage == 4 && SequentialQueueIsEmpty_Query())
		{
			startBreedingStage = 5;
		}

		if (startBreedingStage == 5 && !popupQuestLog.shown)
		{
			// The quest log button is disabled again once the log is closed.
			HUDManager.instance.leftButtons.SetEnable(false, false, false, false);
			startBreedingStage = 6;
		}

		if (startBreedingStage == 6)
		{
			// Every bunny is taken off every piece of furniture before the walk, so all of them
			// are free to move.
			foreach (Transform trans in Zone.instance.furnitureGroup)
			{
				Furniture furn = trans.GetComponent<Furniture>();
				if (furn != null)
				{
					furn.EjectBunnies();
				}
			}

			DanceFloorCamera();
			ShowDialogBoxWithText(LocalizationData.GetString("4377"), "tutorial#LiftBunnies");
			startBreedingStage = 7;
		}

		if (startBreedingStage == 7 && SequentialQueueIsEmpty_Query())
		{
			// Sends bunnies to tiles along row 5: first to (4, 5), second to (5, 5), and so on,
			// refilling each one's energy first. The locals fsmBunny and stateMachine hide the
			// fields of the same names, which stay untouched.
			int i = 0;
			foreach (Transform trans in Zone.instance.bunniesGroup)
			{
				FSMBunny fsmBunny = trans.GetComponent<FSMBunny>();
				if (fsmBunny != null)
				{
					fsmBunny.energy = fsmBunny.maxEnergy;

					List<ZoneGridElement> pathList = new List<ZoneGridElement>();
					pathList = Zone.instance.AStarSearch((int)fsmBunny.transform.position.x, -1 * (int)fsmBunny.transform.position.y, 4 + i, 5);
					fsmBunny.goalPath = pathList;

					SimpleStateMachine stateMachine = fsmBunny.GetComponent<SimpleStateMachine>();
					stateMachine.SetState("Move To Point");

					i++;
				}
			}

			startBreedingStage = 8;
		}

		if(startBreedingStage == 8)
		{
			// Refills energy on every stage-8 tick so the bunnies can always use the dance floor.
			foreach (Transform trans in Zone.instance.bunniesGroup)
			{
				FSMBunny fsmBunny = trans.GetComponent<FSMBunny>();
				if (fsmBunny != null)
				{
					fsmBunny.energy = fsmBunny.maxEnergy;
				}
			}

			MonoSingleton<TutorialManager>.instance.allowUseDancefloor = true;
			DanceFloor dance = GetDanceFloor();

			if (dance != null)
			{
				arrow.SetRedSkin();
				arrow.direction = ZoneTileDirection.Up;
				arrow.offset = new Vector3(0f, -0.1f);
				arrow.follow2DTransform = null;
				arrow.follow3DTransform = dance.transform;
				arrow.SetText(LocalizationData.GetString("4378"));
				arrow.gameObject.SetActiveRecursively(true);
				
				// Two interacting bunnies move the lesson on; until then the arrow is rebuilt each
				// tick.
				if (dance.InteractCount() == 2)
				{
					startBreedingStage = 9;
				}
			}
		}

		if (startBreedingStage == 9)
		{
			arrow.gameObject.SetActiveRecursively(false);
			ShowDialogBoxWithText(LocalizationData.GetString("4379"), "tutorial#StartParty");
			startBreedingStage = 10;
		}

		// If the dance floor no longer has two interactions, the flow returns to stage 8;
		// otherwise the arrow shows only while the breed-start popup is closed and no dialog is
		// pending.
		if (startBreedingStage == 10)
		{
			DanceFloor dance = GetDanceFloor();
			if (dance != null)
			{
				if (dance.InteractCount() != 2)
				{
					startBreedingStage = 8;
				}
				else if (!popupBreedStart.shown && SequentialQueueIsEmpty_Query())
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Up;
					arrow.offset = new Vector3(0f, 0f);
					arrow.follow2DTransform = null;
					arrow.follow3DTransform = dance.transform;
					arrow.SetText(LocalizationData.GetString("4380"));
					arrow.gameObject.SetActiveRecursively(true);
				}
				else
				{
					arrow.gameObject.SetActiveRecursively(false);
				}
			}

		}
	}

	public bool StartBreeding_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_START_BREED);
	}

	/// <summary>
	/// Records the state and hands the camera back.
	/// </summary>
	public void StartBreeding_Exit()
	{
		prevStateName = currentStateName;
		MonoSingletonNoCreate<Camera_Underground>.instance.ReleaseGameControl();
	}
	#endregion

	#region FinishBreeding
	public bool FinishBreeding_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_FINISH_BREED);
	}

	public void FinishBreeding_Enter()
	{
		currentStateName = "FinishBreeding";
		enterState();

		// Both permissions are granted here because enterState cleared them.
		MonoSingleton<TutorialManager>.instance.allowUseDancefloor = true;
		MonoSingleton<TutorialManager>.instance.allowTouchFurniture = true;
		SetWandering(false);
		SetAllowOnTopLevel(false);
		HUDManager.instance.leftButtons.SetEnable(false, false, false, false);
		MonoSingleton<QuestData>.instance.RefreshActiveQuests();

		arrow.gameObject.SetActiveRecursively(false);
		
		DanceFloorCamera();
	}

	public void FinishBreeding()
	{
		DanceFloor dance = GetDanceFloor();

		// Refills every bunny's energy on each tick of this state.
		foreach(Transform trans in Zone.instance.bunniesGroup)
		{
			FSMBunny fsmBunny = trans.GetComponent<FSMBunny>();
			if(fsmBunny != null)
			{
				fsmBunny.energy = fsmBunny.maxEnergy;
			}
		}

		// Points at the dance floor until the breeding popup opens; then the dialog is queued in
		// stage 1.
		if (finishBreedingStage == 0 && dance != null)
		{
			if (!popupBreeding.shown)
			{
				if (arrow.follow3DTransform != dance.transform || !arrow.gameObject.activeSelf)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Left;
					arrow.offset = new Vector3(0.7f, 0.5f);
					arrow.follow2DTransform = null;
					arrow.follow3DTransform = dance.transform;
					arrow.SetText(LocalizationData.GetString("4381"));
					arrow.gameObject.SetActiveRecursively(true);
				}
			}
			else
			{
				arrow.gameObject.SetActiveRecursively(false);
				finishBreedingStage = 1;
			}
		}

		if (finishBreedingStage == 1)
		{
			ShowDialogBoxWithText(LocalizationData.GetString("4382"), "tutorial#Groovy");
			finishBreedingStage = 2;
		}

		if (finishBreedingStage == 2 && SequentialQueueIsEmpty_Query())
		{
			finishBreedingStage = 3;
		}

		// Closing the breeding popup returns to stage 0, which points at the floor again and, on
		// reopening, queues the dialog once more. While it is open, the arrow points at its Finish
		// Now button unless the star confirmation is up.
		if (finishBreedingStage == 3)
		{
			if (!popupBreeding.shown)
			{
				finishBreedingStage = 0;
			}
			else if (!popupConfirmFinishWithStars.shown)
			{
				arrow.SetRedSkin();
				arrow.direction = ZoneTileDirection.Left;
				arrow.offset = new Vector3(140f, 0f);
				arrow.follow2DTransform = popupBreeding.buttonFinishNow.transform;
				arrow.follow3DTransform = null;
				arrow.SetText(LocalizationData.GetString("4383"));
				arrow.gameObject.SetActiveRecursively(true);
			}
			else
			{
				arrow.gameObject.SetActiveRecursively(false);
			}
		}
	}

	public bool FinishBreeding_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_FINISH_BREED);
	}

	public void FinishBreeding_Exit()
	{
		prevStateName = currentStateName;
		MonoSingletonNoCreate<Camera_Underground>.instance.ReleaseGameControl();
		arrow.gameObject.SetActiveRecursively(false);
	}
	#endregion

	#region BabyBunny
	public bool BabyBunny_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_BABY_BUNNY);
	}

	public void BabyBunny_Enter()
	{
		currentStateName = "BabyBunny";
		enterState();

		SetWandering(false);
		SetAllowOnTopLevel(false);
		HUDManager.instance.leftButtons.SetEnable(false, false, false, false);
		MonoSingleton<QuestData>.instance.RefreshActiveQuests();

		// Pans to the dance floor, then walks each bunny to (4 + i, 5), as stage 7 of
		// StartBreeding does.
		DanceFloorCamera();

		int i = 0;
		foreach (Transform trans in Zone.instance.bunniesGroup)
		{
			FSMBunny fsmBunny = trans.GetComponent<FSMBunny>();
			if (fsmBunny != null)
			{
				List<ZoneGridElement> pathList = new List<ZoneGridElement>();
				pathList = Zone.instance.AStarSearch((int)fsmBunny.transform.position.x, -1 * (int)fsmBunny.transform.position.y, 4 + i, 5);
				fsmBunny.goalPath = pathList;

				SimpleStateMachine stateMachine = fsmBunny.GetComponent<SimpleStateMachine>();
				stateMachine.SetState("Move To Point");
				i++;
			}
		}

		ShowDialogBoxWithText(LocalizationData.GetString("4384"), "tutorial#Voila");
	}

	public void BabyBunny()
	{
		DanceFloor dance = GetDanceFloor();

		// The dialog queued in the enter hook must close before the egg guidance starts.
		if (babyBunnyStage == 0 && SequentialQueueIsEmpty_Query())
		{
			babyBunnyStage = 1;
		}

		if (babyBunnyStage == 1)
		{
			if (dance != null)
			{
				// The arrow shows on the floor only while it holds an egg.
				if (dance.hasEgg)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Left;
					arrow.offset = new Vector3(0.7f, 0.5f);
					arrow.follow2DTransform = null;
					arrow.follow3DTransform = dance.transform;
					arrow.SetText(LocalizationData.GetString("4385"));
					arrow.gameObject.SetActiveRecursively(true);
				}
				else
				{
					arrow.gameObject.SetActiveRecursively(false);
				}
			}

			// Every tick of stage 1 ejects bunnies from any furniture they are using.
			foreach (Transform trans in Zone.instance.furnitureGroup)
			{
				Furniture furn = trans.GetComponent<Furniture>();
				if (furn != null && furn.IsInteracting())
				{
					furn.EjectBunnies();
				}
			}

			// When the birth popup appears, the quest is completed at once; stage 2 then waits for
			// the popup to close.
			if (popupBirth.shown)
			{
				ShowDialogBoxWithText(LocalizationData.GetString("4386"), "/tutorial#BabyBunny");
				MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_BABY_BUNNY, 1);
				babyBunnyStage = 2;
			}
		}

		if (babyBunnyStage == 2 && !popupBirth.shown)
		{
			babyBunnyStage = 3;
		}
	}

	public bool BabyBunny_ExitQuery()
	{
		// Besides the usual completion check, the birth popup must have closed (stage 3).
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_BABY_BUNNY) && babyBunnyStage == 3;
	}

	public void BabyBunny_Exit()
	{
		prevStateName = currentStateName;
		MonoSingletonNoCreate<Camera_Underground>.instance.ReleaseGameControl();
	}
	#endregion

	#region GetGiftFromPeck
	public bool GetGiftFromPeck_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_GET_GIFT_FROM_PECK);
	}

	public void GetGiftFromPeck_Enter()
	{
		currentStateName = "GetGiftFromPeck";
		enterState();
	}

	public void GetGiftFromPeck()
	{
		// Also requires TUT_BABY_BUNNY to be complete, then waits for the queue to drain before
		// starting the 1-second timer.
		if (getGiftFromPeckStage == 0 && MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_BABY_BUNNY) && SequentialQueueIsEmpty_Query())
		{
			currentStateTime = 0f;
			getGiftFromPeckStage = 1;
		}

		if (getGiftFromPeckStage == 1 && currentStateTime > 1f)
		{
			// Waits for the bunny card to close before clearing the screen and handing out the
			// gift.
			if(!popupBunnyActions.shown)
			{
				Zone.instance.SelectTouchable(null);
				HUDManager.instance.leftButtons.setEnableAll(false);
				HUDManager.instance.rightButtons.setEnableAll(false);
				SetWandering(false);

				ShowDialogBoxWithText(LocalizationData.GetString("4387"), "/tutorial#GiftFromPeck");
				// The gift popup is queued after the dialog, so it appears once the dialog is
				// dismissed; the exit query waits for both.
				MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(new SequentialPopupItem() { seqType = SequentialPopupType.Gift, giftDef = MonoSingleton<QuestData>.instance.GetGiftDefWithID(GiftDefIds.MINI_TRAMP) });

				MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_GET_GIFT_FROM_PECK, 1);
				getGiftFromPeckStage = 2;
			}
		}
	}

	public bool GetGiftFromPeck_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_GET_GIFT_FROM_PECK);
	}

	public void GetGiftFromPeck_Exit()
	{
		prevStateName = currentStateName;
	}
	#endregion

	#region DigAnotherRoom
	public bool DigAnotherRoom_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_DIG_ANOTHER_ROOM);
	}

	public void DigAnotherRoom_Enter()
	{
		currentStateName = "DigAnotherRoom";
		enterState();

		// Queued on entry; stage 0 waits for it before pointing at the quest log.
		ShowDialogBoxWithText(LocalizationData.GetString("4388"), "/tutorial#NowWhereForTramp");
	}

	public void DigAnotherRoom()
	{
		if(digAnotherRoomStage == 0 && SequentialQueueIsEmpty_Query())
		{
			digAnotherRoomStage = 1;
		}

		if (digAnotherRoomStage == 1)
		{
			if (!popupQuestLog.shown)
			{
				// Only the first left-hand button flag is enabled while the arrow points at the
				// quest log.
				HUDManager.instance.leftButtons.SetEnable(true, false, false, false);
				if (arrow.follow2DTransform != HUDManager.instance.leftButtons.questLogBtn.transform)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Left;
					arrow.offset = new Vector3(88f, 0);
					arrow.follow2DTransform = HUDManager.instance.leftButtons.questLogBtn.transform;
					arrow.follow3DTransform = null;
					arrow.SetText(LocalizationData.GetString("4375"));
					arrow.gameObject.SetActiveRecursively(true);
				}
			}
			else
			{
				currentStateTime = 0f;
				digAnotherRoomStage = 2;
			}
		}

		if(digAnotherRoomStage == 2)
		{
			arrow.gameObject.SetActiveRecursively(false);
			ShowDialogBoxWithText(LocalizationData.GetString("4389"), "/tutorial#MoreToLife");
			digAnotherRoomStage = 3;
		}

		if(digAnotherRoomStage == 3 && SequentialQueueIsEmpty_Query())
		{
			digAnotherRoomStage = 4;
		}

		if(digAnotherRoomStage == 4 && !popupQuestLog.shown)
		{
			digAnotherRoomStage = 5;
		}

		// Go and Cancel are disabled on every stage-5 tick, before the dig popup opens.
		if(digAnotherRoomStage == 5)
		{
			popupDigging.buttonGo.Disable();
			popupDigging.buttonCancel.Disable();

			if (!popupDigging.shown)
			{
				HUDManager.instance.leftButtons.SetEnable(false, false, false, false);
				// Only the third right-hand button flag is on while the arrow points at digBtn.
				HUDManager.instance.rightButtons.SetEnable(false, false, true, false, false);

				if (arrow.follow2DTransform != HUDManager.instance.rightButtons.digBtn.transform || !arrow.gameObject.activeSelf)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Right;
					arrow.offset = new Vector3(-92f, 0);
					arrow.follow2DTransform = HUDManager.instance.rightButtons.digBtn.transform;
					arrow.follow3DTransform = null;
					arrow.SetText(LocalizationData.GetString("4390"));
					arrow.gameObject.SetActiveRecursively(true);
				}
			}
			else
			{
				arrow.gameObject.SetActiveRecursively(false);
				ShowDialogBoxWithText(LocalizationData.GetString("4391"), "tutorial#HereForNow");
				digAnotherRoomStage = 6;
			}
				
			// Runs on every stage-5 tick, so stage 6's 8-second arrow delay counts from the tick
			// the dig popup opened.
			currentStateTime = 0f;
		}

		if(digAnotherRoomStage == 6)
		{
			// Tile saving is turned off for the second room and turned back on in
			// DigAnotherRoom_Exit.
			MonoSingleton<TutorialManager>.instance.saveMarkedTiles = false;
			MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(undergroundCam2LocPhone4Series);

			// Bunnies are taken off furniture, and any bunny at or below 1 energy is refilled, on
			// every stage-6 tick.
			foreach (Transform trans in Zone.instance.furnitureGroup)
			{
				Furniture furn = trans.GetComponent<Furniture>();
				if (furn != null && furn.IsInteracting())
				{
					furn.EjectBunnies();
				}
			}

			foreach (Transform trans in Zone.instance.bunniesGroup)
			{
				FSMBunny fsmBunny = trans.GetComponent<FSMBunny>();
				if (fsmBunny != null && fsmBunny.energy <= 1)
				{
					fsmBunny.energy = fsmBunny.maxEnergy;
				}
			}

			// Right-hand buttons are disabled on every tick of this stage.
			HUDManager.instance.rightButtons.SetEnable(false, false, false, false, false);


			// Same readiness test as the first den: every tile tagged for digging or already
			// Rough; an empty digRoomTiles counts as ready.
			bool hasDenTilesMarked = true;

			foreach (Vector2 v in digRoomTiles)
			{
				if (!Zone.instance.GetTile((int)v.x, (int)v.y).tag_Dig && Zone.instance.GetTile((int)v.x, (int)v.y).digState != DigStateEnum.Rough)
				{
					hasDenTilesMarked = false;
					break;
				}
			}

			// The room counts as dug when no tile is Blank; an empty list counts as dug on the
			// first stage-6 tick.
			bool hasDug = true;

			foreach (Vector2 v in digRoomTiles)
			{
				if (Zone.instance.GetTile((int)v.x, (int)v.y).digState == DigStateEnum.Blank)
				{
					hasDug = false;
					break;
				}
			}

			if (hasDenTilesMarked && popupDigging.buttonGo.disabled)
			{
				popupDigging.buttonGo.Enable();
				popupDigging.ShowInTutorial();
			}
			else if (!hasDenTilesMarked && !popupDigging.buttonGo.disabled)
			{
				popupDigging.buttonGo.Disable();
			}

			// The arrow anchor for this room is the fixed tile (10, 4), not an entry of
			// digRoomTiles.
			ZoneGridElement digTile = Zone.instance.GetTile(10, 4);

			if (tempDigGO == null)
			{
				tempDigGO = new GameObject();
			}

			// Moved on every tick, unlike in DigDenBegin, so the anchor is correct even though
			// tempDigGO was first placed over the den tile.
			tempDigGO.transform.position = new Vector3(digTile.position.x, digTile.position.y * -1f, 0f);

			if (currentStateTime >= 8f && arrow.follow3DTransform != tempDigGO.transform)//need 8 seconds for them to finish kickstart
			{
				// Init's Phone4Series camera makes this the branch taken: it only retargets the
				// arrow and leaves its visibility unchanged.
				if (undergroundCamLoc == undergroundCamLocPhone4Series)
				{
					arrow.follow3DTransform = tempDigGO.transform;
				}
				else if (!hasDenTilesMarked)
				{
					arrow.SetRedSkin();
					arrow.direction = ZoneTileDirection.Left;
					Vector3 offset = new Vector3(1.4f, 0);
					arrow.offset = offset;
					arrow.follow2DTransform = null;
					arrow.follow3DTransform = tempDigGO.transform;
					arrow.SetText(LocalizationData.GetString("4341"));
					arrow.gameObject.SetActiveRecursively(true);
				}
				else
				{
					arrow.gameObject.SetActiveRecursively(false);
				}
			}

			if (hasDenTilesMarked)
			{
				arrow.gameObject.SetActiveRecursively(false);
			}

			// Once every room tile is dug, stage 7 completes the quest on the same tick.
			if (hasDug)
			{
				arrow.gameObject.SetActiveRecursively(false);
				digAnotherRoomStage = 7;
			}
		}

		if(digAnotherRoomStage == 7)
		{
			MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_DIG_ANOTHER_ROOM, 1);
			digAnotherRoomStage = 8;
		}
	}

	public bool DigAnotherRoom_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_DIG_ANOTHER_ROOM);
	}

	public void DigAnotherRoom_Exit()
	{
		// Tile saving is restored, and each bunny walks to (6 + i, 5): the first to (6, 5), the
		// second to (7, 5), and so on.
		MonoSingleton<TutorialManager>.instance.saveMarkedTiles = true;

		//return bunnies
		int i = 0;
		foreach (Transform trans in Zone.instance.bunniesGroup)
		{
			FSMBunny fsmBunny = trans.GetComponent<FSMBunny>();
			if (fsmBunny != null)
			{
				List<ZoneGridElement> pathList = new List<ZoneGridElement>();
				pathList = Zone.instance.AStarSearch((int)fsmBunny.transform.position.x, -1 * (int)fsmBunny.transform.position.y, 6 + i, 5);
				fsmBunny.goalPath = pathList;

				SimpleStateMachine stateMachine = fsmBunny.GetComponent<SimpleStateMachine>();
				stateMachine.SetState("Move To Point");
				i++;
			}
		}

		prevStateName = currentStateName;
	}
	#endregion

	#region PlaceTramp
	public bool PlaceTramp_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_PLACE_MINI_TRAMP);
	}

	public void PlaceTramp_Enter()
	{
		currentStateName = "PlaceTramp";
		enterState();
		// Shows the second room, where the tramp is to be placed.
		MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(undergroundCam2LocPhone4Series);

		ShowDialogBoxWithText(LocalizationData.GetString("4392"), "tutorial#DragTramp");
	}

	public void PlaceTramp()
	{
		// Stages 0 and 1 test the same queue condition, so once the dialog closes both advance in
		// one tick and the decorate arrow appears right away.
		if(placeTrampStage == 0 && SequentialQueueIsEmpty_Query())
		{
			placeTrampStage = 1;
		}

		if(placeTrampStage == 1 && SequentialQueueIsEmpty_Query())
		{
			HUDManager.instance.rightButtons.decorateBtn.Enable();

			arrow.SetRedSkin();
			arrow.direction = ZoneTileDirection.Right;
			arrow.offset = new Vector3(-92f, 0f);
			arrow.follow2DTransform = HUDManager.instance.rightButtons.decorateBtn.transform;
			arrow.follow3DTransform = null;
			arrow.SetText(LocalizationData.GetString("4372"));
			arrow.gameObject.SetActiveRecursively(true);

			placeTrampStage = 2;
		}

		if (placeTrampStage == 2 && popupModeBarPaint.shown)
		{
			arrow.SetRedSkin();
			arrow.direction = ZoneTileDirection.Up;
			arrow.offset = new Vector3(0f, -108f);
			arrow.follow2DTransform = popupModeBarPaint.furnitureButton.transform;
			arrow.follow3DTransform = null;
			arrow.SetText(LocalizationData.GetString("4373"));
			arrow.gameObject.SetActiveRecursively(true);

			placeTrampStage = 3;
		}

		// Closing the paint bar hides the arrow for good; completing TUT_PLACE_MINI_TRAMP happens
		// outside this class.
		if(placeTrampStage == 3 && !popupModeBarPaint.shown)
		{
			arrow.gameObject.SetActiveRecursively(false);
		}
	}

	public bool PlaceTramp_ExitQuery()
	{
		return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_PLACE_MINI_TRAMP);
	}

	public void PlaceTramp_Exit()
	{
		arrow.gameObject.SetActiveRecursively(false);
		prevStateName = currentStateName;
	}
	#endregion

	#region InteractTramp
	public bool InteractTramp_EnterQuery()
	{
		return IsQuestIncompleteAndHasntRun(QuestDefIds.TUT_INTERACT_TRAMP);
	}

	public void InteractTramp_Enter()
	{
		currentStateName = "InteractTramp";
		enterState();
		// The camera is released so the player can find the placed tramp.
		MonoSingletonNoCreate<Camera_Underground>.instance.ReleaseGameControl();
		ShowDialogBoxWithText(LocalizationData.GetString("4393"), "tutorial#PickUpForTramp");
	}

	public void InteractTramp()
	{
		if(interactTrampStage == 0 && SequentialQueueIsEmpty_Query())
		{
			interactTrampStage = 1;
		}

		if(interactTrampStage == 1)
		{
			// Waits until a mini tramp exists among the furniture, then points at it once.
			Furniture tramp = GetMiniTramp();
			if (tramp != null)
			{
				arrow.SetRedSkin();
				arrow.direction = ZoneTileDirection.Left;
				arrow.offset = new Vector3(0.7f, 0.5f);
				arrow.follow2DTransform = null;
				arrow.follow3DTransform = tramp.transform;
				arrow.SetText(LocalizationData.GetString("4394"));
				arrow.gameObject.SetActiveRecursively(true);

				interactTrampStage = 2;
			}

		}

		// Waits for TUT_INTERACT_TRAMP, completed outside this method, then frames the tramp and
		// queues the first closing dialog.
		if(interactTrampStage == 2 && MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_INTERACT_TRAMP))
		{
			arrow.gameObject.SetActive(false);
			MiniTrampCamera();
			ShowDialogBoxWithText(LocalizationData.GetString("4395"), "tutorial#Yay");
			interactTrampStage = 3;
		}

		if(interactTrampStage == 3 && SequentialQueueIsEmpty_Query())
		{
			interactTrampStage = 4;
		}

		if(interactTrampStage == 4)
		{
			ShowDialogBoxWithText(LocalizationData.GetString("4396"), "tutorial#HangOfThings");
			interactTrampStage = 5;
		}

		if (interactTrampStage == 5 && SequentialQueueIsEmpty_Query())
		{
			interactTrampStage = 6;
		}
	}

	public bool InteractTramp_ExitQuery()
	{
		// The state stays until both closing dialogs are dismissed (stage 6) as well as the usual
		// completion check.
		if(interactTrampStage == 6)
		{
			return IsQuestCompleteAndSequentialQueueEmpty(QuestDefIds.TUT_INTERACT_TRAMP);
		}

		return false;
	}

	public void InteractTramp_Exit()
	{
		// Hands the arrow to the quest log popup and leaves it showing on the quest log button
		// after this state ends.
		popupQuestLog.arrow = arrow;
		arrow.SetRedSkin();
		arrow.direction = ZoneTileDirection.Left;
		arrow.offset = new Vector3(88f, 0);
		arrow.follow2DTransform = HUDManager.instance.leftButtons.questLogBtn.transform;
		arrow.follow3DTransform = null;
		arrow.SetText(LocalizationData.GetString("4397"));
		arrow.gameObject.SetActiveRecursively(true);

		prevStateName = currentStateName;
		// The bunny card is allowed from here on, and the camera is handed back.
		MonoSingleton<TutorialManager>.instance.allowBunnyCard = true;
		MonoSingletonNoCreate<Camera_Underground>.instance.ReleaseGameControl();
	}
	#endregion

	#region Finish
	/// <summary>
	/// Ends the tutorial in one call: completes TUT_COMPLETE, lets bunnies wander, releases the
	/// camera and turns every HUD button, dig popup button and TutorialManager permission back on.
	/// </summary>
	public void Finish_Enter()
	{
		Debug.Log("Tut Finish_Enter NEW");
		currentStateName = "Finish";
		enterState();

		// enterState has just disabled all buttons and permissions; the lines below grant them
		// again.
		SetWandering(true);

		MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_COMPLETE, 1);
		MonoSingletonNoCreate<Camera_Underground>.instance.ReleaseGameControl();
		HUDManager.instance.leftButtons.setEnableAll(true);
		HUDManager.instance.rightButtons.setEnableAll(true);
		popupDigging.buttonGo.Enable(true);
		popupDigging.buttonCancel.Enable(true);

		MonoSingleton<TutorialManager>.instance.allowBunnyCard = true;//can use all buttons after tut
		MonoSingleton<TutorialManager>.instance.saveMarkedTiles = true;
		MonoSingleton<TutorialManager>.instance.allowOpenStore = true;
		MonoSingleton<TutorialManager>.instance.allowUseDancefloor = true;
		MonoSingleton<TutorialManager>.instance.allowTouchFurniture = true;

		// Turns on modal and card analytics recording, tracks the end event and flushes both
		// buffers.
		AnalyticsControl.recordModalAndCardAnalytics = true;
		AnalyticsControl.trackEvent("/tutorial#end");
		AnalyticsControl.flushModal();
		AnalyticsControl.flushCard();

		// Lastly calls the SDK singleton's TutorialFinished hook.
		MonoSingleton<SponsorPaySDK>.instance.TutorialFinished();//SP SDK
	}
	#endregion
}

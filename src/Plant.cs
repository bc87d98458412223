/*
 * Drives a food plant that is dragged out of inventory to feed a bunny. Start builds the visible
 * mesh under this object. TouchDragStart hides the furniture mode bar and notes whether the touch
 * began in the camera's drag border. TouchDrag moves the plant each frame, lets the nearest bunny
 * within 100 screen pixels react, and shows a reject icon when no bunny is near. TouchDragRelease
 * either feeds that bunny, granting energy and experience and animating the plant into it before
 * destroying it, or sends the plant back to inventory, and then restores the mode bar.
 */
using UnityEngine;

public class Plant : DragObject
{
	public GameObject plantMesh;
	[HideInInspector]
	public GameObject mesh;
	private Vector3 lastGoodDragPosition;
	public float zDepth;
	private bool modeBarOpen = false;
	private bool startedInDragBorder = false;
	private float liftZOffset = 3f;
	
	public Plant()
	{
	}

    public void Awake()
    {
		zone = Zone.instance;
    }
	
	public override void Start()
	{
		base.Start();
		
		// Creates the display mesh as a centred child at quarter scale, turned 180 degrees about Y
		// and named after the item definition.
		mesh = Instantiate<GameObject>(plantMesh);
		mesh.transform.parent = transform;
		mesh.transform.localPosition = Vector3.zero;
		mesh.transform.localRotation = Quaternion.identity;
		mesh.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		mesh.transform.Rotate(new Vector3(0, 180, 0));
		mesh.name = itemDef.inGameName;

        Transform aliveGroup = mesh.transform.Find("Alive");
        if (aliveGroup != null)
        {
            aliveGroup.gameObject.SetActiveRecursively(true);
            // Iterating a Transform visits only its direct children, so renderers deeper inside
            // the Alive group keep their own _DayCycle value.
            foreach (Transform t in aliveGroup)
            {
                if (t.GetComponent<Renderer>() != null)
                    t.GetComponent<Renderer>().material.SetFloat("_DayCycle", 0);
            }
        }
		
		Transform deadMesh = mesh.transform.Find("Dead");
		if (deadMesh != null)
			deadMesh.gameObject.SetActiveRecursively(false);
		
		this.touchableType = TouchableType.Furniture;
	}

	public override void Init(int inGuid = -1)
	{
		// A passed guid of 1 or more always wins; otherwise an existing guid of 1 or more is kept,
		// and only a guid below 1 gets a fresh one from the network guid control.
		if( inGuid >= 1)
		{
			guid = inGuid;
		}
		else if( guid < 1)
		{
			guid = MonoSingletonNoCreate<NetworkControl>.instance.guidControl.requestGUID("normal");
		}
	}
		
	public override void TouchDragStart()
	{
		base.TouchDragStart();

		Popup_ModeBar_Inventory modeBar = (Popup_ModeBar_Inventory)HUDManager.instance.GetPopupPrefabWithName("ModeBar_Furniture");
		// Remembers whether the mode bar was visible, so it is hidden only if it was shown.
		modeBarOpen = modeBar.shown;
		if(modeBarOpen) modeBar.DragHide();

		lastGoodDragPosition = transform.position;
		startedInDragBorder = false;
		
		Vector2 dragPosition = GetTouchPos(false);
			
		// Without this flag, a drag that begins inside the border would scroll the camera at once;
		// the flag holds off border scrolling until the touch has left the border one time.
		if(MonoSingletonNoCreate<Camera_Underground>.instance.IsInDragBorder(dragPosition))
		{
			startedInDragBorder = true;
		}
	}
		
	public override void TouchDrag()
	{
		Vector2 dragPosition = GetTouchPos(false);
		
		if (!startedInDragBorder)
		{
			// move camera if dragging near the border of the screen
			MonoSingletonNoCreate<Camera_Underground>.instance.ProcessBorderDrag(dragPosition);
		}
		else
		{
			if(!MonoSingletonNoCreate<Camera_Underground>.instance.IsInDragBorder(dragPosition))
			{
				startedInDragBorder = false;
			}
		}
		
		Camera touchCamera = MonoSingletonNoCreate<Camera_Underground>.instance.cam;
		
		Vector3 dragPos = touchCamera.ScreenToWorldPoint(new 
                    Vector3(dragPosition.x, dragPosition.y, touchCamera.transform.position.z * -1f + zDepth));
		dragPos.y *= -1;
		
		Vector3 floorDragPos = touchCamera.ScreenToWorldPoint(new 
                    Vector3(dragPosition.x, dragPosition.y, touchCamera.transform.position.z * -1f));
		floorDragPos.y *= -1;
		
		// search for close bunny (under touch center)
		float nearestBunnyDist = 0f;
		SimpleStateMachine nearestBunny = null;
		
		// Distances are measured in screen pixels from the plant's current position, which is
		// where the previous drag frame left it.
		Vector2 dragScreenPosition = touchCamera.WorldToScreenPoint(transform.position);
		
		foreach (Transform bun in Zone.instance.bunniesGroup)
		{
			Vector2 bunScreenPos = touchCamera.WorldToScreenPoint(bun.position);
			float dist = Vector2.Distance(dragScreenPosition, bunScreenPos);
			
			// Keeps the closest bunny within 100 pixels; e.g. bunnies at 150, 80 and 40 pixels
			// select the one at 40, and any bunny beyond 100 pixels is ignored.
			if (nearestBunny == null || dist < nearestBunnyDist)
			{
				if (dist <= 100f)
				{
					nearestBunnyDist = dist;
					nearestBunny = bun.GetComponent<SimpleStateMachine>();
				}
			}
		}
		
		if (nearestBunny != null)
		{
			if(nearestBunny.GetCurrentState() == "Idle Anim" || nearestBunny.GetCurrentState() == "Sleep")
			{
				nearestBunny.SetState("Food Attention Transition");
			}
		}
		
		// A bunny left in Food Attention by an earlier frame is released once a different bunny,
		// or none, is nearest, so only the nearest bunny keeps that state.
		foreach(Transform bun in zone.bunniesGroup)
		{
			SimpleStateMachine bunSSM = bun.GetComponent<SimpleStateMachine>();
			
			if (nearestBunny != bunSSM && bunSSM.GetCurrentState() == "Food Attention")
			{
				bunSSM.ForceExitCurrentState();
			}
		}
		
		if (nearestBunny == null)
		{
			// The depth grows with zoom: a zoomDistance of 2 or less gives depth 1, 3.5 gives
			// zRatio 0.5 and depth 2, and 5 or more gives depth 3.
			float zRatio = Mathf.Clamp((MonoSingletonNoCreate<Camera_Underground>.instance.zoomDistance - 2f) / 3f, 0f, 1f);
			dragPos = touchCamera.ScreenToWorldPoint(new 
                       Vector3(dragPosition.x, dragPosition.y, 1f + (2f * zRatio)));
			transform.position = new Vector3(dragPos.x, dragPos.y, dragPos.z);

			// With no bunny in reach, the reject icon follows the plant, offset by (0, 100) in HUD
			// space.
			HUDManager.instance.globalIconRejectDrag.active = true;
			HUDManager.instance.globalIconRejectDrag.transform.position = MonoSingletonNoCreate<PlatformManager>.instance.WorldToHUDPoint(
				(this.transform.position), new Vector2(0, 100));
		}
		else
		{
			HUDManager.instance.globalIconRejectDrag.active = false;
			
			dragPos = touchCamera.ScreenToWorldPoint(new 
                       Vector3(dragPosition.x, dragPosition.y, touchCamera.transform.position.z * -1 - liftZOffset + 1f));
			// Near a bunny, the plant snaps to a world z of 1 minus liftZOffset, which is -2 with
			// the default offset.
			transform.position = new Vector3(dragPos.x, dragPos.y, -liftZOffset + 1f);
		}
	}
		
	public override void TouchDragRelease(Vector2 inPos)
	{
		// search for close bunny (under touch center)
		float nearestBunnyDist = 0f;
		SimpleStateMachine nearestBunny = null;
		
		Camera touchCam = MonoSingletonNoCreate<Camera_Underground>.instance.cam;
		
		Vector2 dragScreenPosition = touchCam.WorldToScreenPoint(transform.position);
		
		foreach (Transform bun in zone.bunniesGroup)
		{
			Vector2 bunScreenPos = touchCam.WorldToScreenPoint(bun.position);
			float dist = Vector2.Distance(dragScreenPosition, bunScreenPos);
			
			if (nearestBunny == null || dist < nearestBunnyDist)
			{
				if (dist <= 100f)
				{
					nearestBunnyDist = dist;
					nearestBunny = bun.GetComponent<SimpleStateMachine>();
				}
			}
		}
		
		if (nearestBunny != null)
		{
			// Feeding is accepted from more states than TouchDrag reacts to, including the
			// attention and eating states that dragging may already have set.
			if(nearestBunny.GetCurrentState() == "Idle Anim" || nearestBunny.GetCurrentState() == "Food Attention Transition" || 
				nearestBunny.GetCurrentState() == "Food Attention" || nearestBunny.GetCurrentState() == "Sleep" || nearestBunny.GetCurrentState() == "Eat Food From Drag")
			{
				FSMBunny bun = nearestBunny.GetComponent<FSMBunny>();
				
				bun.fxEatFoodSpray = itemDef.plantChewFXPrefab.name;
				nearestBunny.SetState("Eat Food From Drag");
				SimpleStateMachine SSM = nearestBunny.GetComponent<SimpleStateMachine>();
				// Copies the state's delayTime into its delayTimer right after the state change.
				SSM.currentState.delayTimer = SSM.currentState.delayTime;
				bun.AddEnergy(itemDef.plantGiveEnergy, false, true);
				LoggingControl.logInventoryAction(guid, LogInvItemType.Food, itemDef.defID, LogInvAction.PlaceInWorldOrFeed, 0, bun.guid);
				CountData.instance.IncrementCount(itemDef.defID, CountType.PlantFed, 1);
				bun.AddExperience(itemDef.plantGiveExperience, true, true);
				AudioManager.PlaySound("bv_eat", bun.transform.position);
				
				MonoSingleton<QuestData>.instance.IncrementQuestWithID(itemDef.plantFeedQuest, 1, -1);
				
				// Moves the plant to just below the bunny over one second, tips it to -90 degrees
				// on X, and shrinks it starting at the one-second mark; the object is destroyed
				// five seconds after release.
				iTween.MoveTo(gameObject, iTween.Hash(	
                                              "position", nearestBunny.transform.position + new Vector3(0, -0.2f, 0),
                                              "time", 1,
				                              "isLocal", false,
				                              "easeType", "easeOutQuad"
				                              ));
				iTween.RotateTo(gameObject, iTween.Hash(
                                                "x", -90, 
                                                "time", 0.5,
				                                "easeType", "easeOutQuad"
				                                ));
				iTween.ScaleTo(gameObject, iTween.Hash(
                                               "scale", new Vector3(0,0,0),
                                               "time", 5f,
				                               "delay", 1));
				Destroy(gameObject, 5);
			}
			else
			{
				// A bunny in any other state refuses the food, and the plant goes back to
				// inventory, just as it does when no bunny is near.
				HUDManager.instance.globalIconRejectDrag.active = false;
				ReturnToInventory(false);
			}
		}
		else
		{
			HUDManager.instance.globalIconRejectDrag.active = false;
			ReturnToInventory(false);
		}
		
		HUDManager.instance.globalIconRejectDrag.active = false;

		// Reads the mode bar's visibility again at release and, if it is shown, refreshes its
		// buttons and shows it again after the DragHide done at drag start.
		Popup_ModeBar_Inventory modeBar = (Popup_ModeBar_Inventory)HUDManager.instance.GetPopupPrefabWithName("ModeBar_Furniture");
		modeBarOpen = modeBar.shown;
		if(modeBarOpen)
		{
			modeBar.RefreshButtons(true);
			modeBar.DragShow();
		}
	}
}

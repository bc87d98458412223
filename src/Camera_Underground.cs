/*
 * Moves and zooms the world camera, which rides on parentTransform, in response to touch drags,
 * pinches, screen-edge drags and scripted pans. The input handlers only write velocity or call
 * Zoom. Update applies that velocity once per frame, or eases toward a target while gameControlled
 * is set. It then clamps the view to the min/max limits and damps velocity. Update also derives
 * which layer row sits at the top edge, and toggles the surface art, seasonal and lava objects by
 * how far up or down the view reaches. It does nothing until init has run.
 */
using System;
using UnityEngine;

public class Camera_Underground : MonoSingletonNoCreate<Camera_Underground>
{
	/// <summary>
	/// Integer row of the view's top edge, rounded to the nearest row. Update changes it only once
	/// the game is fully loaded, and every init call resets it to 0.
	/// </summary>
	private int topVisibleLayerId;

	public Transform parentTransform;

	public Camera cam;

	public Transform camTrans;

	public Transform listenerTrans;

	public bool gameControlled;

	public float gameControlledSpeedMult = 1f;

	public bool releaseGameControlWhenDone;

	public Vector3 gameControlledPos = Vector3.zero;

	public bool gameControlledRespectsLimits;

	public Vector3 startPanPos = Vector3.zero;

	private float cPanTime;

	public float totalPanTime = 5f;

	/// <summary>
	/// Limits on the view's edges in world units. The left and right edges stay within minX..maxX.
	/// The bottom edge stays between maxY (lower) and minY (upper), since y grows upward.
	/// </summary>
	public float minX = -9.5f;

	public float maxX = 7.5f;

	public float minY;

	public float maxY = -10f;

	/// <summary>
	/// Zoom clamps zoomDistance to this range. The camera sits at z = -zoomDistance, so larger
	/// values pull it back.
	/// </summary>
	public float zoomNearLimit = 1f;

	public float zoomFarLimit = 4f;

	public float orthoSize = 6f;

	public float zoomDistance = -4f;

	/// <summary>
	/// Width in pixels of the screen margin used by IsInDragBorder and ProcessBorderDrag.
	/// </summary>
	public float dragBorderSize = 50f;

	public Plane[] planes;

	public Transform artTopLevelObject;

	public Transform seasonalTopLevelObject;

	public Transform lavaObject;

	/// <summary>
	/// World units added to the camera position each frame by Update, not scaled by frame time.
	/// Input writes it and Update damps it.
	/// </summary>
	public Vector2 velocity;

	private float pinchDelta;

	/// <summary>
	/// Finger spread from the previous pinch frame. Null means there is no reference yet.
	/// </summary>
	private float? lastf0f1Dist;

	private bool zooming;

	private bool twoFingers;

	private bool lastWasTwoFingers;

	private bool initted;

	public int TopVisibleLayerId
	{
		get
		{
			return topVisibleLayerId;
		}
	}

	public override void InitFromSingleton()
	{
		if (!MonoSingletonNoCreate<PlatformManager>.instance.isTablet)
		{
			zoomFarLimit = 10f;
			zoomNearLimit = 2f;
			orthoSize = 3f;
		}
		else
		{
			zoomFarLimit = 10f;
		}
		// These unconditional values are the ones that take effect: init caps zoom at 6, Zoom
		// clamps to 2..6, and SetOrthoMode uses size 4.
		orthoSize = 4f;
		zoomNearLimit = 2f;
		zoomFarLimit = 6f;
	}

	/// <summary>
	/// Restores the saved camera x,y (keeping the current z) and the saved zoom only on the first
	/// call. A saved zoom above zoomFarLimit is cut down to it, e.g. 9 becomes 6, but no lower
	/// bound is applied. The layer reset and callBack run on every call.
	/// </summary>
	public void init(Action callBack)
	{
		if (!initted)
		{
			if (GameStateDataControl.instance.dataManager.voItems.gameCamera != null && GameStateDataControl.instance.dataManager.voItems.gameCamera.position != null)
			{
				parentTransform.position = new Vector3(GameStateDataControl.instance.dataManager.voItems.gameCamera.position.x, GameStateDataControl.instance.dataManager.voItems.gameCamera.position.y, parentTransform.position.z);
			}
			if (GameStateDataControl.instance.dataManager.voItems.gameCamera != null)
			{
				SetZoomDistance(Mathf.Min(GameStateDataControl.instance.dataManager.voItems.gameCamera.zoom, zoomFarLimit));
			}
			else
			{
				SetZoomDistance(zoomFarLimit);
			}
			initted = true;
		}
		topVisibleLayerId = 0;
		callBack();
	}

	public void SetOrthoMode(bool inEnable)
	{
		if (inEnable)
		{
			cam.orthographic = true;
			cam.orthographicSize = orthoSize;
		}
		else
		{
			cam.orthographic = false;
		}
	}

	public bool IsInDragBorder(Vector2 inPos)
	{
		// True when the point lies within dragBorderSize pixels of any screen edge; e.g. with 50
		// on a 1024-wide screen, x ≥ 974 or x ≤ 50.
		if (inPos.x >= (float)cam.pixelWidth - dragBorderSize || inPos.x <= dragBorderSize || inPos.y >= (float)cam.pixelHeight - dragBorderSize || inPos.y <= dragBorderSize)
		{
			return true;
		}
		return false;
	}

	public void ProcessBorderDrag(Vector2 inPos)
	{
		// Each edge accelerates velocity toward itself by 4 units per second, capped at 0.15 units
		// per frame. At 60 fps that adds about 0.067 per frame, so the cap is reached on the third
		// frame.
		if (inPos.x >= (float)cam.pixelWidth - dragBorderSize)
		{
			velocity.x = Mathf.Min(velocity.x + 4f * Time.deltaTime, 0.15f);
		}
		else if (inPos.x <= dragBorderSize)
		{
			velocity.x = Mathf.Max(velocity.x + -4f * Time.deltaTime, -0.15f);
		}
		if (inPos.y >= (float)cam.pixelHeight - dragBorderSize)
		{
			velocity.y = Mathf.Min(velocity.y + 4f * Time.deltaTime, 0.15f);
		}
		else if (inPos.y <= dragBorderSize)
		{
			velocity.y = Mathf.Max(velocity.y + -4f * Time.deltaTime, -0.15f);
		}
	}

	public void PinchRelease()
	{
		zooming = false;
	}

	public void PinchStart()
	{
		zooming = false;
	}

	public void PinchUpdate()
	{
		// Pinch zoom is locked until the main tutorial is complete.
		if (!MonoSingleton<TutorialManager>.instance.IsMainTutorialCompleted())
		{
			return;
		}
		// Stops any pan inertia so panning and zooming don't mix.
		velocity = Vector2.zero;
		Touch touch = Input.GetTouch(0);
		Touch touch2 = Input.GetTouch(1);
		Vector3 touchPoint = new Vector3(touch.position.x, touch.position.y, 0f);
		Vector3 touch2Point = new Vector3(touch2.position.x, touch2.position.y, 0f);
		float fingerDistance = Vector3.Distance(touch.position, touch2.position);
		Vector2 inCenter = (touchPoint + touch2Point) / 2f;
		if (touch.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Moved)
		{
			if (lastf0f1Dist.HasValue)
			{
				pinchDelta = fingerDistance - lastf0f1Dist.Value;
			}
			lastf0f1Dist = fingerDistance;
			if (!zooming)
			{
				zooming = true;
			}
			// Negated so that spreading the fingers (distance grows) lowers zoomDistance and moves
			// the camera in; e.g. a 50-pixel spread gives -50, then Zoom(-1).
			pinchDelta *= -1f;
			// Changes of 1 pixel or less are ignored as jitter.
			if (Mathf.Abs(pinchDelta) > 1f)
			{
				Zoom(inCenter, pinchDelta * 0.02f);
			}
		}
	}

	/// <summary>
	/// Changes zoomDistance by inAmount within the near/far limits while keeping the world point
	/// under inCenter at the same screen spot. It measures that point before and after the change,
	/// shifts the camera by the difference and moves it to z = -zoomDistance.
	/// </summary>
	public void Zoom(Vector2 inCenter, float inAmount)
	{
		if (inAmount == 0f)
		{
			return;
		}
		Vector3 worldBefore = cam.ScreenToWorldPoint(new Vector3(inCenter.x, inCenter.y, zoomDistance * -1f));
		zoomDistance += inAmount;
		if (zoomDistance < zoomNearLimit)
		{
			zoomDistance = zoomNearLimit;
		}
		else if (zoomDistance > zoomFarLimit)
		{
			zoomDistance = zoomFarLimit;
		}
		Vector3 worldAfter = cam.ScreenToWorldPoint(new Vector3(inCenter.x, inCenter.y, zoomDistance * -1f));
		parentTransform.position = new Vector3(parentTransform.position.x + worldAfter.x - worldBefore.x, parentTransform.position.y + worldAfter.y - worldBefore.y, zoomDistance * -1f);
	}

	public void SetZoomDistance(float inDistance)
	{
		// Sets zoomDistance with no limit check and moves the camera to z = -inDistance. Its x,y
		// shift by the difference of the two ScreenToWorldPoint results.
		Vector3 worldBefore = cam.ScreenToWorldPoint(new Vector3(parentTransform.position.x, parentTransform.position.y, zoomDistance * -1f));
		zoomDistance = inDistance;
		Vector3 worldAfter = cam.ScreenToWorldPoint(new Vector3(parentTransform.position.x, parentTransform.position.y, zoomDistance * -1f));
		parentTransform.position = new Vector3(parentTransform.position.x + worldAfter.x - worldBefore.x, parentTransform.position.y + worldAfter.y - worldBefore.y, zoomDistance * -1f);
	}

	/// <summary>
	/// Starts a scripted pan: Update eases toward inPos each frame, unless inInstantSnap moves the
	/// camera there at once. With inReleaseWhenDone, control returns to the player within 0.1 units
	/// of the target. With inGameControlledRespectsLimits, the view limits still clamp the pan.
	/// </summary>
	public void SetGameControlledPosition(Vector3 inPos, bool inInstantSnap = true, bool inReleaseWhenDone = false, float inSpeedMult = 1f, bool inGameControlledRespectsLimits = false)
	{
		gameControlled = true;
		gameControlledSpeedMult = inSpeedMult;
		releaseGameControlWhenDone = inReleaseWhenDone;
		gameControlledRespectsLimits = inGameControlledRespectsLimits;
		gameControlledPos = inPos;
		startPanPos = parentTransform.position;
		cPanTime = 0f;
		if (inInstantSnap)
		{
			parentTransform.position = new Vector3(inPos.x, inPos.y, inPos.z);
		}
	}

	public void ReleaseGameControl()
	{
		gameControlled = false;
	}

	private void Update()
	{
		if (!initted)
		{
			return;
		}
		// Frustum planes are refreshed every frame so other code can test visibility against them.
		planes = GeometryUtility.CalculateFrustumPlanes(cam);
		Vector2 posBeforeMove = new Vector2(parentTransform.position.x, parentTransform.position.y);
		// The audio listener follows the camera's x,y from before this frame's move, at a fixed z
		// of 1.5.
		listenerTrans.position = new Vector3(posBeforeMove.x, posBeforeMove.y, 1.5f);
		if (!gameControlled)
		{
			parentTransform.position = new Vector3(parentTransform.position.x + velocity.x, parentTransform.position.y + velocity.y, parentTransform.position.z);
		}
		else if (parentTransform.position.x != gameControlledPos.x || parentTransform.position.y != gameControlledPos.y || parentTransform.position.z != gameControlledPos.z)
		{
			float gapX = gameControlledPos.x - parentTransform.position.x;
			float gapY = gameControlledPos.y - parentTransform.position.y;
			float gapZ = gameControlledPos.z - parentTransform.position.z;
			// Each frame moves a share of 2 × deltaTime × speed multiplier of the remaining gap,
			// giving an ease-out; e.g. gap 10, deltaTime 0.02 and multiplier 5 give a step of 2.
			float stepX = gapX * Time.deltaTime * 2f * gameControlledSpeedMult;
			float stepY = gapY * Time.deltaTime * 2f * gameControlledSpeedMult;
			float stepZ = gapZ * Time.deltaTime * 2f * gameControlledSpeedMult;
			// If that share exceeds 1 (a long frame or a high multiplier), the step is cut to the
			// gap so the camera lands on the target instead of overshooting.
			if (Math.Abs(stepX) > Math.Abs(gapX))
			{
				stepX = gapX;
			}
			if (Math.Abs(stepY) > Math.Abs(gapY))
			{
				stepY = gapY;
			}
			if (Math.Abs(stepZ) > Math.Abs(gapZ))
			{
				stepZ = gapZ;
			}
			parentTransform.position = new Vector3(parentTransform.position.x + stepX, parentTransform.position.y + stepY, parentTransform.position.z + stepZ);
			if (releaseGameControlWhenDone && Vector3.Distance(parentTransform.position, gameControlledPos) <= 0.1f)
			{
				gameControlled = false;
			}
		}
		// Viewport corners are taken at depth -z, the camera's distance to the z = 0 plane, so
		// they give the visible world rectangle there.
		Vector3 viewTopLeft = cam.ViewportToWorldPoint(new Vector3(0f, 1f, parentTransform.position.z * -1f));
		Vector3 viewBottomRight = cam.ViewportToWorldPoint(new Vector3(1f, 0f, parentTransform.position.z * -1f));
		int layerId = topVisibleLayerId;
		// Adding 0.5 before Floor rounds to the nearest row; e.g. a top edge at y -3.4 gives
		// Floor(-2.9) = -3.
		int topEdgeLayerId = (int)Mathf.Floor(viewTopLeft.y + 0.5f);
		// GridSelectManager is told the new and the previous row only after the game is fully
		// loaded. Before that, the stored row stays as it was.
		if (layerId != topEdgeLayerId && SceneControl.gameFullyLoaded)
		{
			topVisibleLayerId = topEdgeLayerId;
			MonoSingleton<GridSelectManager>.instance.UpdateGridLocation(topVisibleLayerId, layerId);
		}
		// Limits apply to player-controlled movement, and to scripted pans only when the pan asked
		// for them.
		if (!gameControlled || gameControlled && gameControlledRespectsLimits)
		{
			float viewHeight = viewTopLeft.y - viewBottomRight.y;
			float minusViewWidth = viewTopLeft.x - viewBottomRight.x;
			// minusViewWidth is minus the view width, so minX - minusViewWidth/2 puts the left edge
			// exactly on minX.
			if (viewTopLeft.x < minX)
			{
				parentTransform.position = new Vector3(minX - minusViewWidth / 2f, parentTransform.position.y, parentTransform.position.z);
			}
			else if (viewBottomRight.x > maxX)
			{
				parentTransform.position = new Vector3(maxX + minusViewWidth / 2f, parentTransform.position.y, parentTransform.position.z);
			}
			// Centering at minY + viewHeight/2 puts the bottom edge on the limit; a view 8 units tall
			// centers no higher than y 4.
			if (viewBottomRight.y > minY)
			{
				parentTransform.position = new Vector3(parentTransform.position.x, minY + viewHeight / 2f, parentTransform.position.z);
			}
			else if (viewBottomRight.y < maxY)
			{
				parentTransform.position = new Vector3(parentTransform.position.x, maxY + viewHeight / 2f, parentTransform.position.z);
			}
			// A limit-respecting pan that moved no more than 0.1 units this frame, such as one
			// pinned against a limit, hands control back.
			if (gameControlled && Vector2.Distance(new Vector2(parentTransform.position.x, parentTransform.position.y), posBeforeMove) <= 0.1f)
			{
				gameControlled = false;
			}
		}
		// A camera at y 0 or above counts as above ground for the HUD.
		if (parentTransform.position.y >= 0f)
		{
			HUDManager.instance.SetAboveGround(true);
		}
		else
		{
			HUDManager.instance.SetAboveGround(false);
		}
		// Surface art, and the plant patches with it, stays active while the top edge is at y -1.3
		// or higher. The activeInHierarchy checks make each switch happen once, not every frame.
		if (viewTopLeft.y >= -1.3f)
		{
			if (!artTopLevelObject.gameObject.activeInHierarchy)
			{
				artTopLevelObject.gameObject.SetActiveRecursively(true);
				foreach (PlantPatch plantPatch in PlayerData.instance.plantPatches)
				{
					plantPatch.SetOnCamera(true);
				}
			}
			if (seasonalTopLevelObject != null && !seasonalTopLevelObject.gameObject.activeInHierarchy)
			{
				seasonalTopLevelObject.gameObject.SetActiveRecursively(true);
			}
		}
		else
		{
			if (artTopLevelObject.gameObject.activeInHierarchy)
			{
				artTopLevelObject.gameObject.SetActiveRecursively(false);
				foreach (PlantPatch plantPatch2 in PlayerData.instance.plantPatches)
				{
					plantPatch2.SetOnCamera(false);
				}
				// When the surface leaves the view, an open inventory mode bar showing seed
				// packets is closed as well.
				Popup_ModeBar_Inventory popup_ModeBar_Inventory = (Popup_ModeBar_Inventory)HUDManager.instance.GetPopupPrefabWithName("ModeBar_Furniture");
				if (popup_ModeBar_Inventory.shown && popup_ModeBar_Inventory.managerOption == "SeedPacket")
				{
					popup_ModeBar_Inventory.Hide();
				}
			}
			if (seasonalTopLevelObject != null && seasonalTopLevelObject.gameObject.activeInHierarchy)
			{
				seasonalTopLevelObject.gameObject.SetActiveRecursively(false);
			}
		}
		// Lava is shown only on quality above Low, and only once the bottom edge reaches y -40 or
		// lower.
		if (lavaObject != null && MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel > PlatformQualityLevel.Low)
		{
			if (viewBottomRight.y <= -40f)
			{
				if (!lavaObject.gameObject.activeInHierarchy)
				{
					lavaObject.gameObject.SetActiveRecursively(true);
				}
			}
			else if (lavaObject.gameObject.activeInHierarchy)
			{
				lavaObject.gameObject.SetActiveRecursively(false);
			}
		}
		if (!gameControlled)
		{
			// Inertia decays by 10% per frame while the player has control; e.g. 0.15 becomes
			// 0.135, then about 0.12.
			velocity *= 0.9f;
		}
	}

	public void TouchRelease()
	{
	}

	public void TouchReset()
	{
		// Clears the two-finger state so the next pinch starts without a previous distance.
		twoFingers = false;
		lastf0f1Dist = null;
	}

	public void TouchUpdate()
	{
		lastWasTwoFingers = twoFingers;
		if (Input.touchCount == 2)
		{
			twoFingers = true;
			PinchUpdate();
		}
		else
		{
			// Any touch count other than two drops the pinch reference, so a later pinch doesn't
			// compare against an old spread.
			twoFingers = false;
			lastf0f1Dist = null;
		}
		// worldUnitsPerPixel is measured at the current distance. The pixel half-width uses integer
		// division.
		Vector2 worldCenter = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth / 2, cam.pixelHeight / 2, parentTransform.position.z * -1f));
		Vector2 worldCorner = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth, cam.pixelHeight, parentTransform.position.z * -1f));
		// Half the visible world width and height, made positive; e.g. a 4-unit half width on a
		// 1024-pixel screen gives about 0.0078 world units per pixel.
		Vector2 halfViewSize = worldCenter - worldCorner;
		halfViewSize.x = Mathf.Abs(halfViewSize.x);
		halfViewSize.y = Mathf.Abs(halfViewSize.y);
		float worldUnitsPerPixel = halfViewSize.x / (float)(cam.pixelWidth / 2);
		for (int i = 0; i < FingerGestures.Instance.MaxFingers; i++)
		{
			FingerGestures.Finger finger = FingerGestures.GetFinger(i);
			FingerGestures.FingerPhase phase = finger.Phase;
			// A single finger that has just landed or is resting stops any remaining inertia.
			if (i == 0 && (phase == FingerGestures.FingerPhase.Stationary || phase == FingerGestures.FingerPhase.Begin) && FingerGestures.Touches.Count == 1)
			{
				velocity = new Vector2(0f, 0f);
			}
			if (phase == FingerGestures.FingerPhase.Moving)
			{
				// The first moving finger sets velocity to its pixel delta, converted to world
				// units and negated so the world follows the finger. Later fingers are not
				// checked.
				Vector2 deltaPosition = finger.DeltaPosition;
				deltaPosition *= worldUnitsPerPixel * -1f;
				velocity = deltaPosition;
				break;
			}
		}
	}
}

/*
 * Routes the first finger's touch each frame to registered Touchable objects, or to the
 * underground camera for panning. Touchables register into named layer defs. LateUpdate walks
 * those defs in list order, skipping any not named in the active touch layer set, and raycasts
 * against each touchable's collider. It then drives press, hold, release and drag callbacks. Once
 * a layer consumes the touch, later layers are skipped. If nothing consumes it and the underground
 * camera exists, panning begins. During a drag or pan the layers are not scanned.
 * InitFromSingleton must run first, because it selects the "Normal" set and builds the layer
 * masks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// unityLayerMask is built from unityLayers in InitFromSingleton and used as the raycast mask for
/// this layer's touchables.
/// </summary>
[Serializable]
public class TouchableLayerDef
{
	public string name;

	public int[] unityLayers;

	[HideInInspector]
	public int unityLayerMask;

	public List<Touchable> touchables = new List<Touchable>();
}

/// <summary>
/// Named list of layer def names that may receive touches while this set is active.
/// </summary>
[Serializable]
public class TouchLayerSet
{
	public string name;

	public string[] layerNames;
}

public class InputManager : MonoSingletonNoCreate<InputManager>
{
	public static int activeLayerMask = 0;

	public Camera hud_Camera;

	public Camera main_Camera;

	public List<TouchLayerSet> touchLayerSets;

	public List<TouchableLayerDef> touchableLayerDefs;

	/// <summary>
	/// Six ArrayLists created at init; only the last one gets an entry, touchableWorld.
	/// </summary>
	public ArrayList[] touchableLayers;

	private int touchableLayerNum = 6;

	public bool blockAllTouches;

	public Touchable touchableWorld;

	private TouchLayerSet activeTouchLayerSet;

	private Vector2 startTouchPos = Vector2.zero;

	/// <summary>
	/// While non-null, LateUpdate skips the layer scan and sends only drag events to this
	/// touchable.
	/// </summary>
	private Touchable draggingTouchable;

	public bool panning;

	/// <summary>
	/// Tells a pan from a tap: a pan that never moved past the threshold ends as a zone
	/// TouchRelease.
	/// </summary>
	private bool panningMoved;

	/// <summary>
	/// The num counter runs across all defs, so only the first layer of the first def assigns the
	/// mask and every later bit is ORed in. For example, unityLayers {8, 9} give
	/// (1&lt;&lt;8)|(1&lt;&lt;9) = 768.
	/// </summary>
	public override void InitFromSingleton()
	{
		this.SetActiveTouchLayerSetWithName("Normal");
		int num = 0;
		
		foreach (TouchableLayerDef current in this.touchableLayerDefs)
		{
			int[] unityLayers = current.unityLayers;
			for (int i = 0; i < unityLayers.Length; i++)
			{
				int bitPosition = unityLayers[i];
				if (num == 0)
				{
					current.unityLayerMask = 1 << bitPosition;
				}
				else
				{
					current.unityLayerMask |= 1 << bitPosition;
				}
				num++;
			}
		}
		
		this.touchableLayers = new ArrayList[this.touchableLayerNum];
		for (num = 0; num < this.touchableLayerNum; num++)
		{
			this.touchableLayers[num] = new ArrayList();
		}
		this.touchableLayers[this.touchableLayerNum - 1].Add(this.touchableWorld);
	}

	/// <summary>
	/// The first set with a matching name wins. An unknown name logs an error and keeps the
	/// previous set.
	/// </summary>
	public void SetActiveTouchLayerSetWithName(string inName)
	{
		foreach (TouchLayerSet current in this.touchLayerSets)
		{
			if (current.name == inName)
			{
				this.activeTouchLayerSet = current;
				return;
			}
		}
		Debug.LogError("InputManager: Can't find touch layer set with name: " + inName);
	}

	public static FingerGestures.FingerPhase GetTouchPhase()
	{
		return FingerGestures.GetFinger(0).Phase;
	}

	/// <summary>
	/// With inHUD, the screen position is converted through the HUD camera at z 0 and returned as a
	/// Vector2, which drops the z value.
	/// </summary>
	public static Vector2 GetTouchPos(bool inHUD = false)
	{
		Vector2 position = FingerGestures.GetFinger(0).Position;
		if (inHUD)
		{
			return MonoSingletonNoCreate<HUDCamera>.instance.myCam.ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
		}
		return position;
	}

	/// <summary>
	/// Returns true only when the finger is in a phase other than Ended or None, and the nearest
	/// hit of a ray from inCam through the finger, limited to inLayerMask, is exactly inCollider. A
	/// nearer collider on a masked layer therefore blocks it. The default mask of -1 covers all
	/// layers.
	/// </summary>
	public static bool TouchedCollider(int inID, Collider inCollider, Camera inCam, int inLayerMask = -1)
	{
		if (FingerGestures.Touches.Count == 0 || inCam == null)
		{
			return false;
		}
		
		FingerGestures.Finger finger = FingerGestures.GetFinger(inID);
		bool result = false;
		
		if (finger.Phase != FingerGestures.FingerPhase.Ended)
		{
			if (finger.Phase != FingerGestures.FingerPhase.None)
			{
				Vector2 position = finger.Position;
				Ray ray = inCam.ScreenPointToRay(position);
				RaycastHit raycastHit;
				if (Physics.Raycast(ray, out raycastHit, float.PositiveInfinity, inLayerMask) && raycastHit.collider == inCollider)
				{
					result = true;
				}
				return result;
			}
		}
		return false;
	}

	public void LateUpdate()
	{
		// Escape is checked before blockAllTouches, so it quits even while touches are blocked.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		
		if (this.blockAllTouches)
		{
			return;
		}
		
		// Distance in finger-position units that separates a drag or pan from a tap.
		float dragThreshold = 50f;
		FingerGestures.Finger finger = FingerGestures.GetFinger(0);
		FingerGestures.FingerPhase phase = finger.Phase;
		
		if (phase == FingerGestures.FingerPhase.Begin)
		{
			// The press point is recorded at Begin; the panning threshold below measures from it.
			this.startTouchPos = finger.Position;
		}
		
		Vector2 position = finger.Position;
		
		if (this.draggingTouchable == null && !this.panning && phase != FingerGestures.FingerPhase.None)
		{
			IEnumerator enumerator = this.touchableLayerDefs.GetEnumerator();
			bool touchConsumed = false;
			
			while (enumerator.MoveNext())
			{
				TouchableLayerDef touchableLayerDef = (TouchableLayerDef)enumerator.Current;
				bool layerInActiveSet = false;
				string[] layerNames = this.activeTouchLayerSet.layerNames;
				
				for (int i = 0; i < layerNames.Length; i++)
				{
					string layerName = layerNames[i];
					if (touchableLayerDef.name == layerName)
					{
						layerInActiveSet = true;
					}
				}
				
				if (layerInActiveSet)
				{
					// A consumed touch stops any later layers. Within a layer the breaks end the
					// scan, but a hold sets touchConsumed without breaking, so later touchables in
					// that layer still run.
					if (touchConsumed)
					{
						break;
					}
					// Iterates over a copy, so callbacks that register or unregister touchables do
					// not change the list being enumerated, which would throw.
					List<Touchable> list = new List<Touchable>(touchableLayerDef.touchables);
					
					foreach (Touchable current in list)
					{
						// Camera choice: the touchable's own camera first, then the HUD camera for
						// HUD touchables, otherwise the underground camera.
						Camera camera = current.touchCam;
						
						if (camera == null)
						{
							if (current.touchUsingHUDCamera)
							{
								camera = this.hud_Camera;
							}
							else
							{
								camera = MonoSingletonNoCreate<Camera_Underground>.instance.cam;
							}
						}
						
						// A touchable already down keeps getting events even after the finger
						// leaves its collider; one that isn't down needs a raycast hit on its
						// layer's mask.
						if ((this.draggingTouchable == null && current.isDown) || (this.draggingTouchable == null && !current.isDown && FingerGestures.Touches.Count != 0 && InputManager.TouchedCollider(0, current.GetComponent<Collider>(), camera, touchableLayerDef.unityLayerMask)))
						{
							if (!current.isDown && phase == FingerGestures.FingerPhase.Begin)
							{
								current.isDown = true;
								current.downTime = 0f;
								current.startTouchPos = position;
								current.TouchPress();
								touchConsumed = true;
								break;
							}
							
							if (current.isDown)
							{
								if (phase == FingerGestures.FingerPhase.Ended)
								{
									current.isDown = false;
									current.TouchRelease();
									touchConsumed = true;
									break;
								}
								
								// Drag start rules. With timeBeforeDrag 0, moving at least 50 from
								// the press point starts a drag. With timeBeforeDrag > 0, holding
								// that long while staying within 50 starts one, for example
								// timeBeforeDrag 0.5, downTime 0.6 and moved 20.
								if (current.draggable && ((current.timeBeforeDrag == 0f && Vector2.Distance(current.startTouchPos, position) >= dragThreshold) || (current.timeBeforeDrag > 0f && current.downTime >= current.timeBeforeDrag && Vector2.Distance(current.startTouchPos, position) < dragThreshold)))
								{
									
									this.draggingTouchable = current;
									current.isBeingDragged = true;
									current.TouchDragStart();
									touchConsumed = true;
									break;
								}
								
								// For a timed drag, moving 5 or more before the time is up cancels
								// the press without calling TouchRelease.
								if (current.draggable && current.timeBeforeDrag > 0f && Vector2.Distance(current.startTouchPos, position) >= 5f && current.downTime < current.timeBeforeDrag)
								{
									current.isDown = false;
									touchConsumed = true;
								}
								else if (current.passThroughToWorldOnDrag && Vector2.Distance(current.startTouchPos, position) >= dragThreshold)
								{
									current.isDown = false;
									touchConsumed = true;
									break;
								}
								
								// downTime adds the frame time in seconds for each held frame; the
								// timed drag rule above reads it.
								current.downTime += Time.deltaTime;
								current.TouchHold();
								touchConsumed = true;
							}
						}
						else if (current.isDown)
						{
							current.isDown = false;
						}
					}
				}
			}
			
			// A finger that no touchable consumed starts a pan, but only when the underground
			// camera exists.
			if (MonoSingletonNoCreate<Camera_Underground>.instance != null && !touchConsumed && FingerGestures.Touches.Count != 0)
			{
				this.panning = true;
				this.panningMoved = false;
			}
		}
		else
		{
			if (this.draggingTouchable != null)
			{
				// On Ended the drag is released at the final finger position and cleared;
				// otherwise TouchDrag is called every frame.
				if (phase == FingerGestures.FingerPhase.Ended)
				{
					this.draggingTouchable.TouchDragRelease(finger.Position);
					this.draggingTouchable.isDown = false;
					this.draggingTouchable = null;
				}
				else
				{
					this.draggingTouchable.TouchDrag();
				}
			}
		}
		
		// Panning runs only with an initialised underground camera. Lifting all fingers ends the
		// pan, and a pan that never moved counts as a tap on the zone. Once the finger is Moving
		// 50 or more from startTouchPos, the camera gets TouchUpdate every frame. When not
		// panning, the camera is reset every frame.
		if (!MonoSingletonNoCreate<Camera_Underground>.NullOrNotInitted())
		{
			if (this.panning)
			{
				if (FingerGestures.Touches.Count == 0)
				{
					this.panning = false;
					if (!this.panningMoved)
					{
						Zone.instance.TouchRelease();
					}
				}
				else
				{
					if (InputManager.GetTouchPhase() == FingerGestures.FingerPhase.Moving && Vector2.Distance(this.startTouchPos, position) >= dragThreshold)
					{
						this.panningMoved = true;
					}
					
					if (this.panningMoved)
					{
						MonoSingletonNoCreate<Camera_Underground>.instance.TouchUpdate();
					}
				}
			}
			else
			{
				MonoSingletonNoCreate<Camera_Underground>.instance.TouchReset();
			}
		}
	}

	/// <summary>
	/// Linear search that returns the first def with a matching name, or null.
	/// </summary>
	public TouchableLayerDef GetTouchableLayerDef(string inName)
	{
		foreach (TouchableLayerDef current in this.touchableLayerDefs)
		{
			if (current.name == inName)
			{
				return current;
			}
		}
		return null;
	}

	/// <summary>
	/// An unknown layer name is ignored silently. Registering the same touchable twice adds two
	/// entries, so it is processed twice per frame.
	/// </summary>
	public void RegisterTouchable(string inLayerName, Touchable inTouchable)
	{
		TouchableLayerDef touchableLayerDef = this.GetTouchableLayerDef(inLayerName);
		if (touchableLayerDef != null)
		{
			touchableLayerDef.touchables.Add(inTouchable);
		}
	}

	/// <summary>
	/// Removes only the first matching entry. An unknown layer name logs an error instead.
	/// </summary>
	public void UnregisterTouchable(string inLayerName, Touchable inTouchable)
	{
		TouchableLayerDef touchableLayerDef = this.GetTouchableLayerDef(inLayerName);
		if (touchableLayerDef != null)
		{
			touchableLayerDef.touchables.Remove(inTouchable);
		}
		else
		{
			Debug.LogError("Failed unregister touchable " + inLayerName + ":" + inTouchable.gameObject.name);
		}
	}
}

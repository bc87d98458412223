using UnityEngine;

/// <summary>
/// Base of every touch target. A touchable registers on a named touch layer of the InputManager,
/// which raycasts finger 0 against the registered colliders and calls the handlers below.
/// </summary>
public class Touchable : MonoBehaviour
{
	public bool draggable = false;

	/// <summary>
	/// Seconds the finger must be held before a drag starts; 0 starts a drag on movement alone.
	/// </summary>
	public float timeBeforeDrag = 0f;

	/// <summary>
	/// A finger that moves away while down lets the touch go to the world (camera panning).
	/// </summary>
	public bool passThroughToWorldOnDrag = false;

	/// <summary>
	/// Camera used for the raycast; when null the HUD or the underground camera is used.
	/// </summary>
	public Camera touchCam;

	public bool touchUsingHUDCamera = true;

	public string usesTouchLayerName = "HUD";

	public TouchableType touchableType = TouchableType.None;

	[HideInInspector]
	public bool isDown = false;

	[HideInInspector]
	public bool isBeingDragged = false;

	[HideInInspector]
	public float downTime = 0f;

	[HideInInspector]
	public Vector2 startTouchPos = Vector2.zero;

	private string registeredLayerName = null;

	public virtual void Start()
	{
	}

	public virtual void OnDestroy()
	{
		TouchUnregister();
	}

	/// <summary>
	/// Registers once per layer; registering on another layer moves the touchable there.
	/// </summary>
	public void TouchRegister(string inLayerName)
	{
		if (registeredLayerName == inLayerName)
		{
			return;
		}

		TouchUnregister();
		MonoSingletonNoCreate<InputManager>.instance.RegisterTouchable(inLayerName, this);
		registeredLayerName = inLayerName;
	}

	public void TouchUnregister()
	{
		isDown = false;

		if (registeredLayerName == null)
		{
			return;
		}

		if (!MonoSingletonNoCreate<InputManager>.NullOrNotInitted())
		{
			MonoSingletonNoCreate<InputManager>.instance.UnregisterTouchable(registeredLayerName, this);
		}
		registeredLayerName = null;
	}

	public void TouchUnregisterAndDespawn(string inPoolName)
	{
		TouchUnregister();
		PoolManager.Pools[inPoolName].Despawn(transform);
	}

	public void TouchUnregisterAndDestroy()
	{
		TouchUnregister();
		Destroy(gameObject);
	}

	public Vector2 GetTouchPos(bool inHUD = false)
	{
		return InputManager.GetTouchPos(inHUD);
	}

	// Handlers; the bool ones return true when they used the touch.
	public virtual bool TouchPress()
	{
		return false;
	}

	public virtual bool TouchRelease()
	{
		return false;
	}

	public virtual void TouchHold()
	{
	}

	public virtual void TouchDragStart()
	{
	}

	public virtual void TouchDrag()
	{
	}

	public virtual void TouchDragRelease(Vector2 inPos)
	{
	}
}

/*
 * Keeps an edge-of-screen tag for an object that is above or below the underground camera's view.
 * Awake creates the tag from the prefab as a hidden child and points its HarvestNotifyButton at
 * this object. LateUpdate projects a point above the object into the viewport, pins the tag to the
 * top or bottom screen edge through the HUD camera and rotates its group to match that edge. It
 * hides the tag when the point is back within the vertical range of the view.
 */
using UnityEngine;

public class OffscreenTag : MonoBehaviour 
{
	public GameObject spriteTagPrefab;
	/// <summary>
	/// World-space lift above the object; this offset point is what gets projected and tracked.
	/// </summary>
	Vector3 offset = new Vector3(0, 2, 0);
	
	GameObject spriteTagInst;
	HarvestNotifyButton harvestNotifyButton;
	bool isOnCamera = true;
	
	public float tagClipPadding = .1f; //How much to clip the position of the icon.
	/// <summary>
	/// Last rotation applied to the tag's group; -1 means none yet, so the first off-screen frame
	/// always sets one.
	/// </summary>
	float lastEulerAngle = -1f;
	Vector2 lastViewportPoint;
	
	Vector3 offsetPosition;
	Transform trans;
	
	void Awake()
	{
		trans = this.transform; //cache for optimization
		if(spriteTagPrefab != null)
		{
			spriteTagInst = Instantiate(spriteTagPrefab) as GameObject;
			spriteTagInst.transform.parent = transform;
			spriteTagInst.SetActive(false);
			
			harvestNotifyButton = spriteTagInst.GetComponent<HarvestNotifyButton>();
			harvestNotifyButton.target = this.transform;
		}
	}
	
	void OnDisable()
	{
		if (spriteTagInst != null)
			spriteTagInst.SetActive(false);
	}
	
	void LateUpdate()
	{
		if (MonoSingletonNoCreate<Camera_Underground>.NullOrNotInitted())
		{
			return;
		}

		Camera cam = MonoSingletonNoCreate<Camera_Underground>.instance.cam;
		
		if(cam == null) return;
		
		offsetPosition = trans.position;
		offsetPosition.x += offset.x;
		offsetPosition.y += offset.y;
		offsetPosition.z += offset.z;
		
		Vector2 _viewportPoint = cam.WorldToViewportPoint(offsetPosition);
		
		// Drop out if the position is the same.
		if(_viewportPoint.x == lastViewportPoint.x && 
		   _viewportPoint.y == lastViewportPoint.y)
		{
			return;
		} 
		else
		{
			lastViewportPoint.x = _viewportPoint.x;
			lastViewportPoint.y = _viewportPoint.y;
		}
		
		if(_viewportPoint.x >= -0.1f && _viewportPoint.x <= 1.1f) 
		{
			isOnCamera = true;	
		}
		else 
		{
			isOnCamera = false;	
		}
		
		if (spriteTagInst != null)
		{
			// Only a point past the top or bottom edge shows the tag; for example viewport (0.05,
			// -0.3) with padding 0.1 becomes (0.1, 0), a bottom-edge tag turned 180 degrees with
			// its icon offset flipped downward.
			if(_viewportPoint.y <= 0 || _viewportPoint.y >= 1)
			{	
				_viewportPoint.x = Mathf.Clamp(_viewportPoint.x, tagClipPadding, 1-tagClipPadding);
				_viewportPoint.y = Mathf.Clamp(_viewportPoint.y, 0, 1);
				
				Vector3 _startPos = harvestNotifyButton.iconStartPos;
				bool reinstantiatePos = false;
				
				// Rotation, icon offset and collider are rewritten only when the edge changes,
				// which lastEulerAngle tracks.
				if(_viewportPoint.y <= 0 && lastEulerAngle != 180)
				{
					lastEulerAngle = 180;
					harvestNotifyButton.rotateGroup.eulerAngles = new Vector3(0,0,lastEulerAngle);
					_startPos.y *= -1;
					reinstantiatePos = true;
				}
				else if(_viewportPoint.y >= 1 && lastEulerAngle != 0)
				{
					lastEulerAngle = 0;
					harvestNotifyButton.rotateGroup.eulerAngles = new Vector3(0,0,lastEulerAngle);
					reinstantiatePos = true;
				}
				else if(_viewportPoint.x <= 0 && lastEulerAngle != 90)
				{
					lastEulerAngle = 90;
					harvestNotifyButton.rotateGroup.eulerAngles = new Vector3(0,0,lastEulerAngle);
					reinstantiatePos = true;
				}
				else if(_viewportPoint.x >= 1 && lastEulerAngle != -90)
				{
					lastEulerAngle = -90;
					harvestNotifyButton.rotateGroup.eulerAngles = new Vector3(0,0,lastEulerAngle);
					reinstantiatePos = true;
				}
				
				
				if(reinstantiatePos)
				{
					harvestNotifyButton.icon.transform.localPosition = _startPos;
					
					//update the harvest button collider
					BoxCollider bc = (BoxCollider)harvestNotifyButton.GetComponent<Collider>();
					// The collider centre follows the icon offset so the tap area stays on the
					// icon after it flips.
					bc.center = new Vector3(0, _startPos.y, 0);
				}
				
				spriteTagInst.SetActive(true);

				var hudCam = MonoSingletonNoCreate<HUDCamera>.instance.camera;
                // The clamped viewport point is mapped through the HUD camera into world space and
                // flattened to z 0.
                Vector3 worldPos = hudCam.ViewportToWorldPoint(new Vector3(_viewportPoint.x, _viewportPoint.y, 0));
                worldPos.z = 0;
                spriteTagInst.transform.position = worldPos;
			}
			else
			{
				spriteTagInst.SetActive(false);
			}
		}
	}
}

/*
 * Lets the player drag a seed packet onto a clear garden patch. During the drag, TouchDrag
 * raycasts down for a clear PlantPatch and highlights it. Over anything else, it lifts the packet
 * toward the camera and shows a reject icon. TTUpdate, registered as a per-frame callback, keeps a
 * HUD sprite on the packet. Releasing over a valid patch charges gems or stars, puts the patch
 * into FallingSeeds, plays the pour, and plants the seed a second later. A release elsewhere only
 * drops the sprite.
 */
using System;
using UnityEngine;
using System.Collections;

public class SeedPacket : DragObject
{
    public GameObject dragFX;
    public GameObject dragMesh;
    public GameObject plantMesh;
    public GameObject plantSprite;
    /// <summary>
    /// True when the drag starts inside the camera's drag border. Border scrolling stays off until
    /// the touch has left the border once.
    /// </summary>
    bool startedInDragBorder = false;

    [HideInInspector]
    public GameObject nPlantMesh;

    [HideInInspector]
    public GameObject nPlantSprite;

    [HideInInspector]
    public GameObject nDragMesh;
	
	bool modeBarOpen;
	Vector3 lastGoodDragPosition;

    /// <summary>
    /// Set afresh on every TouchDrag. TouchDragRelease plants only into this patch, and a null
    /// value means the drop fails.
    /// </summary>
    PlantPatch validPatch;
    PlantPatch lastHighlightPatch;

    /// <summary>
    /// zDepth is the z the packet sits at while dragging over the world. Over an invalid spot it
    /// moves to -liftZOffset instead.
    /// </summary>
    private float zDepth = 3.0f;
    private float liftZOffset = 3.0f;

    public override void Start()
    {
        base.Start();
        nPlantSprite = (GameObject)GameObject.Instantiate(plantSprite);
        nPlantSprite.transform.position = Vector3.zero;

        TextureLoader quadLoader = nPlantSprite.transform.Find("QuadIcon").GetComponent<TextureLoader>();
		
		if (quadLoader != null)
		{	
			quadLoader.SetTextureAndReload(itemDef.iconName);
		}

        touchableType = TouchableType.SeedPacket;

        AudioManager.PlaySound("bv_seedsSelect", transform.position);

        // This callback must be removed again. DelayedDestroySprite and a failed release each do
        // so.
        IntervalControl.registerFrameCallBack(new System.Action<float>(TTUpdate), 0); 
    }

    private void TTUpdate(float deltaTime)
    {
        if (nPlantSprite != null)
        {
            // The sprite follows the packet's HUD position at z -5 and copies its rotation and
            // scale.
            Vector2 msPos = PlatformManager.instance.WorldToHUDPoint(transform.position, Vector2.zero);
            Vector3 spritePos = new Vector3(msPos.x, msPos.y, -5.0f);

            nPlantSprite.transform.position = spritePos;
            nPlantSprite.transform.rotation = this.transform.rotation;
            nPlantSprite.transform.localScale = this.transform.localScale;
        }
    }

    public override void TouchDragStart()
    {
        // The mode bar is hidden for the drag only if it was shown. TouchDragRelease checks its
        // shown flag again before calling DragShow.
        Popup_ModeBar_Inventory iPopup = (Popup_ModeBar_Inventory)HUDManager.instance.GetPopupPrefabWithName("ModeBar_Furniture");
		modeBarOpen = iPopup.shown;
		if (modeBarOpen)
		{
			iPopup.DragHide();
		}
        lastGoodDragPosition = this.transform.position;
        this.transform.rotation = Quaternion.Euler(0, 0, 0);
        startedInDragBorder = false;

        Vector2 objPos = this.GetTouchPos();

        if (Camera_Underground.instance.IsInDragBorder(objPos))
        {
            startedInDragBorder = true;
        }
    }
	
	/// <summary>
	/// The ray starts 10 above the packet and runs 13 down, reaching 3 below it. Only the first hit
	/// counts, and only a PlantPatch in Clear is returned. Anything else gives null.
	/// </summary>
	public PlantPatch GetBelowPatch()
	{
		RaycastHit hit = new RaycastHit();
        Vector3 dragPoint = transform.position + new Vector3(0, 10f, 0);
        
		if (Physics.Raycast(dragPoint, Vector3.up * -1f, out hit, 13f))
		{
			PlantPatch patch = hit.transform.gameObject.GetComponent<PlantPatch>();
			if (patch != null)
			{
				if (patch.state == PlantPatchCurrentState.Clear)
				{
					return patch;
				}
			}
		}
		
		return null;
	}

    public override void TouchDrag()
    {
        Vector2 objPos = this.GetTouchPos();

        if (startedInDragBorder == false)
        {
            Camera_Underground.instance.ProcessBorderDrag(objPos);
        }
        else
        {
            if (Camera_Underground.instance.IsInDragBorder(objPos) == false)
            {
                startedInDragBorder = false;
            }
        }

        Camera cam = Camera_Underground.instance.cam;
        Vector3 worldPos = cam.ScreenToWorldPoint(new Vector3(objPos.x, objPos.y, cam.transform.position.z*-1 + zDepth));
		
        validPatch = null;

		this.transform.position = new Vector3(worldPos.x, worldPos.y, zDepth);

        // Patches are searched for only while the touch's world y is above -1. Below that the drop
        // stays invalid.
        if (worldPos.y > -1)
        {
            validPatch = GetBelowPatch();
        }

        // Switching to another patch, or to none, removes the old highlight before the new one is
        // added.
        if (lastHighlightPatch != null && lastHighlightPatch != validPatch)
        {
            lastHighlightPatch.UnHighlight();
        }
			
		if (validPatch != null)
		{
            HUDManager.instance.globalIconRejectDrag.active = false;
            this.transform.position = new Vector3(worldPos.x, worldPos.y, zDepth);
            validPatch.Highlight();
            lastHighlightPatch = validPatch;
		}
		else 
		{
            TTUpdate(0);
            // Recomputes the world point at the lifted depth so the packet stays under the finger
            // after moving to z -liftZOffset.
            worldPos = cam.ScreenToWorldPoint(new Vector3(objPos.x, objPos.y, cam.transform.position.z * -1 - liftZOffset));
            this.transform.position = new Vector3(worldPos.x, worldPos.y, -liftZOffset);
            HUDManager.instance.globalIconRejectDrag.active = true;

            Vector2 pos = (Vector2)cam.WorldToScreenPoint(transform.position);
            // Places the reject icon 40 pixels above the packet's screen point, mapped into the
            // HUD camera.
            Vector3 offset = new Vector3(0, 40, -10.0f);
            HUDManager.instance.globalIconRejectDrag.transform.position = MonoSingletonNoCreate<HUDCamera>.instance.camera.ScreenToWorldPoint(
                new Vector3(pos.x, pos.y, -HUDCamera.instance.camera.transform.position.z) + offset);
		}
    }

    /// <summary>
    /// Keeps the sprite visible for 3 seconds of the drop animation before removing it and its
    /// frame callback.
    /// </summary>
    public IEnumerator DelayedDestroySprite()
    {
        yield return new WaitForSeconds(3f);
        Destroy(nPlantSprite);
        nPlantSprite = null;
        IntervalControl.removeFrameCallBack(new System.Action<float>(TTUpdate)); 
    }

    /// <summary>
    /// Waits 1 second so the pour plays before the plant appears. By then the patch is in
    /// FallingSeeds, which PlantSeed accepts.
    /// </summary>
    public IEnumerator DelayedPlantSeed(PlantPatch inPatch)
    {
        yield return new WaitForSeconds(1f);

        // Handle quest restrictions
        foreach (PlayerQuestDef currentQuestDef in QuestData.instance.playerQuestDefs)
        {
			if (currentQuestDef.isPlantVeggies >= 1)
            {
				QuestData.instance.IncrementQuestWithID(currentQuestDef.questID, 1);
            }
        }
		if (itemDef.seedPlantQuest != "-1")
		{
			QuestData.instance.IncrementQuestWithID(itemDef.seedPlantQuest, 1);
		}

        // The planted item is the definition named by seedPacketPlantID, not the packet's own
        // definition.
        inPatch.PlantSeed(ItemData.instance.GetItemDefWithDefID(itemDef.seedPacketPlantID).defID);
        CountData.instance.IncrementCount(itemDef.defID, CountType.PlantPlanted, 1);
    }

    public override void TouchDragRelease(Vector2 inPos)
    {
        HUDManager.instance.globalIconRejectDrag.active = false;

		Camera cam = Camera_Underground.instance.cam;
        Vector3 worldPos = cam.ScreenToWorldPoint(new Vector3(inPos.x, inPos.y, cam.transform.position.z * -1 + zDepth));

        this.transform.position = new Vector3(worldPos.x, worldPos.y, zDepth);

        if(validPatch != null)
        {
            // The gem cost wins: a packet with both costs charges only gems.
            if (itemDef.storeCost > 0)
            {
                PlayerData.instance.SubtractGemsWithText(itemDef.storeCost, validPatch.transform.position);

                LoggingControl.logCurrencyAction(LogCurrencyType.Gems, -itemDef.storeCost, PlayerData.instance.gems, LogCurrencySourceType.Store, LogCurrencySourceId.Seed, itemDef.defID);
            }
            else if (itemDef.storeStarCost > 0)
            {
                PlayerData.instance.SubtractStars(itemDef.storeStarCost);
                LoggingControl.logCurrencyAction(LogCurrencyType.Stars, -itemDef.storeStarCost, PlayerData.instance.stars, LogCurrencySourceType.Store, LogCurrencySourceId.Seed, itemDef.defID);
            }
            
            validPatch.UnHighlight();
            // Moves the patch to FallingSeeds at once, so GetBelowPatch no longer treats it as a
            // valid target.
            validPatch.PrepareForSeeds(); 
            wasReleasedFromInventory = true;
            // Drop Fanfare

            AudioManager.PlaySound("bv_seedsShake", transform.position, 0.5f);
            iTweenEvent.GetEvent(gameObject, "Event1").Play();
            iTweenEvent.GetEvent(gameObject, "Event2").Play();
            iTweenEvent.GetEvent(gameObject, "Event3").Play();
            AudioManager.PlaySound("bv_seedsPour", 0.5f);
            MonoSingleton<FXManager>.instance.CreateDroppedEffect("SeedFall", 0.5f, 0f, 3f, transform.position, Quaternion.identity);

            StartCoroutine(DelayedDestroySprite());
            StartCoroutine(DelayedPlantSeed(validPatch));

            // The packet outlives both coroutines (1 and 3 seconds), so they finish before it is
            // destroyed at 7 seconds.
            Destroy(this.gameObject, 7f);
        }
        else
        {
            // Destroy seed sprite
            Destroy(nPlantSprite);
            // On a failed drop the sprite and its callback are removed immediately. The packet
            // itself is not destroyed here.
            IntervalControl.removeFrameCallBack(new System.Action<float>(TTUpdate)); 
        }

		Popup_ModeBar_Inventory iPopup = (Popup_ModeBar_Inventory)HUDManager.instance.GetPopupPrefabWithName("ModeBar_Furniture");
		modeBarOpen = iPopup.shown;
		if (modeBarOpen)
		{
			iPopup.DragShow();
		}
    }
}

/*
 * Shows the furniture selected in Zone, with one row per bunny using it and, for non-producers, a
 * gem-collect area. Show caches the Furniture, builds the rows and registers TTUpdate as a frame
 * callback. TTUpdate rebuilds the rows when the interacting count changes and otherwise only
 * refreshes them, until Hide removes the callback. Collect moves the stored whole gems to the
 * player.
 */
using UnityEngine;
using System.Collections.Generic;

public class Popup_Furniture_Interacting : Popup
{
	public TextMesh labelAmount;
    public Furniture selectedFurniture;
    /// <summary>
    /// Last count returned by InteractCount; TTUpdate compares against it to choose between a
    /// rebuild and a plain refresh.
    /// </summary>
    public int interactingBunnyCount = 0;
	
	public GameObject prefabBunnyUI;
    public float bunnyUIHeight = 135f;
    public float bottomUIHeight = 50f;
    public Transform groupBunnyUIList;
	public Transform groupTitleLabel;
    public GameObject groupGemEarning;
	
    public List<Button_BunnyInteractItem> bunnyUIList = new List<Button_BunnyInteractItem>();
	
	public Button buttonCollect;
	
    public override void ButtonRelease(string inAction){
        switch (inAction) {
		    case "ReturnToInventory":
                Zone.instance.selectedFurniture.GetComponent<Furniture>().ReturnToInventory();
				break;
            case "Collect":
				// Update values so instant update
				int currentGems = (int)selectedFurniture.currentGems;
				PlayerData.instance.AddGems(currentGems, true);
                // Until the gem-collect tutorial is complete, collecting also completes the
                // TUT_GEM_COLLECT quest.
                if (!MonoSingleton<TutorialManager>.instance.IsGemCollectTutorialComplete()) {
                    // Complete the quest that tracks collecting gems from gem lodes
                    MonoSingleton<QuestData>.instance.GetQuestDefWithDefID(QuestDefIds.TUT_GEM_COLLECT).CompleteQuest();
                }
				selectedFurniture.currentGems -= currentGems;
				UpdateUI();
				
				// Cosmetic Gem animation
                Vector2 buttonPos = (Vector2)MonoSingletonNoCreate<HUDCamera>.instance.camera.WorldToScreenPoint(this.buttonCollect.transform.position);
                Vector3 newPos = MonoSingletonNoCreate<Camera_Underground>.instance.cam.ScreenToWorldPoint(new Vector3(buttonPos.x, buttonPos.y, -MonoSingletonNoCreate<Camera_Underground>.instance.cam.transform.position.z));
				MonoSingleton<FXManager>.instance.CreateDroppedEffect("Coin_Explode", commonScale:3f, targetPosition:newPos);
				// Logs the gems gained together with the player's new gem total and the
				// furniture's definition id.
				LoggingControl.logCurrencyAction( LogCurrencyType.Gems, currentGems, PlayerData.instance.gems, LogCurrencySourceType.GemLode, LogCurrencySourceId.None, selectedFurniture.itemDef.defID );
				break;
        }
        base.ButtonRelease(inAction);
    }

    public override void Start () {
	}
    
    public void RearrangePopup() {
        // A furniture with positive energy gain per minute counts as a producer: it hides the
        // gem-earning group and adds no bottom height.
        bool isProducer = selectedFurniture.itemDef.furnitureEnergyGainedPerMinute > 0f;
        if (isProducer) {
            groupGemEarning.SetActiveRecursively(false);
        } else {
            groupGemEarning.SetActiveRecursively(true);
        }

        // Every existing row is destroyed and the list cleared, so each call rebuilds the rows
        // from scratch.
        foreach (Button_BunnyInteractItem bunnyInteractButton in bunnyUIList) {
            Destroy(bunnyInteractButton.gameObject);
        }
        bunnyUIList.Clear();

        // If more bunnies are interacting, we should recreate the object (shifting up is a pain)
        int buttonIndex = 0;
        // Rows are added only for nodes marked in use that also hold a bunny. Each row is placed
        // bunnyUIHeight lower than the last, at z -1, and stores its node index.
        for (int i = 0; i < selectedFurniture.interactNodesBeingUsed.Length; i++) {
            if (selectedFurniture.interactNodesBeingUsed[i]) {
                FSMBunny bunny = selectedFurniture.interactNodes[i].currentInteractingBunny;
                if (bunny != null) {
                    GameObject go = (GameObject)GameObject.Instantiate(prefabBunnyUI);
                    go.SetActiveRecursively(true);
                    go.transform.parent = groupBunnyUIList;
                    Button_BunnyInteractItem bunnyInteractButton = go.GetComponent<Button_BunnyInteractItem>();
					bunnyInteractButton.parentPopup = this;
                    bunnyInteractButton.bunnyInteractNodeID = i;
                    bunnyInteractButton.bunnyFSM = bunny;
                    bunnyInteractButton.UpdateUI();
                    bunnyUIList.Add(bunnyInteractButton);
                    go.transform.localPosition = new Vector3(0, -buttonIndex * bunnyUIHeight, -1);
                    buttonIndex++;
                }
            }
        }
        
        // Shift popup up half the height of things added
        float oldHeight = spriteBubble.height;
        // Height is interactingBunnyCount + 1 rows plus bottomUIHeight for non-producers, then
        // doubled: 2 bunnies on a non-producer give (3 × 135 + 50) × 2 = 910. The count comes from
        // InteractCount, not from the number of rows built.
        spriteBubble.height = (interactingBunnyCount + 1) * bunnyUIHeight + (isProducer? 0 : bottomUIHeight);
        spriteBubble.height *= 2;
        // Moves the bubble up by a quarter of the height change, then places the title a quarter
        // of the new height above the bubble's centre, less 30.
        spriteBubble.transform.position = new Vector3(spriteBubble.transform.position.x, spriteBubble.transform.position.y + ((spriteBubble.height - oldHeight) / 2 / 2), spriteBubble.transform.position.z);
        groupTitleLabel.transform.position = new Vector3(spriteBubble.transform.position.x, spriteBubble.transform.position.y + (spriteBubble.height / 2 / 2) - 30f, titleLabel.transform.position.z);
        
        // The row list starts at the title's height.
        groupBunnyUIList.position = new Vector3(groupBunnyUIList.position.x, groupTitleLabel.transform.position.y, groupBunnyUIList.position.z);
    }
	
	public override void UpdateUI(){
        // Returns early when nothing is selected in Zone, although the labels below read the
        // cached selectedFurniture.
        if(Zone.instance.selectedFurniture == null){
            return  ;
        }

        // Reset the label for the amount currently held
        labelAmount.text = ((int)selectedFurniture.currentGems) + "/" + selectedFurniture.itemDef.furnitureGemsMax;

        // Update each bunny
        foreach (Button_BunnyInteractItem bunnyInteractButton in bunnyUIList) {
            bunnyInteractButton.UpdateUI();
        }

        // Collect is enabled only from 1 gem, matching the whole-gem truncation in Collect.
        if (selectedFurniture.currentGems >= 1) {
            buttonCollect.Enable(false);
        } else {
            buttonCollect.Disable(false);
        }
    }
	
    void TTUpdate(float deltaTime) {
        if (selectedFurniture == null) {
            return;
        }
        // If changed, we need to rearrange UI
        if (selectedFurniture.InteractCount() != interactingBunnyCount) {
            interactingBunnyCount = selectedFurniture.InteractCount();
            RearrangePopup();
        } else {
            UpdateUI();
        }
    }

	public override void Show(){
        if(Zone.instance.selectedFurniture == null){
            return ;
        }
        base.Show();

        selectedFurniture = Zone.instance.selectedFurniture.GetComponent<Furniture>();
        interactingBunnyCount = this.selectedFurniture.InteractCount();
        RearrangePopup();
		UpdateUI();
        // Registered on each successful Show; Hide removes it.
        IntervalControl.registerFrameCallBack(TTUpdate, 10);
	}
	
	public override void Hide(){
		IntervalControl.removeFrameCallBack(TTUpdate);
		base.Hide();
	}
}

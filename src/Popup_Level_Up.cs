/*
 * Shows the level-up reward popup for levelNum and animates its rewards into a scroller. Show
 * awards the level's stars, locks scrolling and calls RefreshLevelUpButtons, which destroys
 * earlier scroller buttons, compares this level's definition with the previous one to build one
 * item button per new reward, and queues them in addButtonList before starting AddButtons. That
 * coroutine shows a star button, then takes queued buttons one at a time, holds each in
 * groupTempItems during its sound and delay, and moves it into the scroller, re-enabling dragging
 * at the end. Exit_Popup destroys held or queued buttons and stops the coroutine.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using System.Collections;

public class Popup_Level_Up : Popup{
	public int levelNum;
	public int addExperience;
	
	public Transform	groupTempItems;	
	public GameObject	buttonTemplate;
	public GameObject   buttonStarTemplate;
	public Rubberband_Scroller scroller;
	
	public TextMesh 	labelLevelNumber;
	
	public GameObject animSlateFade;
	
	public Button closeButton;
	
	public List<string> congratulationsList = new List<string>();

	public override void Start(){
		base.Start ();
	}

	override public void Show(){
		base.Show ();
		
		Popup storePopup = HUDManager.instance.GetPopupPrefabWithName("Store_Buy_Item");
		if(storePopup.shown) { 
		// There's a bug in the level up code refresh where the buyitem residual GUI
			//isn't being cleared properly due to the hide flow for it
			storePopup.Hide();
		}
		
		
		MonoSingletonNoCreate<AudioManager>.instance.SetMusicDuckTime(5.0f); 
		PlayerData.instance.AddStars(PlayerData.instance.levelDefs[levelNum].giveStars,true,2.0f);
		
		
		// Dragging stays off until AddButtons has moved every reward into the scroller.
		scroller.draggable = false;
		
		RefreshLevelUpButtons();
		
		labelLevelNumber.text = levelNum.ToString();

		// Random.Range with integers excludes the upper bound, so the index runs from 0 to
		// Count-1; the list must hold at least one key.
		titleLabel.text = LocalizationData.GetString(congratulationsList[UnityEngine.Random.Range(0,congratulationsList.Count)]);
		
		UpdateUI();
	}
	
	public override void Exit_Popup(){
		// Children are copied to a separate list first so destroying them does not change the
		// collection being iterated.
		List<Transform> removeList = new List<Transform>();
		foreach(Transform child in groupTempItems){
			removeList.Add(child);
		}
		foreach(Transform childButton in removeList){
			Button_RubberBandBase button = childButton.GetComponent<Button_RubberBandBase>();
			if(button != null){
				button.TouchUnregisterAndDestroy();
			}
		}
		
		// Buttons still waiting in the queue are not under groupTempItems yet, so they are
		// destroyed here separately.
		foreach(GameObject childObj in addButtonList){
			Button_RubberBandBase button = childObj.GetComponent<Button_RubberBandBase>();
			if(button != null){
				button.TouchUnregisterAndDestroy();
			}
		}
		addButtonList.Clear ();
		
		// Stopping coroutines halts AddButtons part-way, so no queued button is moved into the
		// scroller after exit.
		StopAllCoroutines();
		
		Popup_Quest_Items questPopup = (Popup_Quest_Items)HUDManager.instance.GetPopupPrefabWithName("Quest_Log");
		questPopup.UpdateUI(); // To "go to storage" faster
	}
	
	public override void UpdateUI(){
		
	}
	
	private List<GameObject> addButtonList = new List<GameObject>();
	public IEnumerator AddButtons(){
		
		// Timeline: the star button appears 1.75 s after the coroutine starts, plays its sound 1.8
		// s later and enters the scroller 0.2 s after that, about 3.75 s in; each item then adds
		// 1.2 s if important or 0.12 s otherwise, plus one frame.
		yield return new WaitForSeconds(1.75f); // (CAUTION: hardcoded)
				
		// Add star bean (no reward item)
		GameObject currStarBean = Instantiate(buttonStarTemplate) as GameObject;
		currStarBean.transform.parent = groupTempItems;
		// Named "100" so it sits above the names 099, 098 and so on that AddLevelUpItem gives the
		// item buttons.
		currStarBean.name = "100";
		Button_LevelUpItemStar currStarBeanBtnComponent = currStarBean.GetComponent<Button_LevelUpItemStar>();
		
		currStarBeanBtnComponent.labelStarNum.text = PlayerData.instance.levelDefs[levelNum].giveStars.ToString();
		
		// Adding star bean (no reward item)
		currStarBeanBtnComponent.scroller = scroller;
		
		currStarBean.transform.localScale = new Vector3 (1.00f, 1.00f, 1.00f);
		
		// Positioned on the screen center corrected by additional top awards spacing
		currStarBean.transform.position = new Vector3 (transform.position.x, transform.position.y-30.25f, transform.position.z-5.0f);
		
		currStarBean.SetActiveRecursively(true);
		
		//  Just wait juicy transition (CAUTION: hardcoded)
		yield return new WaitForSeconds(1.8f); 
		
		AudioManager.PlaySound("Items Unlock");
		
		//  Delay to let it crossing the level up star badge border (CAUTION: hardcoded)
		yield return new WaitForSeconds(0.2f);
		
		currStarBean.transform.parent = scroller.buttonsGroup;
		currStarBean.transform.localPosition = new Vector3(0,0,-1);
		scroller.RearrangeButtons();
		
		// Iteratively add item buttons
		while(addButtonList.Count > 0){
			// Buttons are taken from the front, so they appear in the order RefreshLevelUpButtons
			// queued them.
			GameObject currButtonObj = addButtonList[0];
		
			addButtonList.RemoveAt(0);
			
			// Positioned on the screen center corrected by additional top awards spacing
			currButtonObj.transform.position = new Vector3 (transform.position.x, transform.position.y-30.25f, transform.position.z-5.0f);
			
			currButtonObj.SetActiveRecursively(true);
				
			// While it waits the button sits under groupTempItems, where Exit_Popup can still find
			// and destroy it.
			currButtonObj.transform.parent = groupTempItems;
			
			Button_LevelUpItem currButtonComponent = currButtonObj.GetComponent<Button_LevelUpItem>();
			
			// A button without a Button_LevelUpItem component gets no sound or delay and moves
			// straight into the scroller.
			if(currButtonComponent != null){
				if(currButtonComponent.isImportant){
					
					AudioManager.PlaySound("Items Unlock2");
					// Delay for important item, invites micro delay for xylophone line 
					yield return new WaitForSeconds(1.2f);
				}
				else{
					// Delay for regluar items, invites micro delay for xylophone line 
					yield return new WaitForSeconds(0.12f);
					
					AudioManager.PlaySound("Items Unlock");
				}
			}
			
			MonoSingletonNoCreate<AudioManager>.instance.SetMusicDuckTime(3.0f);
			
			currButtonObj.transform.parent = scroller.buttonsGroup;
			currButtonObj.transform.localPosition = new Vector3(0,0,-1);
			scroller.RearrangeButtons();
					

			yield return null;
			
			
		}

		// Reached only once the queue is empty; if the coroutine is stopped first, scrolling stays
		// locked.
		scroller.draggable = true;
		foreach(Transform cChild in scroller.buttonsGroup){
			Button_RubberBandBase cButton = cChild.GetComponent<Button_RubberBandBase>();
			if(cButton != null){
				cButton.draggable = true;
			}
		}
				
	}
	
	
	// Refresh button populates for the award items, as for star bean it is pre-assigned into the prefab
	public void RefreshLevelUpButtons(){
		
		//
		// Clear out old buttons
		//
		addButtonList.Clear ();
		
		// Unregister it in case popup is re-Enter while animating for previous awards
		// We literaly need to slice it also as "TouchUnregisterAndDestroy" will NOT delete the "gameobject" & "scrollerRubberband" on the same frame
		List<Transform> removeList = new List<Transform>();
		// Destroys every button left in the scroller from an earlier showing, using the same
		// copy-first pattern as Exit_Popup.
		foreach(Transform child in scroller.buttonsGroup){
			removeList.Add(child);
		}
		foreach(Transform childButton in removeList){
			Button_RubberBandBase button = childButton.GetComponent<Button_RubberBandBase>();
			if(button != null){
				button.TouchUnregisterAndDestroy();
			}
		}
		
		// Hack for the "times bean doesn't scroll with backdrop issue"
		scroller.ResetScrolling();
		
		//
		// Add new required buttons
		//
		LevelDef currLevelDef = PlayerData.instance.levelDefs[levelNum]; 

		// At level 1 there is no previous definition, so the whole reward block below is skipped
		// and only the star button is shown.
		LevelDef priorLevelDef = null;
		if(levelNum > 1){
			priorLevelDef = PlayerData.instance.levelDefs[levelNum-1];
		}
		
		if(currLevelDef != null && priorLevelDef != null){
			if(currLevelDef.patchesUnlocked.Length != priorLevelDef.patchesUnlocked.Length){
				Button_LevelUpItem gardenPlotsItem = AddLevelUpItem();
				// Example: going from 4 to 6 unlocked patches gives numPlots 2 and the plural
				// string "4312" formatted with 2; a difference of 1 uses "4311".
				int numPlots = currLevelDef.patchesUnlocked.Length - priorLevelDef.patchesUnlocked.Length;
				if(numPlots > 1){
					gardenPlotsItem.labelDescription.text = string.Format(LocalizationData.GetString("4312"),numPlots);
				}else{
					gardenPlotsItem.labelDescription.text = LocalizationData.GetString("4311");
				}
				gardenPlotsItem.isImportant = true;
				gardenPlotsItem.customIconName = "icn_garden_plot";
			}
			if(currLevelDef.bunnyCount != priorLevelDef.bunnyCount){
				Button_LevelUpItem activeBunniesItem = AddLevelUpItem();
				int numBunnies = currLevelDef.bunnyCount - priorLevelDef.bunnyCount;
				if(numBunnies > 1){
					activeBunniesItem.labelDescription.text = string.Format(LocalizationData.GetString("4314"),numBunnies);
				}else{
					activeBunniesItem.labelDescription.text = LocalizationData.GetString("4313");
				}
				activeBunniesItem.isImportant = true;
				activeBunniesItem.customIconName = "icn_quest_bunnies";
			}

			// Assuming dig layer def is in order
			DigLayerDef dDef = null;
			// Finds the highest-index layer whose required level is met at levelNum, then the same
			// for levelNum-1; different results mean this level unlocked a layer.
			for(int i = PlayerData.instance.digLayerDefs.Length - 1; i >= 0; i--){
				DigLayerDef currDDef = PlayerData.instance.digLayerDefs[i];
				if(currDDef.requiredLevel <= levelNum){
					dDef = currDDef;
					break;
				}
			}
			DigLayerDef pDDef = null;
			for(int i = PlayerData.instance.digLayerDefs.Length - 1; i >= 0; i--){
				DigLayerDef currDDef = PlayerData.instance.digLayerDefs[i];
				if(currDDef.requiredLevel <= levelNum-1){
					pDDef = currDDef;
					break;
				}
			}
			if(dDef != pDDef){
				Button_LevelUpItem digLayerItem = AddLevelUpItem();
				digLayerItem.labelDescription.text = LocalizationData.GetString("4315"); //New Dig Layer Unlocked
				digLayerItem.isImportant = true;
				// Example: layerID 2 gives the icon name "icn_dig_layers_03".
				digLayerItem.customIconName = "icn_dig_layers_0"+(dDef.layerID+1);
			}
			
	
			// This checks the player's current level, not levelNum, and gates every store unlock
			// item below.
			if(PlayerData.instance.level > 3)
			{
				//
				// Add store unlocks
				//
				List<string> spawnedIDs = new List<string>();
				foreach(InventoryItemDef itemDef in ItemData.instance.bunnyDefs){
					if(itemDef.storeInStore && itemDef.storeRequiredLevelToBuy == levelNum){
						// spawnedIDs keeps one button per bunny species even when several bunny
						// items of that species unlock at this level.
						if(!spawnedIDs.Contains(itemDef.bunnySpeciesID)){
							spawnedIDs.Add(itemDef.bunnySpeciesID);
							Button_LevelUpItem bunnyItem = AddLevelUpItem();
							string bunnyName = BreedData.instance.GetSpeciesDefWithID(itemDef.bunnySpeciesID).storeName;
							// Names not already ending in "Bunny" are wrapped in the format string
							// "4316".
							if(!bunnyName.EndsWith("Bunny")){
								bunnyName = string.Format(LocalizationData.GetString("4316"),bunnyName);
							}
							bunnyItem.itemDef = itemDef;
							bunnyItem.labelDescription.text = bunnyName;
						}
					}
				}
				// Cleared so the furniture pass tracks group names apart from the bunny species
				// IDs.
				spawnedIDs.Clear ();
				foreach(InventoryItemDef itemDef in ItemData.instance.furnitureDefs){
					if(itemDef.storeInStore && itemDef.storeRequiredLevelToBuy == levelNum){
						// A group name of "-1" marks an ungrouped item, which gets its own button;
						// grouped items share one button per group name, using the first item met.
						if(itemDef.storeGroupName == "-1"){
							Button_LevelUpItem furnitureItem = AddLevelUpItem();
							furnitureItem.itemDef = itemDef;
							furnitureItem.labelDescription.text = string.Format(LocalizationData.GetString("4317"),itemDef.inGameName);
						}else{
							if(!spawnedIDs.Contains(itemDef.storeGroupName)){
								Button_LevelUpItem furnitureItem = AddLevelUpItem();
								furnitureItem.labelDescription.text = string.Format(LocalizationData.GetString("4317"),itemDef.inGameName);
								furnitureItem.itemDef = itemDef;
								spawnedIDs.Add(itemDef.storeGroupName);
							}
						}
					}
				}
				foreach(InventoryItemDef itemDef in ItemData.instance.veggieDefs){
					if(itemDef.storeInStore && itemDef.storeRequiredLevelToBuy == levelNum){
						Button_LevelUpItem foodItem = AddLevelUpItem();
						foodItem.itemDef = itemDef;
						foodItem.labelDescription.text = string.Format(LocalizationData.GetString("4318"),itemDef.inGameName);
					}
				}
				foreach(InventoryItemDef itemDef in ItemData.instance.decorationDefs){
					// Decorations of type Clear or Fill are left out.
					if(itemDef.storeInStore && itemDef.storeRequiredLevelToBuy == levelNum && 
						itemDef.decorationType != DecorationType.Clear && itemDef.decorationType != DecorationType.Fill){
						Button_LevelUpItem decorationItem = AddLevelUpItem();
						decorationItem.itemDef = itemDef;
						decorationItem.labelDescription.text = itemDef.inGameName;
					}
				}
				foreach(InventoryItemDef itemDef in ItemData.instance.seedDefs){
					if(itemDef.storeInStore && itemDef.storeRequiredLevelToBuy == levelNum){
						Button_LevelUpItem seedItem = AddLevelUpItem();
						seedItem.itemDef = itemDef;
						seedItem.labelDescription.text = itemDef.inGameName;
					}
				}				
			}
		}
		
		
		// StartCoroutine runs AddButtons only up to its first wait here, so the queued buttons are
		// not yet in the scroller when RearrangeButtons runs.
		StartCoroutine(AddButtons());
		scroller.RearrangeButtons();
	}
	
	private Button_LevelUpItem AddLevelUpItem(){
		GameObject currButton = Instantiate(buttonTemplate) as GameObject;
		Button_LevelUpItem currButtonComponent = currButton.GetComponent<Button_LevelUpItem>();
		currButtonComponent.scroller = scroller;
		
		currButton.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
	
		addButtonList.Add (currButton);
		// Names count down as items are added: the first is "099", the second "098", each padded
		// to three digits.
		currButton.name = string.Format("{0:000}",100-addButtonList.Count);
		
		return currButtonComponent;
	}
}

/*
 * Shows the detail card for the bunny currently selected in Zone. UpdateUI reads that bunny's
 * FSMBunny, fills in name, species, energy, level progress, sell price and habitat, and points a
 * viewport camera at it. Show sets the put-away and sell buttons from the tutorial state and then
 * calls UpdateUI. ButtonRelease handles stepping to the next or previous bunny in a list rebuilt
 * from Zone.bunniesGroup, opening the name and description popups, and a sell flow whose Yes/No
 * answers come back into this same method. Exit_Popup forgets the bunny, unparents the viewport
 * camera and clears the selection.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Popup_Bunny_Card : Popup
{
	// Variables for that popup window content
	public exSprite iconHabitat;
	public TextMesh energyLabel;
	public ProgressBar energyProgress;
	public TextMesh levelLabel;	
	public TextMesh levelBadgeLabel;
	public ProgressBar levelProgress;
	public TextMesh descriptionLabel;
	public TextMesh speciesLabel;
	public TextMesh habitatLabel;
	public TextMesh priceLabel;
	public Button putAwayButton;
	public Button sellButton;
	public Button descriptionButton;
	public Button buttonNameEdit;
	public TextureLoader iconHabitatLoader;
	public ViewportCamera viewportCam;
	
	/// <summary>
	/// Children of Zone.bunniesGroup in navigation order. RebuildBunnySelectList rebuilds it on
	/// every Next/Prev press, so added or removed bunnies are picked up at that point.
	/// </summary>
	private List<Transform> bunnyTransforms = new List<Transform>();
	/// <summary>
	/// Bunny the viewport camera was last attached to. UpdateUI re-focuses and resets rotation only
	/// when the selection differs from this. Exit_Popup clears it so the same bunny is focused
	/// again the next time the card opens.
	/// </summary>
	private Transform lastSelectedBunnyTransform;

	/// <summary>
	/// Moves the underground camera to the selected bunny's x and y, using -zoomDistance as z. Does
	/// nothing in tutorial mode.
	/// </summary>
	private void PanToSelectedBunny()
	{
		Transform selectedBunnyTransform = Zone.instance.selectedBunny.transform;
		if (!MonoSingleton<TutorialManager>.instance.tutorialMode)
		{
			MonoSingletonNoCreate<Camera_Underground>.instance.SetGameControlledPosition(new Vector3(selectedBunnyTransform.position.x, selectedBunnyTransform.position.y, -MonoSingletonNoCreate<Camera_Underground>.instance.zoomDistance), false, true, 5f, true);
		}
	}

	/// <summary>
	/// Parents the viewport camera's base transform to the selected bunny at the bunny's position,
	/// so the camera follows the bunny as it moves. DetachViewportCamera removes this parenting.
	/// </summary>
	private void FocusViewportCameraOnBunny()
	{
		Transform selectedBunnyTransform = Zone.instance.selectedBunny.transform;
		viewportCam.cam.enabled = true;
		Transform nextFocusTransform = viewportCam.baseTransform;
		nextFocusTransform.position = selectedBunnyTransform.position + new Vector3(0,0,0);
		nextFocusTransform.parent = selectedBunnyTransform;		
	}
	
	private void DetachViewportCamera()
	{
		Transform nextFocusTransform = viewportCam.baseTransform;
		nextFocusTransform.parent = null;
	}

	public override void UpdateUI()
	{
		// Returns early while the component is disabled or no bunny is selected; the labels then
		// keep their last values.
		if (!enabled)
			return;
		
		if (Zone.instance.selectedBunny == null)
			return;
		
		FSMBunny bunny = Zone.instance.selectedBunny.GetComponent<FSMBunny>();
		
		// Runs only when the selection changes, so rotation is not reset on every refresh of the
		// same bunny.
		if (Zone.instance.selectedBunny != lastSelectedBunnyTransform)
		{
			lastSelectedBunnyTransform = Zone.instance.selectedBunny;
			viewportCam.ResetRotation();
			ZoneGridElement targetElement = Zone.instance.GetTileAtPosition(lastSelectedBunnyTransform.position);
			
			// Rotation is limited when the bunny's tile is a tunnel, when the bunny is at or above
			// y = 0, or when the tile is the sky grid element.
			viewportCam.limitRotation = (targetElement.collisionType == TileCollisionType.Tunnel || lastSelectedBunnyTransform.position.y >= 0 || targetElement == Zone.instance.skyGridElement);
			
			FocusViewportCameraOnBunny();
		}
		
		// With two or fewer owned bunnies the sell button is disabled. Otherwise it is enabled
		// only once the main tutorial is completed. While the tutorial runs, the state set by Show
		// is left unchanged.
		if (Zone.instance.GetTotalOwnedBunnyCount() <= 2)
		{
			sellButton.Disable();
		}
		else if (MonoSingleton<TutorialManager>.instance.IsMainTutorialCompleted())
		{
			sellButton.Enable();
		}
		string selectedBunnyName = Zone.instance.selectedBunny.name;
		// Names longer than 20 characters are cut to 19 characters plus "...", so a 25-character
		// name shows as 22 characters.
		if (selectedBunnyName.Length > 20)
		{
			selectedBunnyName = selectedBunnyName.Substring(0, 19) + "...";
		}
		titleLabel.text = selectedBunnyName;
		if (fitTitleToBox != null)
			fitTitleToBox.LocalizeForced();
		
		speciesLabel.text = bunny.breedSpeciesDef.storeName;
		
		// Energy is shown with one decimal and no leading zero. For example, 0.3 formats as "0.3"
		// and becomes ".3", and any value below 0.1 is shown as "0".
		string energyIndicator = bunny.energy.ToString( "N1" );
		if ( energyIndicator.StartsWith( "0" ) )
		{
			if (bunny.energy < 0.1)
				energyIndicator = "0";
			else
			  	energyIndicator = energyIndicator.Replace( "0.", ".");
		}
		energyLabel.text = LocalizationData.GetString("4200") + ": " + energyIndicator + "/" + bunny.maxEnergy;
		// The bar is set to one minus the energy fraction, so energy 3 of max 10 gives 0.7.
		energyProgress.percentage = 1 - (bunny.energy / bunny.maxEnergy);
		energyProgress.InitProgressBarOnSelect();
		
		levelLabel.text = LocalizationData.GetString("4174") + ": " + bunny.level;
		levelBadgeLabel.text = bunny.level.ToString();
		// The thresholds are the experiencePerLevel entries at level and level+1, with the upper
		// index clamped to the last entry. Example: at level 2 with thresholds 100 and 250 and 175
		// experience, the bar is (175-100)/(250-100) = 0.5.
		float nextLevelExperience = BreedData.instance.experiencePerLevel[Mathf.Min(bunny.level+1, BreedData.instance.experiencePerLevel.Length - 1)];
		float currentLevelExperience = BreedData.instance.experiencePerLevel[Mathf.Max(0, bunny.level)];
		// At max level both thresholds can be the same entry, in which case the bar is shown full.
		levelProgress.percentage = (nextLevelExperience == currentLevelExperience) ? 1f : (bunny.experience - currentLevelExperience) / (nextLevelExperience - currentLevelExperience);
		levelProgress.InitProgressBarOnSelect();
		
		// The same level-adjusted sell value is computed again for the text of the Sell
		// confirmation.
		int currentLevelStoreSellValue = FSMBunny.GetSellValueWithLevel(bunny.itemDef.storeSellValue, bunny.level);
		priceLabel.text = currentLevelStoreSellValue.ToString("N0");
		
		
		HabitatDef habitatDef = BreedData.instance.GetHabitatDefWithID(bunny.breedSpeciesDef.habitatID);
		iconHabitatLoader.SetTextureAndReload(habitatDef.iconName);
		habitatLabel.text = habitatDef.name;
	}


	
	public override void Show()
	{
		if (!MonoSingleton<TutorialManager>.instance.IsMainTutorialCompleted())
		{
			putAwayButton.Disable();
			sellButton.Disable();
		}
		else
		{
			putAwayButton.Enable();
			sellButton.Enable();
		}
		base.Show();
		UpdateUI();
	}
	
	/// <summary>
	/// Collects the bunny transforms and sorts them ascending by x * -y. For example, (1,-1) has
	/// key 1 and (2,-3) has key 6, so (1,-1) comes first.
	/// </summary>
	public void RebuildBunnySelectList()
	{
		bunnyTransforms.Clear();
		foreach (Transform cBunny in Zone.instance.bunniesGroup)
		{
			bunnyTransforms.Add(cBunny);
		}
		
		bunnyTransforms =
			(from cBunny in bunnyTransforms
			orderby cBunny.position.x * (cBunny.position.y * -1) ascending
			select cBunny).ToList();

	}
	
	public override void Hide()
	{
		base.Hide();
	}
	
	/// <summary>
	/// Every action, handled here or not, is passed on to base.ButtonRelease after the switch.
	/// </summary>
	public override void ButtonRelease( string inAction )
	{
		switch (inAction)
		{
			case "NextBunny":
			{
				RebuildBunnySelectList();
				
				Touchable cGoodSelect = null;
				// If the selected bunny is not in the list, IndexOf gives -1 and Next lands on
				// index 0. Stepping past the last bunny also wraps to 0.
				int bunnySelectID = bunnyTransforms.IndexOf(Zone.instance.selectedBunny);
				bunnySelectID++;
				if (bunnySelectID > bunnyTransforms.Count - 1)
					bunnySelectID = 0;
				cGoodSelect = bunnyTransforms[bunnySelectID].GetComponent<Touchable>();
				
				Zone.instance.SelectTouchable(cGoodSelect);
				
				UpdateUI();
				PanToSelectedBunny();
			}
			break;
			
			case "PrevBunny":
			{
				RebuildBunnySelectList();
				
				Touchable cGoodSelect = null;
				// Stepping back from index 0, or from -1 when the selection is missing, wraps to
				// the last bunny.
				int bunnySelectID = bunnyTransforms.IndexOf(Zone.instance.selectedBunny);
				bunnySelectID--;
				if (bunnySelectID < 0)
					bunnySelectID = bunnyTransforms.Count - 1;
				cGoodSelect = bunnyTransforms[bunnySelectID].GetComponent<Touchable>();
				
				Zone.instance.SelectTouchable(cGoodSelect);
				
				UpdateUI();
				PanToSelectedBunny();
			}
			break;
			
			case "EditName":
			{
				// The name popup's selectedBunny is set before it is shown, so that popup renames
				// this bunny instead of using its default-name path.
				Popup_Bunny_Name tPopup = (Popup_Bunny_Name)HUDManager.instance.GetPopupPrefabWithName("Bunny_Name");
				tPopup.selectedBunny = Zone.instance.selectedBunny;
				HUDManager.instance.ShowPopup("Bunny_Name");

				AnalyticsControl.pushModal();
				AnalyticsControl.trackModal("/popup#bunnyCard/name");
				break;
			}

			case "Description":
			{
				HUDManager.instance.ShowPopup("Bunny_Description");
				Popup_Description tPopup = (Popup_Description)HUDManager.instance.GetPopupPrefabWithName("Bunny_Description");
				FSMBunny bunny = Zone.instance.selectedBunny.GetComponent<FSMBunny>();
				tPopup.titleText = bunny.breedSpeciesDef.storeName;
				tPopup.SetText(bunny.breedSpeciesDef.description);

				AnalyticsControl.pushModal();
				AnalyticsControl.trackModal("/popup#bunnyCard/bunnyInfo");
				break;
			}
			
			case "HabitatDescription":
			{
				HUDManager.instance.ShowPopup("Bunny_Description");
				Popup_Description tPopup = (Popup_Description)HUDManager.instance.GetPopupPrefabWithName("Bunny_Description");
				FSMBunny bunny = Zone.instance.selectedBunny.GetComponent<FSMBunny>();
				HabitatDef habitatDef = BreedData.instance.GetHabitatDefWithID(bunny.breedSpeciesDef.habitatID);
				tPopup.titleText = habitatDef.name;
				tPopup.SetText(habitatDef.description);

				AnalyticsControl.pushModal();
				AnalyticsControl.trackModal("/popup#bunnyCard/habitatInfo");
				break;
			}

			case "ReturnToInventory":
				AnalyticsControl.trackEvent("/popup#bunnyCard/putAway");
				Zone.instance.selectedBunny.GetComponent<FSMBunny>().ReturnToInventory();
				break;
			
			case "Sell":
			{
				FSMBunny bunny = Zone.instance.selectedBunny.GetComponent<FSMBunny>();
				int currentLevelStoreSellValue = FSMBunny.GetSellValueWithLevel(bunny.itemDef.storeSellValue, bunny.level);
				// Queues a yes/no dialog with this card as targetResponder. The player's answer
				// comes back here as "Yes" or "No", and each of those pops the modal pushed below.
				SequentialPopupItem item = new SequentialPopupItem
				{
					seqType = SequentialPopupType.YesNoDialog,
					dialogText = LocalizationData.Format("4472", currentLevelStoreSellValue.ToString("N0")),
					targetResponder = this
				};
				MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(item, false);
				AnalyticsControl.pushModal();
				AnalyticsControl.trackModal("/popup#bunnyCard/sellYesNo");
				break;
			}

			case "Yes":
				AudioManager.PlaySound("Buy");
				AnalyticsControl.trackEvent("/popup#bunnyCard/sellYes");
				AnalyticsControl.popModal();
				// The sale happens only if the selected object still has an FSMBunny.
				if (Zone.instance.selectedBunny.GetComponent<FSMBunny>() != null)
					Zone.instance.selectedBunny.GetComponent<FSMBunny>().Sell();
				break;

			case "No":
				AnalyticsControl.trackEvent("/popup#bunnyCard/sellNo");
				AnalyticsControl.popModal();
				break;
			
			case "BunnyTap":
			{
				AudioManager.PlaySound("Bunny Poked");
				FSMBunny bunny = Zone.instance.selectedBunny.GetComponent<FSMBunny>();
				bunny.PlayAnim("poke");
				break;
			}

			case "Hide":
				AnalyticsControl.popModal();
				break;
		}
		

		base.ButtonRelease(inAction);
	}
	
	public override void Exit_Popup()
	{
		lastSelectedBunnyTransform = null;
		DetachViewportCamera();
		Zone.instance.SelectTouchable(null);
	}
}

// Popup_Breed_Start.cs
//
using UnityEngine;
using System.Collections.Generic;

public class Popup_Breed_Start : Popup
{
	public TextMesh	labelPrice;
	public Button	buttonBreed;
	public List<TextMesh>	labelName;

	public GameObject[]		possibleGroups;
	public GameObject[]		possibleRareIcons;

	private string noBreedText = string.Empty;

	/// <summary>
	/// Requires the selected furniture to carry a DanceFloor whose bunnies sit under keys 0 and 1.
	/// </summary>
	public override void UpdateUI()
	{
		if ( Zone.instance.selectedFurniture == null ) return;

		labelPrice.text = BreedData.instance.breedingCost.ToString();

		DanceFloor danceFloor = Zone.instance.selectedFurniture.GetComponent<DanceFloor>();
		Dictionary<int, FSMBunny> bunnies = danceFloor.getInteractBunnies();
		// assumes 2 only
		FSMBunny bunny0 = bunnies[0];
		FSMBunny bunny1 = bunnies[1];
		BreedSpeciesDef breedDef0 = BreedData.instance.GetSpeciesDefWithID(bunny0.breedSpeciesID);
		BreedSpeciesDef breedDef1 = BreedData.instance.GetSpeciesDefWithID(bunny1.breedSpeciesID);

		List<BreedSpeciesDef> babies = BreedData.instance.GetPossibleBabies(breedDef0, breedDef1);

		int childIndex = 0;
		// After the loop, [0] holds the last rare baby's index and [1] the last non-rare one, each
		// -1 if there is none; e.g. rare, common, rare gives {2, 1}.
		int[] rareIndexes = { -1, -1 };
		// find the 2 rare cases - if one exists
		childIndex = 0;
		for (; childIndex < babies.Count; childIndex++)
		{
			BreedSpeciesDef def = babies[childIndex];
			if (def.isRare)
			{
				rareIndexes[0] = childIndex;
			}
			else 
			{
				rareIndexes[1] = childIndex;
			}
		}
		childIndex = 0;
		foreach (BreedSpeciesDef def in babies) 
		{
			InventoryItemDef itemDef = MonoSingleton<ItemData>.instance.GetBunnyItemDefWithSpeciesID(def.defID, danceFloor.musicTrackID); 
			TextureLoader textureLoader = possibleGroups[childIndex].GetComponent<TextureLoader>();
			
			string textureFile = itemDef.iconName;
			// only show silhouette when:
			//		in offline mode
			//		while doing breeding tutorial
			//		when the user has not yet found the secret (and breed is either not rare or they have not even seen one yet)
			if ((HUDManager.instance.useSilhouette && 
					textureFile != "icn_bunny_cactus0" && textureFile != "icn_bunny_cactus1" &&
					textureFile != "icn_bunny_cactus0_LQ" && textureFile != "icn_bunny_cactus1_LQ") ||
				!MonoSingleton<TutorialManager>.instance.IsEntireTutorialCompleted() )
			{
				// A silhouette needs a birth count of zero (or less) and a NORMAL sale status in
				// every branch below.
				int count = CountData.instance.GetCount(def.defID, CountType.BunnyBirthShared);
				//show all silhouettes
				if (HUDManager.instance.showAllBreeingSilhouettes)
				{
					//if we've bought it stay invisible
					if (count <= 0)
					{
						//if its not a secret just hide it for sale and it doesn't track
						if (HUDManager.instance.showOnlyRareSilhouettes == false)
						{
							if (itemDef.saleStatus == (int)eSaleStatus.NORMAL)
							{
								textureFile = itemDef.iconNameSil;
							}
						}
						else //hide and track only secret items
						{
							if (def.isRare && itemDef.saleStatus == (int)eSaleStatus.NORMAL)
							{
								textureFile = itemDef.iconNameSil;
							}
						}
					}
				}
				else //track only secret
				{
					// Only the two indexes recorded above can be silhouetted in this branch.
					if(childIndex == rareIndexes[0] || childIndex == rareIndexes[1])
					{
						if (count <= 0 && itemDef.saleStatus == (int)eSaleStatus.NORMAL)
						{
							textureFile = itemDef.iconNameSil;
						}
					}
				}
			}
			
			textureLoader.SetTextureAndReload( textureFile );
			labelName[childIndex].text = WordWrap.WrapText(def.storeName, labelName[childIndex], 200);
			possibleRareIcons[childIndex].SetActive(def.isRare);

			childIndex++;
		}
		// deactive the rest
		for (; childIndex < 6; childIndex++)
		{
			possibleGroups[childIndex].SetActive(false);
		}

		updateNoBreedText();
	}

	/// <summary>
	/// Refreshing every frame keeps BreedStart checking the current gems and world space.
	/// </summary>
	public override void Update()
	{
		updateNoBreedText();
	}


	public override void Show()
	{
		base.Show();
		this.UpdateUI();
	}

	public override void ButtonRelease( string inAction )
	{
		switch ( inAction )
		{
			// Button "Track:1" maps to musicTrackID 0 and "Track:2" to 1; UpdateUI reloads the
			// icons for that track.
			case "Track:1":
			{
				DanceFloor danceFloor = Zone.instance.selectedFurniture.GetComponent<DanceFloor>();
				danceFloor.musicTrackID = 0;
				UpdateUI();
				break;
			}
			case "Track:2":
			{
				DanceFloor danceFloor = Zone.instance.selectedFurniture.GetComponent<DanceFloor>();
				danceFloor.musicTrackID = 1;
				UpdateUI();
				break;
			}
			case "BreedStart":
			{
				// A blocking reason queues the NoMoney dialog and returns before the base
				// ButtonRelease, so subscribers receive nothing for this press.
				if (!string.IsNullOrEmpty(this.noBreedText))
				{
					MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(new SequentialPopupItem()
                          											{   seqType = SequentialPopupType.NoMoney,
                              										dialogText = this.noBreedText,
                              										titleText = LocalizationData.GetString("4326")});
					return;
				}
				else
				{
					Debug.Log("BreedStart");
					DanceFloor danceFloor = Zone.instance.selectedFurniture.GetComponent<DanceFloor>();

					// START breeding
					danceFloor.StartBreeding();
					UpdateUI();

					// Clears the selection; once quest "266" is complete, the dance floor is
					// selected again.
					Zone.instance.SelectTouchable(null);
					if(MonoSingleton<QuestData>.instance.IsQuestComplete("266")) // Special case that highlights the dancefloor
					{
						Zone.instance.SelectTouchable(danceFloor);
					}
				}
				break;
			}
		}

		base.ButtonRelease( inAction );
	}

	public override void Exit_Popup()
	{

	}

	/// <summary>
	/// Lack of gems is checked first; e.g. 3 gems against a cost of 5 gives string 4519 even when
	/// the world is also full.
	/// </summary>
	private void updateNoBreedText()
	{
		if( PlayerData.instance.gems < BreedData.instance.breedingCost )
		{
			this.noBreedText = LocalizationData.GetString("4519");
		}
		else if(!Zone.instance.CanAddMoreBunniesToWorld())
		{
			this.noBreedText = LocalizationData.GetString("4520");
		}
		else
		{
			this.noBreedText = string.Empty;
		}
	 }

}

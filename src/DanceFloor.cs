using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Furniture where two bunnies dance and breed: breeding costs gems, lasts a while (shorter for each
/// speed upgrade bought with stars, or cut short with stars), then lays an egg of the baby species
/// picked by the odds. Tapping the floor with an egg hatches it.
/// </summary>
public class DanceFloor : Furniture
{
	public DanceFloorStateEnum state = DanceFloorStateEnum.Idle;
	public float breedTime;
	public double timeSinceStartedBreeding;
	public bool hasEgg = false;
	public int musicTrackID = 0;
	public int upgradeSpeedLevel = 0;
	public string breedSpeciesID = "-1";
	// the share of the breeding time left at each speed level
	public float[] upgradeSpeedFactors = { 1f, 0.75f, 0.5f, 0.25f };

	[System.NonSerialized]
	public Egg egg;

	/// <summary>
	/// The bunnies on the floor, numbered from 0 in seat order.
	/// </summary>
	public Dictionary<int, FSMBunny> getInteractBunnies()
	{
		Dictionary<int, FSMBunny> bunnies = new Dictionary<int, FSMBunny>();
		foreach (FurnitureInteractNode node in interactNodes)
		{
			if (node.currentInteractingBunny != null)
			{
				bunnies.Add(bunnies.Count, node.currentInteractingBunny);
			}
		}
		return bunnies;
	}

	public void StartBreeding()
	{
		Dictionary<int, FSMBunny> bunnies = getInteractBunnies();
		BreedSpeciesDef baby = BreedData.instance.PickBaby(bunnies[0].breedSpeciesDef, bunnies[1].breedSpeciesDef);
		int cost = BreedData.instance.breedingCost;
		state = DanceFloorStateEnum.Breeding; // before the gems, whose top-bar refresh counts the pet being bred
		PlayerData.instance.SubtractGemsWithText(cost, transform.position);
		LoggingControl.logCurrencyAction(LogCurrencyType.Gems, -cost, PlayerData.instance.gems, LogCurrencySourceType.Store, LogCurrencySourceId.Bunny, baby.defID);

		breedSpeciesID = baby.defID;
		breedTime = BreedData.instance.breedTime * upgradeSpeedFactors[upgradeSpeedLevel];
		timeSinceStartedBreeding = 0;
		Debug.Log("DanceFloor: " + bunnies[0].name + " and " + bunnies[1].name + " breed for " + breedTime + " seconds");

		if (!MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_START_BREED))
		{
			MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_START_BREED, 1);
		}
		FurnitureDataControl.instance.autoSave(this);
	}

	public void Update()
	{
		if (state == DanceFloorStateEnum.Breeding)
		{
			timeSinceStartedBreeding += Time.deltaTime * MonoSingleton<DayCycleManager>.instance.timeMultiplier;
			if (timeSinceStartedBreeding >= breedTime)
			{
				FinishBreeding();
			}
		}
	}

	public void CancelBreeding()
	{
		state = DanceFloorStateEnum.Idle;
		breedSpeciesID = "-1";
		timeSinceStartedBreeding = 0;
		zone.SelectTouchable(null);
		FurnitureDataControl.instance.autoSave(this);
	}

	/// <summary>
	/// Does nothing when the player has fewer stars than the cost.
	/// </summary>
	public void FinishBreedingNow(int inStarCost)
	{
		if (PlayerData.instance.stars >= inStarCost)
		{
			PlayerData.instance.SubtractStars(inStarCost);
			LoggingControl.logCurrencyAction(LogCurrencyType.Stars, -inStarCost, PlayerData.instance.stars, LogCurrencySourceType.SpeedUp, LogCurrencySourceId.Bunny, breedSpeciesID);
			FinishBreeding();
		}
	}

	private void FinishBreeding()
	{
		state = DanceFloorStateEnum.HasEgg;
		hasEgg = true;
		timeSinceStartedBreeding = breedTime;

		EggSpawnProps props = new EggSpawnProps();
		props.tilePos = new Vector2(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(-transform.position.y));
		props.breedSpeciesID = breedSpeciesID;
		props.musicTrackID = musicTrackID;
		egg = MonoSingleton<EggSpawner>.instance.SpawnEgg(props);
		if (egg != null)
		{
			egg.danceFloor = this;
		}
		Debug.Log("DanceFloor: breeding done, the egg is laid");

		if (!MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_FINISH_BREED))
		{
			MonoSingleton<QuestData>.instance.IncrementSingleQuestWithID(QuestDefIds.TUT_FINISH_BREED, 1);
		}
		if (zone.selectedFurniture == transform)
		{
			zone.SelectTouchable(null);
		}
		FurnitureDataControl.instance.autoSave(this);
	}

	public void EggHatched()
	{
		egg = null;
		hasEgg = false;
		state = DanceFloorStateEnum.Idle;
		breedSpeciesID = "-1";
		FurnitureDataControl.instance.autoSave(this);
	}

	public void UpgradeSpeed(int inStarCost)
	{
		PlayerData.instance.SubtractStars(inStarCost);
		LoggingControl.logCurrencyAction(LogCurrencyType.Stars, -inStarCost, PlayerData.instance.stars, LogCurrencySourceType.SpeedUp, LogCurrencySourceId.Furniture, itemDef.defID);
		upgradeSpeedLevel++;
		if (state == DanceFloorStateEnum.Breeding)
		{
			breedTime = BreedData.instance.breedTime * upgradeSpeedFactors[upgradeSpeedLevel];
		}
		FurnitureDataControl.instance.autoSave(this);
	}

	public override bool TouchRelease()
	{
		if (hasEgg && egg != null)
		{
			egg.Hatch();
			return true;
		}
		return base.TouchRelease();
	}
}

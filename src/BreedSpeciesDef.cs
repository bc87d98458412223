/*
 * One chart row for a breedable species, filled by LoadEntry from named columns. Store name and
 * description are looked up through LocalizationData, and the row can hand out one of its random
 * names.
 */
using System;
using UnityEngine;

/// <summary>
/// One row of the breed species chart. ParentsRef lists the pairs that can have this species as a
/// baby, "A+B" pairs separated by '&', or "-1" for any pair.
/// </summary>
[Serializable]
public class BreedSpeciesDef : CSVReaderItemBase
{
	public string defName = "-1";
	public string defID = "-1";
	public string storeName = string.Empty;
	public string description = string.Empty;
	public string habitatID = "-1";
	public string bestInteractionType = "-1";
	public float energyGainPerMinute;
	public float gemMultiplier = 1f;
	public string birthAnnouncementName = "-1";
	public bool isRare;
	public int postBirthStarReward;
	public string[] parents = new string[0];
	public string[] randomNames = new string[0];

	public override void LoadEntry()
	{
		defName = LoadString("DefName");
		defID = LoadString("DefID");
		storeName = LocalizationData.instance.Get(LoadString("StoreNameLRef"));
		description = LocalizationData.instance.Get(LoadString("DescriptionLRef"));
		habitatID = LoadString("HabitatIDRef");
		bestInteractionType = LoadString("BestInteractionType");
		energyGainPerMinute = LoadFloat("EnergyGainPerMinute");
		gemMultiplier = LoadFloat("GemMultiplier");
		birthAnnouncementName = LoadString("BirthAnnouncementName");
		isRare = LoadBool("IsRare");
		postBirthStarReward = LoadInt("PostBirthStarReward");
		string parentsRef = LoadString("ParentsRef");
		// "-1" gives an empty array, which BreedData.GetPossibleBabies treats as a species any
		// pair can have; "A+B&C+D" gives the two pairs "A+B" and "C+D".
		parents = parentsRef == "-1" ? new string[0] : parentsRef.Split('&');
		// A column without '&' becomes a single name, and Split never returns an empty array, so
		// GetRandomName has at least one entry.
		randomNames = LoadString("RandomNames").Split('&');
	}

	public string GetRandomName()
	{
		// The int overload of Random.Range excludes its upper bound, so with three names the index
		// is 0, 1 or 2.
		return randomNames[UnityEngine.Random.Range(0, randomNames.Length)];
	}
}

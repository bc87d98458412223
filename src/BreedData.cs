using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the breed species and habitat charts and the breeding rules: which species two parents can
/// have as a baby, the odds of each, what breeding costs and how long it takes, and the experience
/// each bunny level needs.
/// </summary>
public class BreedData : MonoBehaviour
{
	public static BreedData instance = null;

	public BreedSpeciesDef[] speciesDefs = new BreedSpeciesDef[0];
	public HabitatDef[] habitatDefs = new HabitatDef[0];

	// gems paid to start breeding
	public int breedingCost = 10;
	// seconds a dance floor breeds before the egg appears
	public float breedTime = 60f;
	// chance weight of a common baby against a rare one
	public float commonBabyOdds = 10f;
	public float rareBabyOdds = 1f;
	// experience a bunny needs for each level; index 1 is the first level
	public int[] experiencePerLevel = { 0, 0, 100, 250, 500, 1000, 2000, 4000, 8000, 16000, 32000 };

	public bool initted = false;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// Loads the charts only once; the callback is invoked on every call.
	/// </summary>
	public void init(Action callBack)
	{
		if (!initted)
		{
			initted = true;
			if (!MonoSingletonNoCreate<DebugManager>.instance.dontReloadCSVs)
			{
				LoadCSVBreedCharts();
			}
		}
		callBack.Invoke();
	}

	public void LoadCSVBreedCharts()
	{
		speciesDefs = CSVReader<BreedSpeciesDef>.LoadCSV("BreedSpeciesChart", ItemData.GetChartText("BreedSpeciesChart")).ToArray();
		habitatDefs = CSVReader<HabitatDef>.LoadCSV("HabitatChart", ItemData.GetChartText("HabitatChart")).ToArray();
	}

	public BreedSpeciesDef GetSpeciesDefWithID(string inID)
	{
		foreach (BreedSpeciesDef def in speciesDefs)
		{
			if (def.defID == inID)
			{
				return def;
			}
		}
		return null;
	}

	public HabitatDef GetHabitatDefWithID(string inID)
	{
		foreach (HabitatDef def in habitatDefs)
		{
			if (def.defID == inID)
			{
				return def;
			}
		}
		return null;
	}

	/// <summary>
	/// Every species whose parents list names this pair, in either order, or that any pair can have.
	/// </summary>
	public List<BreedSpeciesDef> GetPossibleBabies(BreedSpeciesDef inParent0, BreedSpeciesDef inParent1)
	{
		List<BreedSpeciesDef> babies = new List<BreedSpeciesDef>();
		string pair = inParent0.defID + "+" + inParent1.defID;
		string pairReversed = inParent1.defID + "+" + inParent0.defID;
		foreach (BreedSpeciesDef def in speciesDefs)
		{
			if (def.parents.Length == 0 || Array.IndexOf(def.parents, pair) >= 0 || Array.IndexOf(def.parents, pairReversed) >= 0)
			{
				babies.Add(def);
			}
		}
		return babies;
	}

	/// <summary>
	/// Picks the baby of two parents by the odds: a rare species is picked less often than a common one.
	/// </summary>
	public BreedSpeciesDef PickBaby(BreedSpeciesDef inParent0, BreedSpeciesDef inParent1)
	{
		List<ProportionValue<BreedSpeciesDef>> odds = new List<ProportionValue<BreedSpeciesDef>>();
		foreach (BreedSpeciesDef def in GetPossibleBabies(inParent0, inParent1))
		{
			odds.Add(ProportionValue.Create(def.isRare ? rareBabyOdds : commonBabyOdds, def));
		}
		if (odds.Count == 0)
		{
			return inParent0;
		}
		return odds.ChooseByRandom();
	}
}

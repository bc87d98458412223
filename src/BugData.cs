/*
 * Loads the bug pattern chart once and builds the weighted table that GetRandomPatternID draws
 * from. It also keeps a collected count per pattern, stored in PlayerPrefs under "BugOwned" plus
 * the pattern id so it lasts across restarts. init must run before a random pick, because the
 * table stays empty until LoadCSVBugChart fills it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the bug patterns and how many bugs of each pattern the player has collected.
/// </summary>
public class BugData : MonoSingleton<BugData>
{
	public GameObject bugPrefab;
	public BugPatternDef[] patternDefs = new BugPatternDef[0];

	private List<ProportionValue<int>> patternProportion = new List<ProportionValue<int>>();
	private bool initted = false;

	public void init(Action callBack)
	{
		if (!initted)
		{
			initted = true;
			LoadCSVBugChart();
		}
		callBack.Invoke();
	}

	public void LoadCSVBugChart()
	{
		patternDefs = CSVReader<BugPatternDef>.LoadCSV("BugPatternChart", ItemData.GetChartText("BugPatternChart")).ToArray();
		// Clearing first makes a reload replace the weights instead of adding a second entry for
		// each pattern.
		patternProportion.Clear();
		foreach (BugPatternDef patternDef in patternDefs)
		{
			// A pattern never collected reads back as 0.
			patternDef.ownedNumber = PlayerPrefs.GetInt("BugOwned" + patternDef.patternID, 0);
			patternProportion.Add(ProportionValue.Create(patternDef.frequency, patternDef.patternID));
		}
	}

	public BugPatternDef GetPatternDefWithID(int inPatternID)
	{
		foreach (BugPatternDef patternDef in patternDefs)
		{
			if (patternDef.patternID == inPatternID)
			{
				return patternDef;
			}
		}
		Debug.Log("ERROR: Cannot find BugPatternDef with ID: " + inPatternID);
		return null;
	}

	// A pattern picked with the chance of its frequency among all patterns.
	public int GetRandomPatternID()
	{
		return patternProportion.ChooseByRandom();
	}

	public void CollectBugWithPatternID(int inPatternID)
	{
		BugPatternDef patternDef = GetPatternDefWithID(inPatternID);
		if (patternDef != null)
		{
			patternDef.ownedNumber++;
			// The count is written at each collection, so it holds even if the game stops before
			// any later save.
			PlayerPrefs.SetInt("BugOwned" + inPatternID, patternDef.ownedNumber);
		}
	}
}

using System;
using UnityEngine;

/// <summary>
/// One row of the bug pattern chart: a bug's look, its spawn weight and how many the player owns.
/// </summary>
[Serializable]
public class BugPatternDef : CSVReaderItemBase
{
	public int patternID;
	public string patternName = string.Empty;
	public string iconName = string.Empty;
	public Texture2D patternTex;
	public bool isRare;
	public float frequency;
	public int ownedNumber;

	public override void LoadEntry()
	{
		patternID = LoadInt("PatternID");
		patternName = LocalizationData.instance.Get(LoadString("NameLRef"));
		iconName = LoadString("IconName");
		patternTex = Resources.Load(LoadString("PatternTexture")) as Texture2D;
		isRare = LoadBool("IsRare");
		frequency = LoadFloat("Frequency");
	}
}

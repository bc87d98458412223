using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of the localization chart: the text of one string ID in each language column.
/// </summary>
[Serializable]
public class LocalizationDef : CSVReaderItemBase
{
	public string defID = "-1";
	public string[] texts;

	public override void LoadEntry()
	{
		defID = LoadString("DefID");
		texts = new string[LocalizationData.languages.Length];
		for (int i = 0; i < texts.Length; i++)
		{
			texts[i] = LoadString(LocalizationData.GetFieldNameFromSystemLanguage(LocalizationData.languages[i]));
		}
	}
}

/// <summary>
/// Gives the text of a string ID in the current language; the chart loads on first use.
/// </summary>
public class LocalizationData : MonoSingleton<LocalizationData>
{
	// The languages the game ships, in the order of their language index.
	public static readonly SystemLanguage[] languages = new SystemLanguage[]
	{
		SystemLanguage.English, SystemLanguage.French, SystemLanguage.German, SystemLanguage.Spanish, SystemLanguage.Portuguese
	};

	private SystemLanguage _currentLanguage;
	private bool languageSet = false;
	private Dictionary<string, string[]> strings;

	/// <summary>
	/// Starts as the device language, or English when the game does not ship that language.
	/// </summary>
	public SystemLanguage currentLanguage
	{
		get
		{
			if (!languageSet)
			{
				languageSet = true;
				_currentLanguage = Array.IndexOf(languages, Application.systemLanguage) >= 0 ? Application.systemLanguage : SystemLanguage.English;
			}
			return _currentLanguage;
		}
		set
		{
			_currentLanguage = value;
			languageSet = true;
		}
	}

	public void LoadCSVLocalizationChart()
	{
		strings = new Dictionary<string, string[]>();
		foreach (LocalizationDef def in CSVReader<LocalizationDef>.LoadCSV("LocalizationChart", ItemData.GetChartText("LocalizationChart")))
		{
			strings[def.defID] = def.texts;
		}
	}

	/// <summary>
	/// The text in the current language, else in English; an unknown ID gives the ID itself.
	/// </summary>
	public string Get(string inID)
	{
		if (strings == null)
		{
			LoadCSVLocalizationChart();
		}
		string[] texts;
		if (inID == null || !strings.TryGetValue(inID, out texts))
		{
			Debug.LogWarning("LocalizationData: no string with ID " + inID);
			return inID;
		}
		string text = texts[GetLangIndex()];
		return string.IsNullOrEmpty(text) ? texts[0] : text;
	}

	public int GetLangIndex()
	{
		return Math.Max(0, Array.IndexOf(languages, currentLanguage));
	}

	public int GetMaxLang()
	{
		return languages.Length;
	}

	public static string GetString(string inID)
	{
		return instance.Get(inID);
	}

	public static string Format(string inID, params object[] args)
	{
		return string.Format(GetString(inID), args);
	}

	/// <summary>
	/// The language's column in the chart and its code in web addresses, e.g. "en".
	/// </summary>
	public static string GetFieldNameFromSystemLanguage(SystemLanguage inLanguage)
	{
		switch (inLanguage)
		{
		case SystemLanguage.French:
			return "fr";
		case SystemLanguage.German:
			return "de";
		case SystemLanguage.Spanish:
			return "es";
		case SystemLanguage.Portuguese:
			return "pt";
		default:
			return "en";
		}
	}
}

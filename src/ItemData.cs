/*
 * Keeps the item catalogue in six arrays, one per InventoryType, plus the furniture colour table.
 * init loads the charts once through LoadCSVItemCharts, which empties every array and the ID cache
 * before the loaders run. AddNewItemDef grows the matching array by one for each new def. Lookups
 * scan the arrays in order; only the by-ID lookup remembers its hits, in itemDefCache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds every item definition, one list per InventoryType, loaded from the item charts.
/// </summary>
public class ItemData : MonoSingleton<ItemData>
{
	// Icon atlases by slot: 1 furniture, 3 decorations, 4 bunnies.
	public exAtlas[] atlases = new exAtlas[5];
	public GameObject decorationInGamePrefab;

	public InventoryItemDef[] bunnyDefs = new InventoryItemDef[0];
	public InventoryItemDef[] furnitureDefs = new InventoryItemDef[0];
	public InventoryItemDef[] decorationDefs = new InventoryItemDef[0];
	public InventoryItemDef[] veggieDefs = new InventoryItemDef[0];
	public InventoryItemDef[] seedDefs = new InventoryItemDef[0];
	public InventoryItemDef[] starStoreDefs = new InventoryItemDef[0];
	public FurnitureColorDef[] furnitureColorDefs = new FurnitureColorDef[0];

	/// <summary>
	/// Maps an ID to the def GetItemDefWithDefID found for it; only hits are stored, and
	/// LoadCSVItemCharts empties it.
	/// </summary>
	private Dictionary<string, InventoryItemDef> itemDefCache = new Dictionary<string, InventoryItemDef>();
	private bool initted = false;

	/// <summary>
	/// Loads the charts only once; the callback is invoked on every call.
	/// </summary>
	public void init(Action callBack)
	{
		if (!initted)
		{
			initted = true;
			// With the debug flag dontReloadCSVs set, the arrays keep their current contents, yet
			// initted still turns true, so later init calls never load.
			if (!MonoSingletonNoCreate<DebugManager>.instance.dontReloadCSVs)
			{
				LoadCSVItemCharts();
			}
		}
		callBack.Invoke();
	}

	/// <summary>
	/// Colours load first, since furniture rows look their colour up while loading.
	/// </summary>
	public void LoadCSVItemCharts()
	{
		// The cache holds references into the old arrays; without clearing it, lookups after a
		// reload would return defs that are no longer listed.
		itemDefCache.Clear();
		bunnyDefs = new InventoryItemDef[0];
		furnitureDefs = new InventoryItemDef[0];
		decorationDefs = new InventoryItemDef[0];
		veggieDefs = new InventoryItemDef[0];
		seedDefs = new InventoryItemDef[0];
		starStoreDefs = new InventoryItemDef[0];

		furnitureColorDefs = CSVReader<FurnitureColorDef>.LoadCSV("FurnitureColorChart", GetChartText("FurnitureColorChart")).ToArray();
		CSVReader<BunnyCSVLoad>.LoadCSV("BunnyChart", GetChartText("BunnyChart"));
		CSVReader<FurnitureCSVLoad>.LoadCSV("FurnitureChart", GetChartText("FurnitureChart"));
		CSVReader<DecorationCSVLoad>.LoadCSV("DecorationChart", GetChartText("DecorationChart"));
		CSVReader<ItemCSVLoad>.LoadCSV("PlantChart", GetChartText("PlantChart"));
		CSVReader<ItemCSVLoad>.LoadCSV("SeedChart", GetChartText("SeedChart"));
		CSVReader<ItemCSVLoad>.LoadCSV("StarStoreChart", GetChartText("StarStoreChart"));
	}

	/// <summary>
	/// A chart's text: the asset bundle copy when there is one, else Resources/Charts/NAME.
	/// </summary>
	public static string GetChartText(string chartName)
	{
		string abData = MonoSingleton<AssetBundleControl>.instance.GetCSVData(chartName);
		// An empty string from the bundle counts as absent and falls back to Resources.
		if (!string.IsNullOrEmpty(abData))
		{
			return abData;
		}
		TextAsset chart = Resources.Load("Charts/" + chartName) as TextAsset;
		if (chart == null)
		{
			Debug.LogError("Cannot find chart: " + chartName);
			// Empty text rather than null, so callers such as the CSV reader still get a string
			// when the chart is missing.
			return string.Empty;
		}
		return chart.text;
	}

	public InventoryItemDef AddNewItemDef(InventoryType inType)
	{
		InventoryItemDef itemDef = new InventoryItemDef();
		itemDef.itemType = inType;
		// An InventoryType outside these six cases leaves the def in no array, yet it is still
		// returned.
		switch (inType)
		{
		case InventoryType.Bunny:
			bunnyDefs = Append(bunnyDefs, itemDef);
			break;
		case InventoryType.Furniture:
			furnitureDefs = Append(furnitureDefs, itemDef);
			break;
		case InventoryType.Decoration:
			decorationDefs = Append(decorationDefs, itemDef);
			break;
		case InventoryType.Plant:
			veggieDefs = Append(veggieDefs, itemDef);
			break;
		case InventoryType.SeedPacket:
			seedDefs = Append(seedDefs, itemDef);
			break;
		case InventoryType.StarStore:
			starStoreDefs = Append(starStoreDefs, itemDef);
			break;
		}
		return itemDef;
	}

	private static InventoryItemDef[] Append(InventoryItemDef[] defs, InventoryItemDef itemDef)
	{
		// Array.Resize puts the items into a new array, so the caller must store the returned one;
		// each add copies the whole list, e.g. the 100th def copies 99 references.
		Array.Resize(ref defs, defs.Length + 1);
		defs[defs.Length - 1] = itemDef;
		return defs;
	}

	// Returns null if no item of any kind has the ID.
	public InventoryItemDef GetItemDefWithDefID(string inID)
	{
		if (inID == null)
		{
			return null;
		}
		if (itemDefCache.ContainsKey(inID))
		{
			return itemDefCache[inID];
		}
		// The first def with a matching ID wins, and that def is what gets cached.
		foreach (InventoryItemDef[] defs in new InventoryItemDef[][] { bunnyDefs, furnitureDefs, decorationDefs, veggieDefs, seedDefs, starStoreDefs })
		{
			foreach (InventoryItemDef itemDef in defs)
			{
				if (itemDef.defID == inID)
				{
					itemDefCache[inID] = itemDef;
					return itemDef;
				}
			}
		}
		// A miss is not cached, so each lookup of an unknown ID rescans all six arrays and logs
		// again.
		Debug.Log("ERROR: Cannot find InventoryItemDef with ID: " + inID);
		return null;
	}

	public InventoryItemDef GetItemDefWithAppleID(string inAppleID)
	{
		foreach (InventoryItemDef itemDef in starStoreDefs)
		{
			if (itemDef.starAppleID == inAppleID)
			{
				return itemDef;
			}
		}
		return null;
	}

	/// <summary>
	/// The bunny of the species with the colour; a species without that colour gives its first bunny.
	/// </summary>
	public InventoryItemDef GetBunnyItemDefWithSpeciesID(string inSpeciesID, int inColorID)
	{
		// Example: species "3" has defs of colours 2 and 5; asking for colour 5 returns that def,
		// asking for colour 7 returns the colour-2 def, the first of the species.
		InventoryItemDef firstOfSpecies = null;
		foreach (InventoryItemDef itemDef in bunnyDefs)
		{
			if (itemDef.bunnySpeciesID == inSpeciesID)
			{
				if (itemDef.bunnyColorID == inColorID)
				{
					return itemDef;
				}
				if (firstOfSpecies == null)
				{
					firstOfSpecies = itemDef;
				}
			}
		}
		if (firstOfSpecies == null)
		{
			// Logged only when the species has no def at all; a missing colour alone falls back
			// without a message.
			Debug.Log("ERROR: Cannot find bunny with species ID: " + inSpeciesID);
		}
		return firstOfSpecies;
	}

	// "-1" means no colour and gives null.
	public FurnitureColorDef GetFurnitureColorDefWithID(string inID)
	{
		foreach (FurnitureColorDef colorDef in furnitureColorDefs)
		{
			if (colorDef.defID == inID)
			{
				return colorDef;
			}
		}
		if (inID != "-1")
		{
			Debug.Log("ERROR: Cannot find FurnitureColorDef with ID: " + inID);
		}
		return null;
	}
}

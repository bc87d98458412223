/*
 * Loads world definitions from a CSV chart and picks the world for a given name, preferring a
 * seasonal variant whose month-day window contains today. WorldData registers itself as the static
 * instance in Awake and clears it in OnDestroy; init loads the chart once and then runs its
 * callback.
 */
using UnityEngine;
using System;

[Serializable]
public class WorldDef : CSVReaderItemBase
{
    public string defName = "-1";
    public long longDefID = -1;
    public string defID = "-1";

    public string worldName = "-1";
    public string seasonalArt = "-1";
    public string topLevelArt = "-1";
    public string worldEffects = "-1";
    public float cameraMinXSize;
    public float cameraMinYSize;
    public float cameraMaxXSize;
    public float cameraMaxYSize;
    public string musicTrack = "-1";
    public bool alwaysNight = false;
    public string worldXSize = "-1";
    public string worldYSize = "-1";
    
    /// <summary>
    /// Month-day text such as "12-15" with no year, or "-1" for a world with no season.
    /// </summary>
    public string startDate = "-1";
    public string endDate = "-1";
    
    public WorldDef()
    {
    }

    public override void LoadEntry()
    {
        defName = LoadString("DefName");
        defID = LoadString("DefID");
        worldName = LoadString("WorldName");
        seasonalArt = LoadString("SeasonalArt");
        topLevelArt = LoadString("TopLevelArt");
        worldEffects = LoadString("WorldEffects");
        musicTrack = LoadString("MusicTrack");
        cameraMinXSize = LoadFloat("CameraMinXSize");
        cameraMinYSize = LoadFloat("CameraMinYSize");
        cameraMaxXSize = LoadFloat("CameraMaxXSize");
        cameraMaxYSize = LoadFloat("CameraMaxYSize");
	    alwaysNight = LoadBool("AlwaysNight");
        startDate = LoadString("StartDate");
        endDate = LoadString("EndDate");
    }
}

public class WorldData : MonoBehaviour
{
	public TextAsset csvWorldChart;
	public WorldDef[] worldDefs = new WorldDef[0];

	/// <summary>
	/// Set by Awake and cleared by OnDestroy, so it is null before the component wakes and after it
	/// is destroyed.
	/// </summary>
	public static WorldData instance = null;

	public bool initted = false;
	
	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}

	public void init(Action callBack)
	{
		// initted is set only after loading, and the callback runs on every call.
		if (!initted)
		{
			//  If the debug manager is telling us not to overrwite changes we've made to the files, don't do it.
            if (!MonoSingletonNoCreate<DebugManager>.instance.dontReloadCSVs)
            {
                LoadCSVWorldChart();
            }
			
			initted = true;
		}

		callBack.Invoke();
	}

	// Returns a WorldDef with the matching Name in inName.
	// Returns null if no matching world could be found based on the name passed.
	public WorldDef GetWorldDefWithName(string inName)
	{			
        // Holds the first undated match as a fallback; a dated entry in season returns at once,
        // wherever it sits in the array.
        WorldDef worldDef = null;
		
		// Check to see if we have a seasonal item
		double serverTime = EpochUtils.getNowUTCSeconds();
		int curMonth = EpochUtils.secondsToMonth(serverTime);
		int curDay = EpochUtils.secondsToDay(serverTime);
		
		foreach(WorldDef wDef in worldDefs)
		{
			// If we've found a name that matches
			if (wDef.worldName == inName)
			{
                // If this doesn't have dates attached, this is our default
                if (worldDef == null && wDef.startDate == "-1")
                {
                    worldDef = wDef;
                }
                else if (wDef.startDate != "-1")
                {
                    // Parse out the dates
                    string[] sDate = wDef.startDate.Split('-');
                    string[] eDate = wDef.endDate.Split('-');

                    // Dates are month-day pairs split on '-', so "12-15" yields month 12 and day
                    // 15.
                    int sMonth = Convert.ToInt32(sDate[0]);
                    int sDay = Convert.ToInt32(sDate[1]);

                    int eMonth = Convert.ToInt32(eDate[0]);
                    int eDay = Convert.ToInt32(eDate[1]);

                    DateTime itemStartDate = new DateTime(System.DateTime.Now.Year, sMonth, sDay);
                    // An end month before the start month means the window crosses the new year,
                    // so the end falls in the following year.
                    DateTime itemEndDate = new DateTime((eMonth < sMonth) ? System.DateTime.Now.Year + 1 : System.DateTime.Now.Year, eMonth, eDay);
                    DateTime curDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);

                    // A season spanning the new year may have started last year
                    if (eMonth < sMonth && curDate < itemStartDate)
                    {
                        // Example: window 12-15 to 01-10 on January 5; the start Dec 15 is after
                        // today, so both ends shift back a year to Dec 15 last year through Jan 10
                        // this year, which contains Jan 5.
                        itemStartDate = itemStartDate.AddYears(-1);
                        itemEndDate = itemEndDate.AddYears(-1);
                    }
                    
                    // Both ends are inclusive and compared by date only, using the device's local
                    // clock.
                    if (curDate >= itemStartDate && curDate <= itemEndDate)
                    {
                        Debug.Log("WorldData: Using seasonal world " + wDef.defName);
                        return wDef;
                    }
                }
			}
		}
		
        // With no undated match and no season in range, the result is null and an error is logged.
        if (worldDef == null)
        {
            Debug.LogError ("Cannot find World Definition with name: " + inName);
            return null;
        }

        Debug.Log("WorldData: Using default world " + worldDef.defName);

        return worldDef;
	}

	public void LoadCSVWorldChart()
	{
        // Try to load from AB first
        string abData = MonoSingleton<AssetBundleControl>.instance.GetCSVData("WorldChart");
        // Non-empty asset bundle text wins; csvWorldChart is only read when the bundle has no
        // WorldChart data.
        if (!string.IsNullOrEmpty(abData))
        {
             worldDefs = CSVReader<WorldDef>.LoadCSV("WorldChart", abData).ToArray();
        }
        else
        {
             worldDefs = CSVReader<WorldDef>.LoadCSV("WorldChart", csvWorldChart.text).ToArray();
        }
	}
}

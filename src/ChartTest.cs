/*
 * Compares an old and a new copy of one data chart for testing. TestChart loads dir/Name.txt from
 * both directories through file URLs. CompareCharts then turns every line after the header into a
 * dictionary entry keyed by its first comma field. Each old id is mapped through
 * SaveIDs2NewIDs.GetNewDefId and looked up in the new data, and misses are logged as errors. When
 * the new file has more lines, new ids that have no old key are also logged. Start must have run
 * before TestChart, since it creates the dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChartTest: MonoBehaviour {

    /// <summary>
    /// The enum value's name becomes the file name, so SEEDCHART loads SEEDCHART.txt.
    /// </summary>
    public enum chartNames
    {
        BUGCOLLECTION,			
        BUNNYEXPERIENCECHART,	
        BUNNYSTORECHART,        
        COLORCHART,				
        DECORATIONCHART,		
        FURNITURECHART,			
        FURNITURECOLORCHART,	
        GIFTCHART,				
        HABITATCHART,			
        LOCALIZATION, 
        PATTERNCHART,
        PLAYERDIGCHART,         
        PLAYEREXPERIENCECHART,	
        PLAYERQUESTCHART,		
        QUESTS,                 
        SEEDCHART,				
        SPECIESCHART,			
        SPECIESCOMBOS,
        STARCHART,
        VEGGIECHART,			
        WORLDCHART,
    };

    public string oldChartDir;
    public string newChartDir;

    Dictionary<string, string> oldCSVDic;
    Dictionary<string, string> newCSVDic;

    public chartNames chart;
	
	void Start ()
    {
        oldCSVDic = new Dictionary<string, string>();
        newCSVDic = new Dictionary<string, string>();
	}

    public void TestChart()
    {
        print("Test Chart: " + chart);

        // Emptied before each run, so calling TestChart again does not throw on a duplicate
        // Dictionary.Add key.
        oldCSVDic.Clear();
        newCSVDic.Clear();
       
        string chartName = chart.ToString();

        downloadLocalCSV(oldChartDir,chartName);
        downloadLocalCSV(newChartDir, chartName, true);

        CompareCharts(chartName);
    }

    private void downloadLocalCSV(string dir, string csv, bool newChart = false)
    {
        string csvURL = "file://"+dir + "/" + csv + ".txt";

        print("Download CSV: " + csvURL);

        WWW csvFile = new WWW(csvURL);

        // Waits on the calling thread until the load completes, printing once per pass of the
        // loop.
        while (!csvFile.isDone)
        {
            print("Loading File: " + csvURL);
        }

        if (newChart)
        {
            newCSVDic.Add(csv, csvFile.text);
        }
        else
        {
            oldCSVDic.Add(csv, csvFile.text);
        }
        print("CSV: " + csv + " Data: " + csvFile.text);
    }

    private void CompareCharts(string csvName)
    {
        string oldCSVText = oldCSVDic[csvName];

        // Split on '\n' only, so with CRLF files each stored line keeps its trailing '\r'.
        string[] oldCSVLines = oldCSVText.Split('\n');

        Dictionary<string, string> oldCSVDataDic = new Dictionary<string, string>();

        int pos = 0;

        print("Old CSV Data");

        // Starts at 1 to skip the header row. pos counts the remaining lines from 0, blank ones
        // included.
        for (int i = 1; i < oldCSVLines.Length; i++)
        {
            string line = oldCSVLines[i];

            print(pos+" "+line);

            pos++;

            string[] splitLine = line.Split(',');

            // Blank lines are skipped, such as the one after a final newline. A repeated first
            // field throws from Add.
            if (line != string.Empty)
            {
                oldCSVDataDic.Add(splitLine[0], line);
            }
        }

        //New Chart
        string newCSVText = newCSVDic[csvName];

        Dictionary<string, string> newCSVDataDic = new Dictionary<string, string>();

        string[] newCSVLines = newCSVText.Split('\n');

        // Counts raw split lines, header and blank lines included, so a difference is logged but
        // comparison continues.
        if (oldCSVLines.Length != newCSVLines.Length)
        {
            Debug.LogError("Old Data Length: " + oldCSVLines.Length+" != "+ newCSVLines.Length);
        }

        print("New CSV Data: "+ newCSVText);

        pos = 0;

        for (int i = 1; i < newCSVLines.Length; i++)
        {
            string line = newCSVLines[i];

            print(pos+" "+line);

            pos++;

            string[] splitLine = line.Split(',');

            if (line != string.Empty)
            {
                newCSVDataDic.Add(splitLine[0], line);
            }
        }

        //Compare Charts Old to New
        pos = 0;

        foreach (KeyValuePair<string, string>KVP in oldCSVDataDic)
        {
            // The old key and its position in the enumeration of oldCSVDataDic are both passed to
            // the id mapping.
            string newDefId = SaveIDs2NewIDs.GetNewDefId(KVP.Key, pos);

            print(pos+" Old ID: "+KVP.Key+" "+KVP.Value);
            
            if (newCSVDataDic.ContainsKey(newDefId))
            {
                print(pos+" New ID: " + newDefId + " " + newCSVDataDic[newDefId] + "\n");
            }
            else
            {
                Debug.LogError(pos + " Old ID: " + KVP.Key + " Not Found\n");
            }
            pos++;
        }

        //Check for new IDs in the Chart
        if (newCSVLines.Length > oldCSVLines.Length)
        {
            pos = 0;
            foreach (KeyValuePair<string, string> KVP in newCSVDataDic)
            {
                string oldDefId = SaveIDs2NewIDs.GetKeyFromValue(KVP.Key);

                // A return of "NOKEY" means no old id maps to this new key, so the line is
                // reported as a new definition.
                if (oldDefId == "NOKEY")
                {
                    print(pos + "New Def: " + KVP.Key + " " + KVP.Value);
                }
                pos++;
            }
        }

    }
}

/*
 * Fills one level's fields from a CSV row through the base class's column loaders, and turns the
 * '&'-separated PatchesUnlocked text into an int array.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelDef : CSVReaderItemBase
{
    public int level;
    public int requiredExperience;
    public int[] patchesUnlocked;
    public int bunnyCount;
    public int giveStars;

    public override void LoadEntry()
    {
        level = LoadInt("Level");
        requiredExperience = LoadInt("RequiredExperience");
        bunnyCount = LoadInt("BunnyCount");
        var patches = LoadString("PatchesUnlocked");
        // For example, "1&2&5" becomes {1, 2, 5}. An empty cell splits into one empty part, which
        // int.Parse rejects with a FormatException.
        var patchParts = patches.Split(new char[] { '&' });
        patchesUnlocked = new int[patchParts.Length];
        for (int i = 0; i < patchParts.Length; i++)
        {
            patchesUnlocked[i] = int.Parse(patchParts[i]);
        }
        giveStars = LoadInt("GiveStars");
    }
}

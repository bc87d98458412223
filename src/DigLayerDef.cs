/*
 * Loads a dig layer's ID, cost, experience reward and required level from a CSV row, then shows
 * that level on the layer's label.
 */
using UnityEngine;
[System.Serializable]
public class DigLayerDef : CSVReaderItemBase 
{
    public int layerID;
    public int cost;
    public int giveExperience;
    public int requiredLevel;
    public override void LoadEntry()
    {
        layerID = LoadInt("LayerID");

        cost = LoadInt("Cost");
        giveExperience = LoadInt("GiveExperience");
        requiredLevel = LoadInt("RequiredLevel");

        // layerID must index digLayerLabels; a null slot skips the label.
        if (PlayerData.instance.digLayerLabels[layerID] != null)
        {
            PlayerData.instance.digLayerLabels[layerID].text = LocalizationData.GetString("4227") + " " + requiredLevel.ToString() ;
        }
    }
}

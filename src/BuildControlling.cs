/*
 * Holds build settings as serialized fields: an asset bundle controller, the scene list, run and
 * replace flags, and pre-process, post-process and build-number toggles. It also keeps a list of
 * named build items beside a default item name. No logic runs here; the values are only stored for
 * other code to read.
 */
using System;
using System.Collections.Generic;

public class BuildControl : MonoSingleton<BuildControl> {

    public AssetBundleControl assetBundleControl;

    public string[] scenes;

    public bool runAfterBuilding;
    public bool replaceCurrentProject;

    public string defaultBuildItemName = "Debug";

    public List<BuildControlItem> buildItemList = new List<BuildControlItem>();
    public bool runPreProcess = true;
    public bool runPostProcess = true;
    public bool incrementBuildNumber = true;

}



/// <summary>
/// Serializable, so each item's fields are saved and edited as part of buildItemList.
/// </summary>
[System.Serializable]
public class BuildControlItem
{
    public string name = "Untitled";
    public string projectFolder = "TTBuild";
    public bool devMode;
    public bool allowDebug;
    public bool connectProfiler;
    public bool symLinkLibraries;
}

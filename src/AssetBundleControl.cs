/*
 * Downloads versioned asset bundles, extracts their textures, audio clips and text assets, and
 * plugs them into materials, atlases and audio items, then loads CSV chart files from the server
 * or from local storage. init picks the route. With reloadVersionNumbersFromServer it gets version
 * strings from the server, or from versions.txt when offline, and sets each bundle's fileName.
 * UpdateBundleList then downloads the bundles one by one, ProcessLoadedAssets applies them and
 * ProccessCSVFiles runs last; otherwise only the CSV step runs. Charts come from the server when
 * localCSV_Version and serverCSV_Version differ, and callers get results through the callbacks
 * stored by init and through GetCSVData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#region ENUMS

/// <summary>
/// Kind of asset an AssetBundleAssetItem holds; LoadAssetItems uses it to choose which type to
/// request from the bundle and which loaded field to fill.
/// </summary>
public enum AssetBundleAssetItemType
{
    Texture2D,
    TextAsset,
    AudioClip
}

public enum AssetBundlePlatform
{
    iOS,
    Android
}

public enum AssetBundleQuality
{
    LQ,
    SD,
    HD,
    OTHER
}

#endregion

#region helper classes

/// <summary>
/// One asset inside a bundle: its name in the bundle, its type, where ProcessLoadedAssets should
/// put it, and the object loaded at runtime.
/// </summary>
[System.Serializable]
public class AssetBundleAssetItem
{
    public string fileName;
    public AssetBundleAssetItemType itemType;
    /// <summary>
    /// Editor-assigned copy; GetBundledTextAsset returns this instead of the bundled one when
    /// DebugManager.dontUseAssetBundles is set.
    /// </summary>
    public TextAsset localTextAsset;
    public Texture2D localTexture2DAsset;
    public AudioClip localAudioClipAsset;
    public bool textureResize; // to resize or not
    [NonSerialized]
    public int textureOldSize; // to store original texture size after resize
    /// <summary>
    /// Shader property on targetTexture2DMaterial that receives the loaded texture.
    /// </summary>
    public string targetTexture2DMaterialParam = "_MainTex";
    public Material targetTexture2DMaterial = null;
    public exAtlas targetTexture2DAtlas = null;
    /// <summary>
    /// Name of the AudioItem whose first sub-item clip gets the loaded AudioClip; empty means the
    /// item has no audio target.
    /// </summary>
    public string targetAudioClipControllerID = string.Empty;
    /// <summary>
    /// Filled from the bundle by LoadAssetItems at runtime and not serialized, so it is never
    /// stored with the scene.
    /// </summary>
    [NonSerialized]
    public TextAsset loadedTextAsset;
    [NonSerialized]
    public Texture2D loadedTexture2DAsset;
    [NonSerialized]
    public AudioClip loadedAudioClipAsset;
}

/// <summary>
/// One downloadable bundle with its versioned file name, its load state and the assets to extract
/// from it.
/// </summary>
[System.Serializable]
public class AssetBundleItem
{
    public string name = string.Empty;
    public AssetBundlePlatform platform;
    public AssetBundleQuality quality;
    public bool enabled = true;
    /// <summary>
    /// Versioned name used in the download URL; reloadVersions overwrites it, e.g. with
    /// "CSVCharts12", giving "CSVCharts12.unity3d".
    /// </summary>
    public string fileName = string.Empty;
    public string splashDescription = string.Empty;
    /// <summary>
    /// Set by StartDownload on failure; UpdateBundleList stops at the first bundle with this set,
    /// and deInit clears it.
    /// </summary>
    public bool failedLoading;
    /// <summary>
    /// True once StartDownload has ended, whether it succeeded or failed; UpdateBundleList skips
    /// finished bundles.
    /// </summary>
    [NonSerialized]
    public bool finishedLoad;
    [NonSerialized]
    public AssetBundle bundle;
    /// <summary>
    /// Non-null only while StartDownload is waiting on the download; it is cleared on both
    /// outcomes.
    /// </summary>
    [NonSerialized]
    public BundleDownloadHandle handle;

    public List<AssetBundleAssetItem> assets = new List<AssetBundleAssetItem>();

    /// <summary>
    /// Coroutine that downloads this bundle through BundleLoader and waits until its state leaves
    /// Downloading. On success it keeps the AssetBundle and loads the listed assets. Either way
    /// finishedLoad becomes true and failedLoading records the outcome, which UpdateBundleList
    /// reads after yielding on this coroutine.
    /// </summary>
    public IEnumerator StartDownload()
    {
        Debug.Log("Starting network download of AssetBundleItem: " + name + " from URL=" + MonoSingletonNoCreate<NetworkControl>.instance.assetBundleURL + fileName + ".unity3d");

        handle = BundleLoader.Instance.Download(MonoSingletonNoCreate<NetworkControl>.instance.assetBundleURL + fileName + ".unity3d", true);

        // Polled once per frame; the splash text is only set for downloads that are not cached, so
        // cached loads show no download message.
        while (handle.state == BundleDownloadState.Downloading)
        {
            yield return new WaitForEndOfFrame();
            if (!handle.IsCached())
            {
                MonoSingletonNoCreate<SplashScreen>.instance.SetText(splashDescription);
            }
        }

        // Any state other than Success, including Failure, takes the failure branch.
        if (handle.state == BundleDownloadState.Success)
        {
            MonoSingletonNoCreate<SplashScreen>.instance.SetText(LocalizationData.GetString("4419"));
            finishedLoad = true;
            failedLoading = false;

            bundle = handle.asset;

            this.handle = null;

            // load all items from that particular bundle
            LoadAssetItems();
        }
        else
        {
            finishedLoad = true;
            failedLoading = true;

            this.handle = null;
        }
    }

    /// <summary>
    /// Loads each asset by name and type, but only into a field that is still null, so assets
    /// already loaded survive repeated calls. An error is logged when none of the three loaded
    /// fields is set after the attempt, for example when fileName does not match an asset in the
    /// bundle.
    /// </summary>
    private void LoadAssetItems()
    {
        foreach (AssetBundleAssetItem assetItem in assets)
        {
            switch (assetItem.itemType)
            {
                case AssetBundleAssetItemType.TextAsset:
                    if (assetItem.loadedTextAsset == null)
                    {
                        assetItem.loadedTextAsset = (TextAsset)bundle.LoadAsset(assetItem.fileName, typeof(TextAsset));
                    }
                    break;

                case AssetBundleAssetItemType.Texture2D:
                    if (assetItem.loadedTexture2DAsset == null)
                    {
                        assetItem.loadedTexture2DAsset = (Texture2D)bundle.LoadAsset(assetItem.fileName, typeof(Texture2D));
                    }
                    break;

                case AssetBundleAssetItemType.AudioClip:
                    if (assetItem.loadedAudioClipAsset == null)
                    {
                        assetItem.loadedAudioClipAsset = (AudioClip)bundle.LoadAsset(assetItem.fileName, typeof(AudioClip));
                    }
                    break;
            }
            
            if ((assetItem.loadedTextAsset == null) && (assetItem.loadedTexture2DAsset == null) && (assetItem.loadedAudioClipAsset == null))
            {
                Debug.LogError("Failed to load asset: " + assetItem.fileName + " from bundle: " + name);
            }
        }
    }
}
#endregion

/// <summary>
/// In play mode GetCSVData returns an empty string until ProccessCSVFiles has created the CSV
/// cache.
/// </summary>
public class AssetBundleControl : MonoSingleton<AssetBundleControl>
{
	/// <summary>
	/// Set by the first init; later init calls only reapply assets and call back. deInit clears it.
	/// </summary>
	private bool _initted = false;
	/// <summary>
	/// Chooses whether init fetches asset versions and downloads bundles before the CSV step.
	/// </summary>
	public bool reloadVersionNumbersFromServer = false;
	/// <summary>
	/// Chart names; each maps to "&lt;name&gt;Chart.txt" on the server and in the local Charts
	/// folder.
	/// </summary>
	public string[] csvFiles;
	/// <summary>
	/// Chart text keyed by chart name; null until ProccessCSVFiles or an edit-mode GetCSVData
	/// creates it.
	/// </summary>
	private Dictionary<string, string> csvDic;

    public List<AssetBundleItem> bundleList = new List<AssetBundleItem>();

	/// <summary>
	/// Parsed from the CSVCharts version string, e.g. "CSVCharts12" gives 12; when it differs from
	/// localCSV_Version the charts come from the server.
	/// </summary>
	public int serverCSV_Version = 0;
	/// <summary>
	/// CSV version read from versions.txt by loadLastUsedVersions.
	/// </summary>
	public int localCSV_Version = 0;
	
    private System.Action _failureCallBack;
    private System.Action _successCallBack;

    /// <summary>
    /// Used by ClearTargetAssets; ProcessLoadedAssets looks up the AudioController singleton
    /// instead.
    /// </summary>
    public AudioController audioController;

	/// <summary>
	/// Latest version map passed to reloadVersions, keyed by bundle name.
	/// </summary>
	private Dictionary<string, string> _assetVersions;
	public Dictionary<string, string> assetVersions { get { return _assetVersions; } }
	
	/// <summary>
	/// Lets the next init run the full load path again and clears each bundle's failedLoading flag.
	/// </summary>
	public void deInit()
	{
		_initted = false;
		foreach (AssetBundleItem item in this.bundleList)
		{
			item.failedLoading = false;
		}
	}
	
    public void init (System.Action callBack, System.Action failureCallBack, bool offLine)
    {
        // A repeat call skips downloading: it reapplies the textures and clips still held and
        // calls back at once.
        if (this._initted)
        {
			this.ProcessLoadedAssets(false);
			callBack();
			return;
		}
		
		_successCallBack = callBack;
		_failureCallBack = failureCallBack;
		
        this._initted = true;
		// With reloadVersionNumbersFromServer the asset versions come first (from the server, or
		// the last used ones offline): their bundles load, then the CSV step, which compares the
		// CSV version they give with the saved one.
		if (reloadVersionNumbersFromServer)
		{
			// The wrapper restores the caller's callback before starting the CSV step, so
			// ProccessCSVFiles ends by invoking the original callBack rather than this wrapper.
			_successCallBack = delegate { _successCallBack = callBack; StartCoroutine(ProccessCSVFiles()); };
			// Offline, the server call is skipped and versions.txt supplies the versions; if that
			// file is missing the failure callback runs.
			if (offLine) gotNewAssetVersionsFromServerFail(); else updateAssetVersionNumbersFromServer();
			return;
		}
		StartCoroutine(ProccessCSVFiles());
    }

    # region SERVER-VERSION-UPDATE
    // here we make a call to the server to retrieve asset version numbers
    private void updateAssetVersionNumbersFromServer()
    {
        MonoSingletonNoCreate<NetworkControl>.instance.reloadAssetBundles(gotNewAssetVersionsFromServer, gotNewAssetVersionsFromServerFail);
    }

    // here we receive all version numbers from server and do the trick
    private void gotNewAssetVersionsFromServer (object dataObj = null, string binary = "")
    {
        // Each value becomes bundle name plus version, e.g. code "abCC" with 12 gives key
        // "CSVCharts" and value "CSVCharts12". If the response has no "aV" entry, neither callback
        // is invoked from here.
        Dictionary<string, object> dic = (Dictionary<string, object>)dataObj;

        if (dic.ContainsKey("aV"))
        {
            var assetVersions = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> assetVersion in (dic["aV"] as Dictionary<string, object>))
            {
                // Codes that translateAssetName does not know become an empty-string key.
                var assetName = MonoSingleton<AssetBundleControl>.instance.translateAssetName(assetVersion.Key);
                assetVersions[assetName] = assetName + string.Empty + assetVersion.Value.ToString();
            }
            MonoSingleton<AssetBundleControl>.instance.reloadVersions(assetVersions, true);
            startLoadingAssetBundlesFromCDN();
        }
    }

	/// <summary>
	/// Falls back to versions.txt; without that file the load cannot go on and the failure callback
	/// runs.
	/// </summary>
	private void gotNewAssetVersionsFromServerFail (object dataObj = null, string binary = "")
	{
		// Offline or on server failure the versions last used are read back from disk.
		if (loadLastUsedVersions())
		{
			startLoadingAssetBundlesFromCDN();
		}
		else
		{
			_failureCallBack();
		}
	}

    private void startLoadingAssetBundlesFromCDN()
    {
        StartCoroutine(UpdateBundleList());
    }
    #endregion
	
    /// <summary>
    /// Linear search by name; returns the first match or null.
    /// </summary>
    public AssetBundleItem GetAssetBundleItem(string inName)
    {
        foreach (AssetBundleItem item in bundleList)
        {
            if (item.name == inName)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Detaches textures and clips from their targets, for enabled bundles only; this undoes what
    /// ProcessLoadedAssets assigned.
    /// </summary>
    public void ClearTargetAssets()
    {
        foreach (AssetBundleItem bundleItem in bundleList)
        {
            if (bundleItem.enabled)
            {
                foreach (AssetBundleAssetItem assetItem in bundleItem.assets)
                {
                    if (assetItem.targetTexture2DMaterial != null)
                    {
                        assetItem.targetTexture2DMaterial.SetTexture(assetItem.targetTexture2DMaterialParam, null);

                        // The atlas is only cleared when the item also has a material target.
                        if (assetItem.targetTexture2DAtlas != null)
                        {
                            assetItem.targetTexture2DAtlas.texture = null;
                        }
                    }

                    if (assetItem.targetAudioClipControllerID != string.Empty)
                    {
                        // The break leaves only the inner loop, so a matching name in another
                        // category is also cleared.
                        foreach (AudioCategory audioCat in audioController.AudioCategories)
                        {
                            foreach (AudioItem audioItem in audioCat.AudioItems)
                            {
                                if (audioItem.Name == assetItem.targetAudioClipControllerID)
                                {
                                    audioItem.subItems[0].Clip = null;
                                    break;
                                }
                                
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pushes each loaded texture and audio clip into its targets and unloads the bundles with
    /// Unload(false), which keeps objects already loaded from them usable. It then drops the item's
    /// texture and clip references.
    /// </summary>
    public void ProcessLoadedAssets(bool inUseLocal)
    {
        // Outside play mode the debug flags are not consulted and the assets are always applied.
        if (Application.isPlaying)
        {
            if (MonoSingletonNoCreate<DebugManager>.instance.dontUseAssetBundles || MonoSingletonNoCreate<DebugManager>.instance.dontLoadFromDatabaseOrUseLocalStorage)
			{
				return;
			}
        }

        foreach (AssetBundleItem bundleItem in bundleList)
        {
            foreach (AssetBundleAssetItem assetItem in bundleItem.assets)
            {
                if (assetItem.loadedTexture2DAsset != null)
                {
                    // The loaded texture goes to whichever targets the item has set.
                    if (assetItem.targetTexture2DMaterial != null)
                    {
                        assetItem.targetTexture2DMaterial.SetTexture(assetItem.targetTexture2DMaterialParam, assetItem.loadedTexture2DAsset);
                    }

                    if (assetItem.targetTexture2DAtlas != null)
                    {
                        assetItem.targetTexture2DAtlas.texture = assetItem.loadedTexture2DAsset;
                    }
                }

                // Only the first sub-item of the matching AudioItem is replaced; if no
                // AudioController singleton exists, the clip is not applied.
                if (assetItem.targetAudioClipControllerID != string.Empty && assetItem.loadedAudioClipAsset != null)
                {
                    AudioController controller = null;

					controller = SingletonMonoBehaviour<AudioController>.Instance;

                    if (controller != null)
                    {
                        foreach (AudioCategory audioCat in controller.AudioCategories)
                        {
                            foreach (AudioItem audioItem in audioCat.AudioItems)
                            {
                                if (audioItem.Name == assetItem.targetAudioClipControllerID)
                                {
                                    audioItem.subItems[0].Clip = assetItem.loadedAudioClipAsset;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (bundleItem.bundle != null)
                {
                    bundleItem.bundle.Unload(false);
                }
            }

            // Only texture and clip references are dropped; loadedTextAsset stays set so
            // GetBundledTextAsset keeps working afterwards.
            foreach (AssetBundleAssetItem assetItem in bundleItem.assets)
            {
                assetItem.loadedTexture2DAsset = null;
                assetItem.loadedAudioClipAsset = null;
            }
        }
    }
	
		
	/// <summary>
	/// Returns null when the bundle is unknown or the asset name is not listed, logging an error
	/// only in the second case. With dontUseAssetBundles the editor-assigned localTextAsset is
	/// returned instead.
	/// </summary>
	public TextAsset GetBundledTextAsset(string inBundleName, string inAssetName)
    {
        AssetBundleItem bundleItem = this.GetAssetBundleItem(inBundleName);

        if (bundleItem != null)
        {
            foreach (AssetBundleAssetItem assetItem in bundleItem.assets)
            {
                if (assetItem.fileName == inAssetName)
                {
                    if (MonoSingletonNoCreate<DebugManager>.instance.dontUseAssetBundles)
                    {
                        return assetItem.localTextAsset;
                    }
                    else
                    {
                        return assetItem.loadedTextAsset;
                    }
                }
            }

            Debug.LogError("Unable to find asset entry " + inAssetName + " in bundle entry " + inBundleName);
            return null;
        }
        return null;
    }
	
	/// <summary>
	/// Reads versions.txt lines of the form "name=version", e.g. "CSVCharts=CSVCharts12", into a
	/// map and sets localCSV_Version to 12 from the CSVCharts entry. Lines without '=' are skipped.
	/// With reload false only localCSV_Version is updated, which is how reloadVersions uses it.
	/// Returns false when the file cannot be read.
	/// </summary>
	public bool loadLastUsedVersions(bool reload = true)
	{
        List<string> overwriteVersions = MonoSingletonNoCreate<SaveLoadManager>.instance.readFile(Application.persistentDataPath + "/versions.txt");
        if (overwriteVersions == null)
        {
            Debug.LogError("*** no versions.txt file exists and is required in offline mode or on server failure!");
			return false;
        }

        var overwriteVersionsDic = new Dictionary<string, string>();
        foreach (var overwriteVersion in overwriteVersions)
        {
            if (overwriteVersion.Contains("="))
            {
                var keyValueStringArray = overwriteVersion.Split('=');
                if (keyValueStringArray[0] is string && keyValueStringArray[1] is string)
                overwriteVersionsDic[keyValueStringArray[0]] = keyValueStringArray[1];
            }
                
        }

        if (overwriteVersionsDic.ContainsKey("CSVCharts"))
        {
            // int.Parse throws FormatException if what remains after removing the prefix is not a
            // whole number.
            string strVer = overwriteVersionsDic["CSVCharts"].Replace("CSVCharts", string.Empty);
            this.localCSV_Version = int.Parse(strVer);
        }

        if (reload) {
            this.reloadVersions(overwriteVersionsDic, false);
        }

		return true;
	}
	
	/// <summary>
	/// Maps the server's short bundle codes to bundle names; any other code yields an empty string.
	/// </summary>
	public string translateAssetName(string strIn) 
	{
		string strRes = string.Empty;
		switch (strIn)
		{
			case "abCC":
				strRes = "CSVCharts";
				break;
			case "abAsd":
				strRes = "AtlasesSD";
				break;
			case "abAhd":
				strRes = "AtlasesHD";
				break;
			case "abA":
				strRes = "Audio";
				break;
			case "abALq":
				strRes = "Audio_LQ";
				break;
		}
		return strRes;
	}
	
    /// <summary>
    /// Stores the map, copies each version other than "0" into the matching bundle's fileName, and
    /// builds "name=version" lines in the format loadLastUsedVersions reads. serverCSV_Version is
    /// parsed from the CSVCharts entry and localCSV_Version is re-read from disk. versions.txt is
    /// rewritten only when the two differ; the decision comes from the two CSV versions alone.
    /// </summary>
    public void reloadVersions(Dictionary<string, string> inAssetVersions, bool saveToDisk)
    {
		if (inAssetVersions == null)
		{
			return;
		}

        _assetVersions = inAssetVersions;

        // put new version numbers into our bundleList
        List<string> versions = new List<string>();
        foreach (AssetBundleItem bundleItem in bundleList)
        {
            if (inAssetVersions.ContainsKey(bundleItem.name) && (inAssetVersions[bundleItem.name] != "0"))
            {
                bundleItem.fileName = inAssetVersions[bundleItem.name];
                versions.Add(bundleItem.name + "=" + bundleItem.fileName);
            }
        }

        if (inAssetVersions.ContainsKey("CSVCharts"))
        {
            string strVer = inAssetVersions["CSVCharts"].Replace("CSVCharts", string.Empty);
            this.serverCSV_Version = int.Parse(strVer);
        }

        // Must come after the serverCSV_Version update so that both numbers are current for the
        // comparison below and later in ProccessCSVFiles.
        loadLastUsedVersions(false);
        saveToDisk = !(this.localCSV_Version == this.serverCSV_Version);
        
        if (saveToDisk)
        {
			MonoSingletonNoCreate<SaveLoadManager>.instance.saveFile(Application.persistentDataPath + MonoSingletonNoCreate<SaveLoadManager>.instance.dirSlash + "versions.txt", versions.ToArray(), false);
        }
    }
	
	/// <summary>
	/// Coroutine that downloads the bundles one at a time. Each pass scans bundleList, starts and
	/// waits for the first unfinished bundle, then breaks so the next frame rescans from the top.
	/// It ends when all bundles are finished or one has failedLoading set. It then applies the
	/// assets and calls the success callback, or calls the failure callback.
	/// </summary>
	private IEnumerator UpdateBundleList()
	{		
		// Bundles from an earlier load are unloaded first; Unload(false) keeps objects already
		// taken from them.
		foreach (AssetBundleItem bundleItem in bundleList)
        {
            if (bundleItem.bundle != null)
            {
                bundleItem.bundle.Unload(false);
            }
        }
			
		bool foundUndownloadedAssetItem = true;
		bool failedLoading = false;

		while (foundUndownloadedAssetItem)
		{
			foundUndownloadedAssetItem = false;
				
			foreach (AssetBundleItem bundleItem in bundleList)
			{
				// bundles already processed are set to finished
				if (bundleItem.finishedLoad == false)
				{
					foundUndownloadedAssetItem = true;
					
					if (bundleItem.handle == null)
					{
						// Yielding on StartCoroutine waits for the whole download, which ends with
						// handle back at null and finishedLoad set.
						yield return StartCoroutine(bundleItem.StartDownload());
						break;
					}

					if (bundleItem.handle.state == BundleDownloadState.Downloading)
					{
						break;
					}
					else if (bundleItem.handle.state == BundleDownloadState.Failure)
					{
						// try again next update!
						break;
					}

				}
				
				// This check also sees bundles finished in earlier passes, so a failed download
				// stops the loop on the pass after it completes.
				if (bundleItem.failedLoading == true)
				{
					// fail, stop this version
					bundleItem.finishedLoad = false;
					failedLoading = true;
					foundUndownloadedAssetItem = false;
					break;
				}
			}
			
			yield return null;
		}
		
		if (failedLoading == false)
		{
			// finish
			this.ProcessLoadedAssets(false);
			_successCallBack();
		}
		else
        {
            if (_failureCallBack != null)
            {
            	// full failure, device is doomed
            	_failureCallBack();
			}
		}
	}
	
	/// <summary>
	/// Loads every chart in csvFiles in order, from the server when the local and server CSV
	/// versions differ and from the local Charts folder otherwise, then calls the success callback.
	/// </summary>
	private IEnumerator ProccessCSVFiles()
	{
		csvDic = new Dictionary<string, string>();
		bool server = !(this.localCSV_Version == this.serverCSV_Version);
		if(server){
			Debug.Log("+++++++ Download Server CSV ++++++");
		}else{
			Debug.Log("+++++++ Download Local CSV ++++++");
		}
		foreach(string csv in csvFiles){
			if(server){
				yield return StartCoroutine(downloadCSV(csv));
			}else{
				yield return StartCoroutine(downloadLocalCSV(csv));
			}
		}
		_successCallBack();
	}
	
	/// <summary>
	/// Fetches one chart from the server path built from ConfControl and falls back to the local
	/// copy on error. On success the text is cached and written to the Charts folder, so later runs
	/// with matching versions read it locally.
	/// </summary>
	private IEnumerator downloadCSV(string csv)
	{
			string url = ConfControl.assetURL + "/" + ConfControl.versionFolder + "/charts/" + csv + "Chart.txt";
			print ("Download Server CSV: " + csv);
			WWW www = new WWW(url);
			// Wait for download to complete
			yield return www;
			
			if (!string.IsNullOrEmpty(www.error))
			{
				yield return StartCoroutine(downloadLocalCSV(csv));
				yield break;
			}
			
			// Dictionary.Add throws ArgumentException if csvFiles lists the same name twice.
			csvDic.Add(csv,www.text);
			MonoSingletonNoCreate<SaveLoadManager>.instance.saveFile(Application.persistentDataPath +  MonoSingletonNoCreate<SaveLoadManager>.instance.dirSlash + "Charts" + MonoSingletonNoCreate<SaveLoadManager>.instance.dirSlash + csv + "Chart.txt", www.text, false);
	}
	
	private IEnumerator downloadLocalCSV(string csv)
	{
			string url = "file://" + Application.persistentDataPath +  MonoSingletonNoCreate<SaveLoadManager>.instance.dirSlash + "Charts" + MonoSingletonNoCreate<SaveLoadManager>.instance.dirSlash + csv + "Chart.txt";
			
			
			WWW www = new WWW(url);
			// Wait for download to complete
			yield return www;
			
			csvDic.Add(csv,www.text);
			yield return true;
	
	}
	
	public string GetCSVData(string csv){
		string data = string.Empty;
		if(csvDic!=null){
			if(csvDic.ContainsKey(csv)){
				data = csvDic[csv];
			}else{
				Debug.LogError("No CSV: " + csv);
			}
		}else if(Application.isPlaying == false){
			csvDic = new Dictionary<string, string>();
			
			// No coroutine runs outside play mode, so the iterator is stepped here until its load
			// completes.
			IEnumerator loader = downloadLocalCSV(csv);
			while (loader.MoveNext())
			{
				WWW pending = loader.Current as WWW;
				while (pending != null && !pending.isDone)
				{
				}
			}
			
			if(csvDic.ContainsKey(csv)){
				data = csvDic[csv];
			}else{
				Debug.LogError("No CSV: " + csv);
			}
			DestroyImmediate(this.gameObject);
		}
		return data;
	}
}

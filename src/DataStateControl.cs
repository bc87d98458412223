using System;
using UnityEngine;
using BVModels;

/// <summary>
/// The player's save as a whole: which save is loaded, reading the live den into it and writing it
/// to disk on an interval, when asked and when the app pauses or closes.
/// </summary>
public class DataStateControl : MonoSingleton<DataStateControl>
{
	public static bool applicationClosing = false;
	public static bool applicationPausing = false;

	public const string CURRENT_DATA_VERSION = "0.4";

	public const string NETWORK_STATE_NAME = "den";

	private GlobalState _loadedState;
	private GlobalState _visitedState;
	private bool _intervalsStarted = false;
	private int _diskIntervalRate = -1;
	private int _networkIntervalRate = -1;
	private int _metricsIntervalRate = -1;

	/// <summary>
	/// The loaded save lives on through the scene changes between the menu and the den.
	/// </summary>
	public override void InitFromSingleton()
	{
		DontDestroyOnLoad(gameObject);
	}

	public GlobalState loadedState
	{
		get { return _loadedState; }
	}

	public void SetLoadedState(GlobalState globalState)
	{
		_loadedState = globalState;
	}

	public void ClearLoadedState()
	{
		stopIntervals();
		_loadedState = null;
	}

	/// <summary>
	/// Hands the loaded save to every data control; with none loaded a new player's save is made.
	/// </summary>
	public GlobalState BindLoadedState()
	{
		if (UserControl.IsVisitingBuddy)
		{
			// The buddy's den (as the server keeps it) is only looked at, never saved.
			_loadedState = _visitedState ?? new GlobalState();
			_visitedState = null;
			_loadedState.saveAlias = UserControl.socialAccountOfPlayerBeingVisited.userName;
		}
		else if (_loadedState == null)
		{
			_loadedState = new GlobalState();
			_loadedState.dataVersion = CURRENT_DATA_VERSION;
			_loadedState.lastStateTs = EpochUtils.getNowUTCSeconds();
			if (string.IsNullOrEmpty(UserControl.bvIdOfCurrentPlayer))
			{
				UserControl.bvIdOfCurrentPlayer = Guid.NewGuid().ToString("N");
			}
		}
		else if (_loadedState.dataVersion == "0.3")
		{
			// A save of the old definition IDs is converted when loaded; an upgraded save skips the tutorial.
			SaveIDs2NewIDs.ShowIds(_loadedState);
			TutorialManager.needToSkipTutorialDueToUpgradedSaveFile = true;
		}
		GlobalDataControl.instance.bind(_loadedState);
		GameState gameState = _loadedState.gameData;
		GameStateDataControl.instance.bind(gameState);
		PlantPatchDataControl.instance.bind(gameState);
		BunnyDataControl.instance.bind(gameState);
		BunnyInteractingDataControl.instance.bind(gameState);
		BugDataControl.instance.bind(gameState);
		FurnitureDataControl.instance.bind(gameState);
		QuestStateDataControl.instance.bind(gameState);
		SeqPopUpStateDataControl.instance.bind(gameState);
		if (UserControl.IsMyDen)
		{
			(GlobalDataControl.instance.dataManager as GlobalDataManager).updatePlayerInfo();
		}
		return _loadedState;
	}

	/// <summary>
	/// Reads the live den into the save and writes it where asked. Nothing is saved while visiting
	/// a buddy's den.
	/// </summary>
	public void flushLatestSaveStates(bool toDisk, bool toNetwork, bool toMetrics, bool force = false)
	{
		if (_loadedState == null || !UserControl.IsMyDen || !SceneControl.gameFullyLoaded)
		{
			return;
		}
		GlobalDataControl.instance.dataManager.saveData();
		GameStateDataControl.instance.dataManager.saveData();
		PlantPatchDataControl.instance.dataManager.saveData();
		BunnyDataControl.instance.dataManager.saveData();
		BunnyInteractingDataControl.instance.dataManager.saveData();
		BugDataControl.instance.dataManager.saveData();
		FurnitureDataControl.instance.dataManager.saveData();
		QuestStateDataControl.instance.dataManager.saveData();
		SeqPopUpStateDataControl.instance.dataManager.saveData();
		_loadedState.dataVersion = CURRENT_DATA_VERSION;
		_loadedState.lastStateTs = EpochUtils.getNowUTCSeconds();
		EpochUtils.keepClock();
		_loadedState.stateId++;
		if (toDisk)
		{
			MonoSingletonNoCreate<SaveLoadManager>.instance.saveGlobalState(_loadedState);
		}
		if (toNetwork)
		{
			MonoSingletonNoCreate<NetworkControl>.instance.saveState(NETWORK_STATE_NAME, SerializerUtil.serializeGlobalState(_loadedState), PlayerData.instance.level, null, null);
		}
		if (toMetrics)
		{
			AnalyticsControl.saveData(0);
		}
	}

	/// <summary>
	/// Before the den loads: the den of a buddy being visited, or of an existing account signed in on
	/// this device, comes from the server; without an answer the den starts empty.
	/// </summary>
	public void loadStateFromServer(Action onDone)
	{
		delegateNetworkData onReply = delegate(object dataObject, string binary)
		{
			System.Collections.Generic.Dictionary<string, object> reply = dataObject as System.Collections.Generic.Dictionary<string, object>;
			GlobalState state = (reply != null && reply.ContainsKey("st")) ? SerializerUtil.deserializeGlobalState(reply["st"].ToString()) : null;
			if (state != null && UserControl.IsVisitingBuddy)
			{
				_visitedState = state;
			}
			else if (state != null)
			{
				UserControl.SetCurrentUserDataFromSaveFile(new GlobalStateSaveData(state, MonoSingletonNoCreate<SaveLoadManager>.instance.getSaveFilePath(state.bvId)));
			}
			onDone();
		};
		if (UserControl.IsVisitingBuddy)
		{
			MonoSingletonNoCreate<NetworkControl>.instance.loadState(NETWORK_STATE_NAME, onReply, onReply, UserControl.socialAccountOfPlayerBeingVisited);
		}
		else if (UserControl.isLoadingExistingSocialAccountFromServer)
		{
			MonoSingletonNoCreate<NetworkControl>.instance.loadState(NETWORK_STATE_NAME, onReply, onReply);
		}
		else
		{
			onDone();
		}
	}

	public void flushSaveStatesToDisk(float deltaTime = 0)
	{
		flushLatestSaveStates(true, false, false);
	}

	private void flushSaveStatesToNetwork(float deltaTime = 0)
	{
		flushLatestSaveStates(false, true, false);
	}

	/// <summary>
	/// Saves on the intervals the conf sets, from when the den has loaded.
	/// </summary>
	public void startIntervals()
	{
		if (_intervalsStarted)
		{
			return;
		}
		_intervalsStarted = true;
		_diskIntervalRate = ConfControl.diskIteration;
		_networkIntervalRate = ConfControl.networkIteration;
		IntervalControl.registerTimeCallBack(flushSaveStatesToDisk, _diskIntervalRate, false);
		IntervalControl.registerTimeCallBack(flushSaveStatesToNetwork, _networkIntervalRate, false);
		_metricsIntervalRate = ConfControl.metricsAnalyticsIteration;
		IntervalControl.registerTimeCallBack(AnalyticsControl.saveData, _metricsIntervalRate, false);
	}

	private void stopIntervals()
	{
		if (_intervalsStarted)
		{
			IntervalControl.removeTimeCallBack(flushSaveStatesToDisk);
			IntervalControl.removeTimeCallBack(flushSaveStatesToNetwork);
			IntervalControl.removeTimeCallBack(AnalyticsControl.saveData);
			_intervalsStarted = false;
		}
	}

	public void toggleDiskIntervalRate(int newRate)
	{
		if (newRate > 0 && newRate != _diskIntervalRate)
		{
			_diskIntervalRate = newRate;
			if (_intervalsStarted)
			{
				IntervalControl.removeTimeCallBack(flushSaveStatesToDisk);
				IntervalControl.registerTimeCallBack(flushSaveStatesToDisk, _diskIntervalRate, false);
			}
		}
	}

	public void toggleNetworkIntervalRate(int newRate)
	{
		if (newRate > 0 && newRate != _networkIntervalRate)
		{
			_networkIntervalRate = newRate;
			if (_intervalsStarted)
			{
				IntervalControl.removeTimeCallBack(flushSaveStatesToNetwork);
				IntervalControl.registerTimeCallBack(flushSaveStatesToNetwork, _networkIntervalRate, false);
			}
		}
	}

	public void toggleMetricAnalyticIntervalRate(int newRate)
	{
		if (newRate > 0 && newRate != _metricsIntervalRate)
		{
			_metricsIntervalRate = newRate;
			if (_intervalsStarted)
			{
				IntervalControl.removeTimeCallBack(AnalyticsControl.saveData);
				IntervalControl.registerTimeCallBack(AnalyticsControl.saveData, _metricsIntervalRate, false);
			}
		}
	}

	/// <summary>
	/// The time stored under key; a missing or expired one is reset to now, which is returned.
	/// </summary>
	public DateTime UpdateTimeElapsedPlayerPref(string key)
	{
		double now = EpochUtils.getNowUTCSeconds();
		double stored = double.Parse(PlayerPrefs.GetString(key, "0"), System.Globalization.CultureInfo.InvariantCulture);
		if (stored <= 0 || now - stored >= BuddyControl.FULL_LIST_EXPIRE_TIME)
		{
			stored = now;
			PlayerPrefs.SetString(key, stored.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
			PlayerPrefs.Save();
		}
		return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(stored);
	}

	private void OnApplicationPause(bool paused)
	{
		applicationPausing = paused;
		if (paused)
		{
			flushLatestSaveStates(true, true, true);
		}
	}

	private void OnApplicationQuit()
	{
		flushLatestSaveStates(true, true, true);
		applicationClosing = true;
	}
}

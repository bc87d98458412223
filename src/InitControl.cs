using System;
using System.Collections;
using UnityEngine;
using BVModels;

/// <summary>
/// Brings the den of the main scene up from the loaded save: the player, quests, zone, plants,
/// furniture, pets and bugs, what grew while the app was closed, and the saved popups. Calls back
/// when the game is fully loaded.
/// </summary>
public class InitControl : MonoSingleton<InitControl>
{
	public void Initialize(Action onLoaded)
	{
		StartCoroutine(InitRoutine(onLoaded));
	}

	private IEnumerator InitRoutine(Action onLoaded)
	{
		SceneControl.gameFullyLoaded = false;
		yield return WaitFor(callBack => MonoSingleton<DataStateControl>.instance.loadStateFromServer(callBack));
		GlobalState globalState = MonoSingleton<DataStateControl>.instance.BindLoadedState();
		PlayerData.instance.LoadFromSave(globalState.playerData);

		yield return WaitFor(callBack => MonoSingleton<QuestData>.instance.init(callBack));
		QuestStateDataControl.instance.restore();
		yield return WaitFor(callBack => MonoSingleton<QuestData>.instance.initQuestDefs(callBack));
		if (UserControl.IsMyDen)
		{
			// The player is known now: the log batches go to their folder.
			MonoSingletonNoCreate<BatchManagerControl>.instance.switchBvId(UserControl.bvIdOfCurrentPlayer);
		}
		yield return WaitFor(callBack => AnalyticsControl.init(UserControl.bvIdOfCurrentPlayer, callBack));

		if (MonoSingletonNoCreate<Camera_Underground>.instance != null)
		{
			yield return WaitFor(callBack => MonoSingletonNoCreate<Camera_Underground>.instance.init(callBack));
		}

		if (Zone.instance != null)
		{
			GameStateDataControl.instance.restoreZone();
			PlantPatchDataControl.instance.restore();
			FurnitureDataControl.instance.restore();
			// A new den gets its gem lodes, kept in the save from then on.
			if (UserControl.IsMyDen && globalState.gameData.zoneList.serializableItems.Count == 0)
			{
				MonoSingleton<GemDigSpawner>.instance.InitGems();
				foreach (Transform t in Zone.instance.furnitureGroup)
				{
					FurnitureDataControl.instance.autoSave(t.GetComponent<Furniture>());
				}
			}
			BunnyDataControl.instance.restore(globalState.gameData);
			PlayerData.instance.RefreshPlantPatches();
			MonoSingleton<BunnyControl>.instance.init();
		}
		if (BugSpawner.instance != null)
		{
			yield return WaitFor(callBack => BugSpawner.instance.init(callBack));
			BugDataControl.instance.restore();
		}
		if (GemSpawner.instance != null)
		{
			yield return WaitFor(callBack => GemSpawner.instance.init(callBack));
		}

		MonoSingleton<TutorialManager>.instance.init();
		GiveCreditForTimeAway();

		yield return WaitFor(callBack => TimeKeeperControl.checkTimeInfractions(callBack, timeDiff => { Debug.LogWarning("InitControl: device clock moved back by " + timeDiff); callBack(); }));
		yield return WaitFor(callBack => MonoSingleton<SequentialPopupManager>.instance.restorePopUps(callBack));
		yield return WaitFor(callBack => MonoSingleton<SponsorPaySDK>.instance.init(callBack));

		SceneControl.gameFullyLoaded = true;
		MonoSingleton<DataStateControl>.instance.flushLatestSaveStates(true, false, false);
		MonoSingleton<DataStateControl>.instance.startIntervals();
		PlayerData.instance.UpdatePlayerUI();
		HUDManager.instance.SetMainButtonsVisible(!SceneControl.isVisitingBuddy);
		DailyBonusControl.GameInitted();
		if (UserControl.IsMyDen)
		{
			// The buddy list: each social control's friends list, from its cache while that is fresh.
			MonoSingletonNoCreate<FacebookControl>.instance.RequestBuddyList();
			MonoSingletonNoCreate<GameCenterControl>.instance.RequestBuddyList();
		}
		if (MonoSingletonNoCreate<SplashScreen>.instance != null)
		{
			MonoSingletonNoCreate<SplashScreen>.instance.Hide();
		}
		Debug.Log("InitControl: game fully loaded for " + UserControl.SaveAliasOfDenBeingViewed);
		onLoaded();
	}

	/// <summary>
	/// Plants keep growing and pets on furniture keep earning while the app is closed.
	/// </summary>
	private void GiveCreditForTimeAway()
	{
		if (!UserControl.IsMyDen || Zone.instance == null)
		{
			return;
		}
		foreach (Transform t in Zone.instance.plantPatchesGroup)
		{
			PlantPatch patch = t.GetComponent<PlantPatch>();
			if (patch != null)
			{
				patch.giveCreditForPlantsGrowingWhileAppClosed();
			}
		}
		foreach (Transform t in Zone.instance.furnitureGroup)
		{
			Furniture furniture = t.GetComponent<Furniture>();
			if (furniture != null)
			{
				furniture.giveCreditForBunniesOnFurnitureWhileAppClosed();
			}
		}
	}

	/// <summary>
	/// Runs a step that reports back through a callback and waits, a frame at a time, until it has.
	/// </summary>
	private IEnumerator WaitFor(Action<Action> step)
	{
		bool done = false;
		step(() => done = true);
		while (!done)
		{
			yield return null;
		}
	}
}

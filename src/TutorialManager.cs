/*
 * Decides at startup whether the tutorial runs or is skipped. Running it enables the tutorial
 * state machines and the plot arrow. Skipping it marks tutorial quests complete, tops up the
 * player's resources and re-enables the HUD controls the tutorial locks. Modal and card analytics
 * are off while the tutorial runs and on when it is skipped. The query methods read progress from
 * quest completion, and GetTutorialStateInt packs those answers into bit flags.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialManager : MonoSingleton<TutorialManager>
{
	/// <summary>
	/// Set elsewhere for upgraded save files; it forces a skip on the next init, and
	/// TutorialSkipped clears it.
	/// </summary>
	public static bool needToSkipTutorialDueToUpgradedSaveFile;
	
	public bool skipTutorial;

	public SimpleStateMachine tutorialMachine;
	public FSMTutorial tutorialFSM;

	public TutorialArrow plotArrow;
	
	public GameObject storeModelButton;
	
	/// <summary>
	/// These flags are excluded from Unity serialization, so they start from their initializers.
	/// TutorialSkipped sets the allow and save flags back to true.
	/// </summary>
	[NonSerialized]
	public bool tutorialMode;
	[NonSerialized]
	public bool saveMarkedTiles = true;
	[NonSerialized]
	public bool allowBunnyCard = true;
	[NonSerialized]
	public bool allowOpenStore = true;
	[NonSerialized]
	public bool allowUseDancefloor = true;
	[NonSerialized]
	public bool allowTouchFurniture = true;
	
	public void init()
	{
		// Any one of these conditions skips the tutorial: the local skip flag, the debug skip
		// flag, a completed TUT_COMPLETE quest, or an upgraded save file.
		if (this.skipTutorial || MonoSingletonNoCreate<DebugManager>.instance.skipTutorial || MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_COMPLETE) || TutorialManager.needToSkipTutorialDueToUpgradedSaveFile)
		{
			this.TutorialSkipped();
			AnalyticsControl.recordModalAndCardAnalytics = true;
			return;
		}
		this.plotArrow = UnityEngine.Object.Instantiate<GameObject>(HUDManager.instance.GetTemplatePrefabWithName("TutorialArrowPlot")).GetComponent<TutorialArrow>();
		this.tutorialFSM.enabled = true;
		this.tutorialMachine.enabled = true;
		this.tutorialMode = true;
		AnalyticsControl.recordModalAndCardAnalytics = false;
	}

	public void TutorialSkipped()
	{
		foreach (QuestDef current in MonoSingleton<QuestData>.instance.questDefs)
		{
			// Quests whose defName starts with "Tutorial", plus "PlantCarrotMaster", are marked
			// both completed and collected if not already completed.
			if (current.defName.StartsWith("Tutorial") || current.defName == "PlantCarrotMaster")
			{
				if (!current.isCompleted)
				{
					current.isCompleted = true;
					current.isCollected = true;
				}
			}
		}
		// Only players below level 4 are topped up. Experience is raised exactly to the level 4
		// threshold; for example, 150 experience with a threshold of 500 adds 350. Gems are raised
		// to 1000 and stars to 10 only when below those amounts.
		if (PlayerData.instance.level < 4)
		{
			PlayerData.instance.AddExperience(PlayerData.instance.GetExperienceNeededForLevel(4) - PlayerData.instance.experience, false);
			if (PlayerData.instance.gems < 1000)
			{
				PlayerData.instance.AddGems(1000 - PlayerData.instance.gems, true, 0f);
			}
			if (PlayerData.instance.stars < 10)
			{
				PlayerData.instance.AddStars(10 - PlayerData.instance.stars, true, 0f);
			}
		}
		MonoSingleton<QuestData>.instance.RefreshActiveQuests();
		MonoSingletonNoCreate<Camera_Underground>.instance.ReleaseGameControl();
		HUDManager.instance.leftButtons.setEnableAll(true);
		HUDManager.instance.rightButtons.setEnableAll(true);
		Popup_ModeBar_Digging popup_ModeBar_Digging = (Popup_ModeBar_Digging)HUDManager.instance.GetPopupPrefabWithName("ModeBar_Digging");
		popup_ModeBar_Digging.buttonGo.Enable(true);
		popup_ModeBar_Digging.buttonCancel.Enable(true);
		this.allowBunnyCard = true;
		this.saveMarkedTiles = true;
		this.allowOpenStore = true;
		this.allowUseDancefloor = true;
		this.allowTouchFurniture = true;
		TutorialManager.needToSkipTutorialDueToUpgradedSaveFile = false;
	}

	public bool IsEntireTutorialCompleted()
	{
		return MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_COMPLETE);
	}

	public bool IsMainTutorialCompleted()
	{
		return MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_PECK_DISAPPEAR);
	}

	public bool CanCloseSeedPacketInventory()
	{
		return MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_PICK_CARROT);
	}

	public bool IsGemDigTutorialComplete()
	{
		return MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_GEM_COLLECT);
	}

	public bool IsGemCollectTutorialComplete()
	{
		return MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_GEM_COLLECT);
	}

	public bool CanBunniesGainEnergy()
	{
		return MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_GEM_COLLECT);
	}

	public bool IsSeedPlantingTutorialComplete()
	{
		return MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_PLANT_CARROT);
	}

	public bool IsSeedPlanting2TutorialComplete()
	{
		return MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_PLANT_CARROT2);
	}

	public bool IsPlantPickingTutorialComplete()
	{
		return MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_PICK_CARROT);
	}

	public bool IsDigBeginTutorialComplete()
	{
		return MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_DIG_BEGIN);
	}

	public bool IsDigAnotherRoomTutorialComplete()
	{
		return MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_DIG_ANOTHER_ROOM);
	}

	/// <summary>
	/// True only while the shopping quest is active, not completed, and the player is at least
	/// level 3.
	/// </summary>
	public bool IsLearningHowToShop()
	{
		QuestDef questDefWithDefID = MonoSingleton<QuestData>.instance.GetQuestDefWithDefID(QuestDefIds.TUT_HOW_TO_SHOP);
		return questDefWithDefID.isActiveQuest && !questDefWithDefID.isCompleted && PlayerData.instance.level >= 3;
	}

	public bool CanUseFloorsWallsAndPipes()
	{
		return MonoSingleton<QuestData>.instance.IsQuestComplete(QuestDefIds.TUT_PLACE_MINI_TRAMP);
	}

	/// <summary>
	/// Reads tutorialFSM.firstPatch, so tutorialFSM must be assigned before this is called.
	/// </summary>
	public bool ShouldPlotArrowBeVisible()
	{
		return MonoSingleton<QuestData>.instance.GetQuestDefWithDefID(QuestDefIds.TUT_PLANT_CARROT2).isActiveQuest && this.tutorialFSM.firstPatch.state == PlantPatchCurrentState.Clear;
	}

	/// <summary>
	/// Bit layout from bit 0 to bit 9: entire, main, seed inventory, gem dig, gem collect, seed
	/// planting, plant picking, dig begin, floors and pipes, plot arrow. For example, only the
	/// entire and main tutorials complete gives 1 | 2 = 3.
	/// </summary>
	public int GetTutorialStateInt()
	{
		int stateBits = 0;
		stateBits |= (this.IsEntireTutorialCompleted() ? 1 : 0);
		stateBits |= (this.IsMainTutorialCompleted() ? 1 : 0) << 1;
		stateBits |= (this.CanCloseSeedPacketInventory() ? 1 : 0) << 2;
		stateBits |= (this.IsGemDigTutorialComplete() ? 1 : 0) << 3;
		stateBits |= (this.IsGemCollectTutorialComplete() ? 1 : 0) << 4;
		stateBits |= (this.IsSeedPlantingTutorialComplete() ? 1 : 0) << 5;
		stateBits |= (this.IsPlantPickingTutorialComplete() ? 1 : 0) << 6;
		stateBits |= (this.IsDigBeginTutorialComplete() ? 1 : 0) << 7;
		stateBits |= (this.CanUseFloorsWallsAndPipes() ? 1 : 0) << 8;
		return stateBits | (this.ShouldPlotArrowBeVisible() ? 1 : 0) << 9;
	}
}

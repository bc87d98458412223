using Xunit;

[Collection("GameServer")]
public class QuestTests
{
	[Fact]
	public void TheLogListsTheActiveGoalsAndAGoalCompletedByPlayIsCollectedForItsRewards()
	{
		// "Harvest Time" (pick 3 vegetables: 10 gems, 20 XP) has two picks; picking the full-grown carrots is the third,
		// and it unlocks "Take a Seat".
		const string QuestLog = "tap HUD_LeftButtons/questLogBtn\nwait 1\nshow\ntap Quest_Log/buttonClose\nwait 1\n";
		string log = DenSave.RunPastTutorial(LevelUpTests.CloseDialogs + QuestLog
			+ "tap Carrot Patch\nwait 2\ntap HUD_LeftButtons/questLogBtn\nwait 1\nshow\ntap 00000100icn_veg_carrot_Harvest Time/buttonCollect\nwait 1\nshow\n"
			+ "tap Quest_Complete/buttonCollect\nwait 3\n" + QuestLog + "get PlayerData experience\n", s =>
			{
				foreach (BVModels.QuestState quest in s.gameData.questList.serializableItems.Values)
					if (quest.defID == "1001") quest.progress = 2;
				LevelUpTests.RipeCarrots(s);
			});
		string[] screens = log.Split("level: 5_Main\n");
		Assert.Equal(5, screens.Length);

		Assert.Contains("questLogBtn/notificationBadge/label: 4", screens[1]);
		Assert.Contains("popup: Quest_Log", screens[1]);
		Assert.Contains("Quest_Log/scroller/buttonsGroup/0100icn_veg_carrot_Harvest Time/labelDescription: Pick 3 vegetables.", screens[1]);
		Assert.DoesNotContain("Take a Seat", screens[1]);

		// Done by play, the goal waits in the log, first and counted on the badge, until the player collects it there.
		Assert.Contains("den: plant patch 1 Carrot Patch (Clear)", screens[2]);
		Assert.DoesNotContain("popup: Quest_Complete", screens[2]);
		Assert.Contains("Quest_Log/scroller/buttonsGroup/00000100icn_veg_carrot_Harvest Time/labelName: Harvest Time", screens[2]);
		Assert.Contains("questLogBtn/notificationBadge/label: 5", screens[2]);
		Assert.Contains("HUD_TopBar/labelGems: 1,000", screens[2]);

		Assert.Contains("popup: Quest_Complete", screens[3]);
		Assert.Contains("Quest_Complete/titleLabel: Harvest Time", screens[3]);
		Assert.Contains("Quest_Complete/labelGems: 10", screens[3]);
		Assert.Contains("HUD_TopBar/labelGems: 1,000", screens[3]);

		// Collected: the rewards are paid, the log lists the unlocked goal with its two requirements.
		Assert.DoesNotContain("popup: Quest_Complete", screens[4]);
		Assert.Contains("HUD_TopBar/labelGems: 1,010", screens[4]);
		Assert.Contains("questLogBtn/notificationBadge/label: 4", screens[4]);
		Assert.DoesNotContain("Harvest Time", screens[4]);
		Assert.Contains("Quest_Log/scroller/buttonsGroup/0102icn_furn_chair_Take a Seat/groupReq0/countReq0: 0/1", screens[4]);
		Assert.Contains("Quest_Log/scroller/buttonsGroup/0102icn_furn_chair_Take a Seat/groupReq1/countReq1: 0/1", screens[4]);
		// The den's 450 XP, 5 for the pick and 20 for the goal.
		Assert.Contains("get PlayerData experience: 475", log);
		Assert.DoesNotContain("Exception:", log);
	}
}

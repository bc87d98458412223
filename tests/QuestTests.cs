using Xunit;

[Collection("GameServer")]
public class QuestTests
{
	[Fact]
	public void TheLogListsTheActiveGoalsAndACompleteGoalIsCollectedForItsRewards()
	{
		// Picking three vegetables completes "Harvest Time" (10 gems, 20 XP); the garden's pick makes the same call.
		string log = DenSave.RunPastTutorial(LevelUpTests.CloseDialogs + "tap HUD_LeftButtons/questLogBtn\nwait 1\nshow\ntap Quest_Log/buttonClose\nwait 1\n"
			+ "get QuestData IncrementQuestWithID 1001 3 -1\nwait 2\nshow\ntap Quest_Complete/buttonCollect\nwait 3\nshow\nget PlayerData experience\n");
		string[] screens = log.Split("level: 5_Main\n");
		Assert.Equal(4, screens.Length);

		Assert.Contains("questLogBtn/notificationBadge/label: 5", screens[1]);
		Assert.Contains("popup: Quest_Log", screens[1]);
		Assert.Contains("Quest_Log/scroller/buttonsGroup/0100icn_veg_carrot_Harvest Time/labelDescription: Pick 3 vegetables.", screens[1]);
		Assert.Contains("Quest_Log/scroller/buttonsGroup/0102icn_furn_chair_Take a Seat/countReq0: 0/1", screens[1]);
		Assert.Contains("Quest_Log/scroller/buttonsGroup/0102icn_furn_chair_Take a Seat/countReq1: 0/1", screens[1]);

		Assert.Contains("popup: Quest_Complete", screens[2]);
		Assert.Contains("Quest_Complete/titleLabel: Harvest Time", screens[2]);
		Assert.Contains("Quest_Complete/labelGems: 10", screens[2]);
		Assert.Contains("questLogBtn/notificationBadge/label: 4", screens[2]);
		Assert.Contains("HUD_TopBar/labelGems: 1,000", screens[2]);

		Assert.DoesNotContain("popup: Quest_Complete", screens[3]);
		Assert.Contains("HUD_TopBar/labelGems: 1,010", screens[3]);
		Assert.Contains("get PlayerData experience: 470", log);
		Assert.DoesNotContain("Exception:", log);
	}
}

/// <summary>
/// Kinds of popup the SequentialPopupManager shows one after another (saved by number).
/// </summary>
public enum SequentialPopupType
{
	QuestComplete,
	Gift,
	LevelUp,
	TutorialDialog,
	TutorialDialogNoOk,
	YesNoDialog,
	NoMoney,
	StarGiftFromFriend,
	GemsGiftFromFriend,
	StarGiftToShare,
	SplashSingleButton,
	SplashAlertNoCloseButton,
	StarRewardFromFacebookLike,
	StarRewardFromBirthAnnouncement,
	StarRewardFromFacebookScreenshot,
	DailyBonus
}

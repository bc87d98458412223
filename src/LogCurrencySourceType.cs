/// <summary>
/// What caused a currency change; its name goes into the metrics line.
/// </summary>
public enum LogCurrencySourceType
{
	Store,
	SpeedUp,
	RealMoney,
	DailyGift,
	GemLode,
	GoalComplete,
	Tutorial,
	BirthAnnouncement,
	ScreenShot,
	LikingTTFB,
	UserGemGift,
	UserStarGift
}

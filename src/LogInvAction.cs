/// <summary>
/// What an inventory metrics line records, written by name, not number.
/// </summary>
public enum LogInvAction
{
	PlaceInWorldOrFeed,
	PlaceInInventoryOrHarvestOrRemove,
	PlaceOnFurnitureInertOrSpeedUp,
	Sell,
	DailyGift
}

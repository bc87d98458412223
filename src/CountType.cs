/// <summary>
/// What a count tracks per def ID; the quest chart's QuestCountType column holds these numbers.
/// </summary>
public enum CountType
{
	Invalid = 0,
	BunnyOwned = 1,
	BunnySold = 2,
	BunnyBirthShared = 3,
	FurnitureSold = 4,
	PlantPlanted = 5,
	PlantPicked = 6,
	PlantFed = 7,
	PlantSold = 8
}

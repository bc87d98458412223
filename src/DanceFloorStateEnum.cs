/// <summary>
/// A dance floor waits for two bunnies, breeds them for a while, then holds the egg until it hatches.
/// </summary>
public enum DanceFloorStateEnum
{
	Idle,
	Breeding,
	HasEgg
}

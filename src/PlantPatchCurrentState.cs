/// <summary>
/// What a plant patch holds: nothing (Clear, state 0, the one that takes seeds), weeds, falling seeds,
/// a growing plant, a grown one, or one finished early with stars.
/// </summary>
public enum PlantPatchCurrentState
{
	Clear,
	Overgrown,
	FallingSeeds,
	GrowingPlant,
	FullGrownPlant,
	PaidPlant
}

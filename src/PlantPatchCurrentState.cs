/// <summary>
/// What a plant patch holds: weeds, nothing (Clear), falling seeds, a growing plant, a grown one,
/// or one finished early with stars.
/// </summary>
public enum PlantPatchCurrentState
{
	Overgrown,
	Clear,
	FallingSeeds,
	GrowingPlant,
	FullGrownPlant,
	PaidPlant
}

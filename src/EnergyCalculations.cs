/// <summary>
/// Energy a bunny gains or spends on a piece of furniture over a span of seconds: a mine uses
/// energy at its furnitureEnergyUsedPerMinute, other furniture gives its furnitureEnergyGainedPerMinute
/// plus the bunny species' own energyGainPerMinute.
/// </summary>
public static class EnergyCalculations
{
	public static float calculateAmountOfEnergyTransferedFromSeconds(float inSeconds, Furniture inFurniture, float inSpeciesEnergyGainPerMinute = 0f)
	{
		if (inFurniture.isAMine)
		{
			return inSeconds / 60f * inFurniture.itemDef.furnitureEnergyUsedPerMinute;
		}
		return inSeconds / 60f * (inFurniture.itemDef.furnitureEnergyGainedPerMinute + inSpeciesEnergyGainPerMinute);
	}
}

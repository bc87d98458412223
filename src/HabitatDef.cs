using System;

/// <summary>
/// One row of the habitat chart: where a bunny species likes to live.
/// </summary>
[Serializable]
public class HabitatDef : CSVReaderItemBase
{
	public string defID = "-1";
	public string name = string.Empty;
	public string description = string.Empty;
	public string iconName = string.Empty;

	public override void LoadEntry()
	{
		defID = LoadString("DefID");
		name = LocalizationData.instance.Get(LoadString("NameLRef"));
		description = LocalizationData.instance.Get(LoadString("DescriptionLRef"));
		iconName = LoadString("IconName");
	}
}

using System;

/// <summary>
/// One row of the player quest chart: which quest a player action advances.
/// </summary>
[Serializable]
public class PlayerQuestDef : CSVReaderItemBase
{
	public string defName = "-1";
	public string defID = "-1";
	public string questID = "-1";
	public bool isFacebookLink;
	public int isFriends;
	public int isPickVeggies;
	public int isPlantVeggies;

	public override void LoadEntry()
	{
		defName = LoadString("DefName");
		defID = LoadString("DefID");
		questID = LoadString("QuestIDRef");
		isFacebookLink = LoadBool("IsFacebookLink");
		isFriends = LoadInt("IsFriends");
		isPickVeggies = LoadInt("IsPickVeggies");
		isPlantVeggies = LoadInt("IsPlantVeggies");
	}
}

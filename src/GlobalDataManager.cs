using BVModels;

/// <summary>
/// The account part of the save: who the player is, the clock checks, and the player's data.
/// </summary>
public class GlobalDataManager : DataManagerBase
{
	public GlobalState voItems = new GlobalState();

	/// <summary>
	/// Copies the current player's identity and linked accounts into the save.
	/// </summary>
	public void updatePlayerInfo()
	{
		voItems.bvId = UserControl.bvIdOfCurrentPlayer;
		voItems.saveAlias = UserControl.saveAliasOfCurrentPlayer;
		voItems.socialAccountType = UserControl.socialAccountTypeOfCurrentPlayer;
		voItems.socialId = UserControl.socialIdOfCurrentPlayer;
		voItems.socialAccounts = new System.Collections.Generic.List<SocialAccount>(UserControl.socialAccounts);
	}

	public override void saveData()
	{
		updatePlayerInfo();
		voItems.lastSystemTime = EpochUtils.getNowUTCSeconds();
		PlayerData.instance.SaveToModel(voItems.playerData);
	}
}

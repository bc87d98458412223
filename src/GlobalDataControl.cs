using BVModels;

/// <summary>
/// Holds the loaded save (GlobalState) and when it was last saved.
/// </summary>
public class GlobalDataControl
{
	public static readonly GlobalDataControl instance = new GlobalDataControl();

	public DataManagerBase dataManager = new GlobalDataManager();

	/// <summary>
	/// Epoch seconds of the save the den was loaded from; what was grown while away is counted
	/// from it.
	/// </summary>
	public double lastStateTs = 0;

	public void bind(GlobalState globalState)
	{
		(dataManager as GlobalDataManager).voItems = globalState;
		lastStateTs = globalState.lastStateTs;
	}
}

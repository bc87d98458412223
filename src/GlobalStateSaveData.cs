using BVModels;

/// <summary>
/// A save file read from disk: the player's whole state and where it came from.
/// </summary>
public class GlobalStateSaveData
{
	public GlobalState globalState;
	public string filePath;

	public GlobalStateSaveData(GlobalState inGlobalState, string inFilePath)
	{
		globalState = inGlobalState;
		filePath = inFilePath;
	}
}

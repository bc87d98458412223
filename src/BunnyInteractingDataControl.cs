using BVModels;

/// <summary>
/// Saves the bunnies busy on a piece of furniture.
/// </summary>
public class BunnyInteractingDataControl
{
	public static readonly BunnyInteractingDataControl instance = new BunnyInteractingDataControl();

	public ListDataManager<FSMBunny, BunnyState> dataManager = new ListDataManager<FSMBunny, BunnyState>(bunny => bunny.guid, BunnyDataControl.write);

	public void bind(GameState gameState)
	{
		dataManager.bind(gameState.bunnyInteractingList);
	}
}

/*
 * Turns queued popup items into saved popup states: one static instance holds a list manager given
 * each item's guid and the write copier, and bind hands that manager the game state's popup list.
 */
using BVModels;

/// <summary>
/// Saves the queued popups that have not been shown yet.
/// </summary>
public class SeqPopUpStateDataControl
{
	public static readonly SeqPopUpStateDataControl instance = new SeqPopUpStateDataControl();

	public ListDataManager<SequentialPopupItem, SeqPopUpState> dataManager = new ListDataManager<SequentialPopupItem, SeqPopUpState>(item => item.guid, write);

	private static void write(SequentialPopupItem item, SeqPopUpState state)
	{
		state.guid = item.guid;
		state.seqType = (int)item.seqType;
		state.titleText = item.titleText;
		state.dialogText = item.dialogText;
		state.value = item.value;
		// A popup with no quest saves an empty quest id, and the gift id works the same way.
		state.questID = item.questDef != null ? item.questDef.defID : string.Empty;
		state.giftID = item.giftDef != null ? item.giftDef.defID : string.Empty;
	}

	public void bind(GameState gameState)
	{
		dataManager.bind(gameState.seqPopUpList);
	}
}

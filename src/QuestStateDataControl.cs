using System.Collections.Generic;
using BVModels;

/// <summary>
/// Saves how far each quest has got, and whether it is done and its reward collected.
/// </summary>
public class QuestStateDataControl
{
	public static readonly QuestStateDataControl instance = new QuestStateDataControl();

	public ListDataManager<QuestDef, QuestState> dataManager = new ListDataManager<QuestDef, QuestState>(quest => quest.guid, write, findLiveQuests);

	private static IEnumerable<QuestDef> findLiveQuests()
	{
		List<QuestDef> quests = new List<QuestDef>();
		if (MonoSingleton<QuestData>.instance.questDefs != null)
		{
			foreach (QuestDef quest in MonoSingleton<QuestData>.instance.questDefs)
			{
				if (quest.initted)
				{
					quests.Add(quest);
				}
			}
		}
		return quests;
	}

	private static void write(QuestDef quest, QuestState state)
	{
		state.guid = quest.guid;
		state.defID = quest.defID;
		state.isCompleted = quest.isCompleted;
		state.isCollected = quest.isCollected;
		state.progress = quest.progress;
		state.progressByGUID = new List<int>(quest.progressByGUID);
		state.isActiveQuest = quest.isActiveQuest;
	}

	public void bind(GameState gameState)
	{
		dataManager.bind(gameState.questList);
	}

	/// <summary>
	/// Gives the quest defs their saved progress; runs before the quests are inited.
	/// </summary>
	public void restore()
	{
		List<QuestState> states = new List<QuestState>(dataManager.voItems.serializableItems.Values);
		dataManager.voItems.serializableItems.Clear();
		// A quest the save doesn't hold starts unplayed, whichever den was loaded before.
		foreach (QuestDef quest in MonoSingleton<QuestData>.instance.questDefs)
		{
			quest.isCompleted = quest.isCollected = quest.isActiveQuest = false;
			quest.progress = 0;
			quest.progressByGUID = new List<int>();
		}
		foreach (QuestState state in states)
		{
			QuestDef quest = MonoSingleton<QuestData>.instance.GetQuestDefWithDefID(state.defID);
			if (quest == null)
			{
				continue;
			}
			quest.isCompleted = state.isCompleted;
			quest.isCollected = state.isCollected;
			quest.progress = state.progress;
			quest.progressByGUID = new List<int>(state.progressByGUID);
			quest.isActiveQuest = state.isActiveQuest;
		}
	}
}

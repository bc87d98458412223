using System;
using System.IO;
using Xunit;

/// <summary>
/// A player's den past the tutorial, as a player gets one: a new player named on the main menu
/// plays into the den until the game saves to disk; the save then marks the whole tutorial
/// (quest 704) done, so the next start skips it (TutorialManager.init).
/// </summary>
public static class DenSave
{
	public const string NewPlayerToDen = "wait 3\ntap IntroSceneControl\nwait 10\ntap MM_New_User_First_Start/nameField\ntype Bob\n"
		+ "tap MM_New_User_First_Start/buttonPlay\n";

	/// <summary>Commands from a start with a save to the den.</summary>
	public const string ToDen = "wait 5\n";

	public static string NewDenPastTutorial()
	{
		string data = HostRun.NewPlayerData();
		string log = HostRun.Run(data, NewPlayerToDen + "wait 65\nquit\n");
		Assert.Contains("[Host] 5_Main InitFinished", log);
		EditSave(data, state =>
		{
			foreach (BVModels.QuestState quest in state.gameData.questList.serializableItems.Values)
				if (quest.defID == QuestDefIds.TUT_COMPLETE) quest.isCompleted = quest.isCollected = true;
		});
		return data;
	}

	/// <summary>A new den past the tutorial, made with a game server stand-in of its own, for a test that then starts the one it watches.</summary>
	public static string NewDenPastTutorialOnItsOwnServer()
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try { return NewDenPastTutorial(); }
		finally { server.Stop(); }
	}

	/// <summary>With the game server stand-in up: a new den past the tutorial, its save changed by edit, then a start running the commands from the den.</summary>
	public static string RunPastTutorial(string commands, Action<BVModels.GlobalState> edit = null)
	{
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			string data = NewDenPastTutorial();
			if (edit != null) EditSave(data, edit);
			return HostRun.Run(data, ToDen + commands + "quit\n");
		}
		finally
		{
			server.Stop();
		}
	}

	/// <summary>Changes the player's save on disk, as the next start reads it.</summary>
	public static void EditSave(string data, Action<BVModels.GlobalState> edit)
	{
		string file = Directory.GetFiles(Path.Combine(data, "saves"), "*.sav", SearchOption.AllDirectories)[0];
		BVModels.GlobalState state = SerializerUtil.deserializeGlobalState(File.ReadAllText(file));
		edit(state);
		File.WriteAllText(file, SerializerUtil.serializeGlobalState(state));
	}
}

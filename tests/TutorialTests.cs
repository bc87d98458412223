using System.Text.RegularExpressions;
using Xunit;

/// <summary>A new player's den runs the tutorial: its dialogs and arrows lead from step to step, each step a quest.</summary>
[Collection("GameServer")]
public class TutorialTests
{
	const string Ok = "tap Tutorial_Dialog/buttonOK\nwait 1\n";

	[Fact]
	public void ANewDenLeadsFromThePortalThroughNamingThePetToTheDenToDig()
	{
		string log = NewPlayerTests.Run(HostRun.NewPlayerData(), DenSave.NewPlayerToDen + "wait 15\nshow\n" + Ok + Ok + "show\n"
			// The pet the portal brought: its card, the name button the arrow points at, a new name.
			+ "tap Tile_Open_13_0\nwait 1\ntap Object_Bunny/buttonCard\nwait 1\nshow\ntap Bunny_Card/buttonNameEdit\nwait 1\ntype Hoppy\nwait 1\nkey Return\nwait 2\n"
			+ Ok + Ok + "wait 2\n" + Ok + "wait 5\nshow\nquit\n");

		string[] shows = Regex.Split(log, "^level: ", RegexOptions.Multiline);
		Assert.Equal(5, shows.Length);
		Assert.Contains("Tutorial_Dialog/labelDialogText: Tutorial / wow\n", shows[1]);
		Assert.Contains("TutorialArrow1(Clone)/labelDialog: Tutorial tap to open bunny / card\n", shows[2]);
		Assert.Contains("TutorialArrow1(Clone)/labelDialog: Tutorial tap to change bunny / name\n", shows[3]);
		Assert.Contains("den: pet Hoppy at tile", shows[4]);
		// The den is still to dig: the arrow points at the dig button and waits there.
		Assert.Contains("TutorialArrow1(Clone)/labelDialog: Tutorial tap shovel\n", shows[4]);
		int renamed = log.IndexOf("Quest TutorialRenameBunny completed");
		Assert.True(log.IndexOf("Quest TutorialPortal completed") < renamed && renamed > 0, log);
		Assert.DoesNotContain("Quest TutorialDigBegin completed", log);
		Assert.DoesNotContain("Exception:", log);
	}
}

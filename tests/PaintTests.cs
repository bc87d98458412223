using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Painting rooms: the decorate bar's wall and floor bars list the decorations of their kind each time they open; a chosen one, paid for, is put on the room tapped and kept in the save.</summary>
[Collection("GameServer")]
public class PaintTests
{
	[Fact]
	public void AChosenWallpaperAndFloorArePaidAndPutOnTheRoomALockedOneIsRefusedUntilItsLevelAndTheRoomKeepsThemAfterARestart()
	{
		string log, restarted;
		GameServer server = NetworkTests.StartServer(new StringWriter());
		try
		{
			string data = DenSave.NewDenPastTutorial();
			DenSave.EditSave(data, FurnitureTests.Furnished);
			log = HostRun.Run(data, DenSave.ToDen + "tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\nshow\n"
				+ "tap decorateBtn\nwait 1\ntap ModeBar_Paint/wallButton\nwait 1\ntap 000_0000005_WallStripesBlue\nwait 1\ntap Tile_Open_8_4\nwait 1\nshow\n"
				+ "tap 009_0000020_WallStarsGold\nwait 1\ntap Tile_Open_8_4\nwait 1\nshow\ntap OK_Dialog/buttonOK\nwait 1\n"
				+ "tap ModeBar_Paint/floorButton\nwait 1\ntap 000_0000005_FloorWood\nwait 1\ntap Tile_Open_8_4\nwait 1\nshow\ntap ModeBar_Inventory/buttonClose\nwait 1\n"
				+ "get PlayerData AddExperience 100000 False\ntap ModeBar_Paint/wallButton\nwait 1\ntap 000_0000020_WallStarsGold\nwait 1\ntap Tile_Open_8_4\nwait 1\nshow\nwait 62\nquit\n");
			restarted = HostRun.Run(data, DenSave.ToDen + "show\nquit\n");
		}
		finally
		{
			server.Stop();
		}

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		// A new den's rooms have the art's own wall, floor and pipe.
		Assert.Matches(@"den: decoration wall - floor - pipe - on \d+ tiles\n", shows[1]);
		// The wall bar lists the wallpapers with their price, the one above the player's level with that level.
		Assert.Contains("ModeBar_Inventory/scroller/buttonsGroup/000_0000005_WallStripesBlue/groupPrice/labelPrice: 5", shows[2]);
		Assert.Contains("ModeBar_Inventory/scroller/buttonsGroup/009_0000020_WallStarsGold/groupLevel/labelLevel: Level 9", shows[2]);
		// Chosen and tapped on a room, the blue stripes cost 5 gems and cover the whole room.
		Assert.Contains("HUD_TopBar/labelGems: 995\n", shows[2]);
		Assert.Matches(@"den: decoration wall Wall_Stripes_Blue floor - pipe - on \d+ tiles\n", shows[2]);
		Assert.DoesNotContain("den: decoration wall -", shows[2]);
		// The level 9 wallpaper can't be chosen at level 4: the room keeps its stripes.
		Assert.Contains("OK_Dialog/labelDialogText: Too low level 9", shows[3]);
		Assert.Contains("HUD_TopBar/labelGems: 995\n", shows[3]);
		Assert.Contains("den: decoration wall Wall_Stripes_Blue floor - pipe -", shows[3]);
		// The wood floor goes on under the stripes.
		Assert.Contains("HUD_TopBar/labelGems: 990\n", shows[4]);
		Assert.Matches(@"den: decoration wall Wall_Stripes_Blue floor Floor_Wood pipe - on \d+ tiles\n", shows[4]);
		// Opened again after a level up, the wall bar lists the wallpapers, the gold stars now unlocked at their price, and paints them over the stripes.
		Assert.Contains("ModeBar_Inventory/scroller/buttonsGroup/000_0000020_WallStarsGold/groupPrice/labelPrice: 20\n", shows[5]);
		Assert.Contains("ModeBar_Inventory/scroller/buttonsGroup/000_0000000_WallBrickRed/groupPrice/labelPrice: 0\n", shows[5]);
		Assert.Contains("HUD_TopBar/labelGems: 970\n", shows[5]);
		Assert.Matches(@"den: decoration wall Wall_Stars_Gold floor Floor_Wood pipe - on \d+ tiles\n", shows[5]);
		Assert.DoesNotContain("Exception:", log);
		// Saved: the next start paints the room back.
		Assert.Matches(@"den: decoration wall Wall_Stars_Gold floor Floor_Wood pipe - on \d+ tiles\n", restarted);
		Assert.DoesNotContain("den: decoration wall -", restarted);
		Assert.DoesNotContain("Exception:", restarted);
	}
}

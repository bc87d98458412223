// Digging (3_Core HUD and 5_Main): the right-hand dig button opens ModeBar_Dig, whose buttons drill
// down to ModeBar_Digging (Go, Cancel) and ModeBar_Filling; in the den, BunnyControl sends the idle
// pets to the marked tiles, and the underground camera keeps within the grid (the lava below it).
// `show` lists the camera's place and the tiles marked and dug.
using System.Text;
using UnityEngine;

public static partial class Scenes
{
	static void DigPopups(HUDManager hudManager)
	{
		TapButton(hudManager.rightButtons.digBtn, "Show:ModeBar_Dig", 400f, 100f).targetResponder = hudManager;
		hudManager.rightButtons.digBtn.closesParent = false;
		Popup_ModeBar_Dig dig = (Popup_ModeBar_Dig)hudManager.GetPopupPrefabWithName("ModeBar_Dig");
		TapButton(dig.buttonDig, "Show:ModeBar_Digging", -150f, -800f).targetResponder = hudManager;
		TapButton(dig.buttonFill, "Show:ModeBar_Filling", 150f, -800f).targetResponder = hudManager;
		Popup_ModeBar_Digging digging = (Popup_ModeBar_Digging)hudManager.GetPopupPrefabWithName("ModeBar_Digging");
		TapButton(digging.buttonGo, "Go", -150f, -800f);
		TapButton(digging.buttonCancel, "Cancel", 150f, -800f).closesParent = false;
		if (!Game.showParts.Contains(ShowDig)) Game.showParts.Add(ShowDig);
	}

	/// <summary>5_Main's part: the pets' dig control on the den's pets, the camera's limits the grid's edges (and the lava below).</summary>
	static void DigScene(Zone zone, Camera_Underground underground)
	{
		new GameObject("BunnyControl").AddComponent<BunnyControl>().bunniesGroup = zone.bunniesGroup;
		underground.minX = -0.5f;
		underground.maxX = zone.gridSizeX - 0.5f;
		underground.maxY = -zone.gridSizeY - 2f;
	}

	/// <summary>For `show`: where the underground camera looks, which art it shows, the marked and the dug tiles below the surface.</summary>
	static void ShowDig(StringBuilder sb)
	{
		Camera_Underground underground = MonoSingletonNoCreate<Camera_Underground>.instance;
		if (Zone.instance == null || underground == null) return;
		Vector3 at = underground.parentTransform.position;
		sb.Append("camera: at ").Append(at.x.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture)).Append(',')
			.Append(at.y.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture))
			.Append(underground.artTopLevelObject.gameObject.activeSelf ? " surface" : "")
			.Append(underground.lavaObject != null && underground.lavaObject.gameObject.activeSelf ? " lava" : "").Append('\n');
		foreach (ZoneGridElement tile in Zone.instance.digTiles) sb.Append("den: marked to dig ").Append(tile.position.x).Append(',').Append(tile.position.y).Append('\n');
		foreach (ZoneGridElement tile in Zone.instance.fillTiles) sb.Append("den: marked to fill ").Append(tile.position.x).Append(',').Append(tile.position.y).Append('\n');
		for (int y = Zone.instance.surfaceRows; y < Zone.instance.gridSizeY; y++)
			for (int x = 0; x < Zone.instance.gridSizeX; x++)
				if (Zone.instance.GetTile(x, y).digState != DigStateEnum.Blank) sb.Append("den: dug ").Append(x).Append(',').Append(y).Append('\n');
	}
}

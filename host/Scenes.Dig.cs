// Digging and the camera (3_Core HUD and 5_Main): the right-hand dig button opens ModeBar_Dig, whose
// buttons drill down to ModeBar_Digging (Go, Cancel) and ModeBar_Filling, each bar closed by its Close
// button; in the den, BunnyControl sends the idle pets to the marked tiles, and the underground camera
// keeps within the grid (the lava below it); the pet card's preview turns with a drag. `show` lists the
// camera's place and art, the tiles marked and dug, the gems, the preview's turn and the offscreen tags.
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
		TapButton(Placeholders.Blank<Button>(dig.gameObject, "buttonClose"), "Close", 500f, -800f);
		Popup_ModeBar_Digging digging = (Popup_ModeBar_Digging)hudManager.GetPopupPrefabWithName("ModeBar_Digging");
		TapButton(digging.buttonGo, "Go", -150f, -800f);
		TapButton(digging.buttonCancel, "Cancel", 150f, -800f).closesParent = false;
		// The bars hide at once (a fading Dig bar would end the dig mode its drill-down just began) and go back to the Dig bar.
		Popup filling = hudManager.GetPopupPrefabWithName("ModeBar_Filling");
		TapButton(Placeholders.Blank<Button>(filling.gameObject, "buttonClose"), "Close", 500f, -800f);
		dig.fadesIn = digging.fadesIn = filling.fadesIn = false;
		digging.previousPopup = filling.previousPopup = "ModeBar_Dig";
		// The pet card's preview turns with a drag on it.
		((Popup_Bunny_Card)hudManager.GetPopupPrefabWithName("Bunny_Card")).viewportCam.draggable = true;
		if (!Game.showParts.Contains(ShowDig)) Game.showParts.Add(ShowDig);
	}

	/// <summary>5_Main's part: the pets' dig control on the den's pets, the camera's limits the grid's edges (and the lava below).</summary>
	static void DigScene(Zone zone, Camera_Underground underground)
	{
		new GameObject("BunnyControl").AddComponent<BunnyControl>().bunniesGroup = zone.bunniesGroup;
		underground.minX = -0.5f;
		underground.maxX = zone.gridSizeX - 0.5f;
		underground.maxY = -zone.gridSizeY - 2f;
		underground.seasonalTopLevelObject = new GameObject("SeasonalTopLevel").transform;
		underground.lavaObject = new GameObject("Lava").transform;
		underground.lavaObject.gameObject.SetActive(false);
	}

	/// <summary>For `show`: where the underground camera looks, which art it shows, the marked and the dug tiles below the surface, the gems lying there, the preview's turn and the tags pointing at what is out of view.</summary>
	static void ShowDig(StringBuilder sb)
	{
		Camera_Underground underground = MonoSingletonNoCreate<Camera_Underground>.instance;
		if (Zone.instance == null || underground == null) return;
		Vector3 at = underground.parentTransform.position;
		sb.Append("camera: at ").Append(at.x.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture)).Append(',')
			.Append(at.y.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture))
			.Append(underground.artTopLevelObject.gameObject.activeSelf ? " surface" : "")
			.Append(underground.seasonalTopLevelObject.gameObject.activeSelf ? " seasonal" : "")
			.Append(underground.lavaObject.gameObject.activeSelf ? " lava" : "").Append('\n');
		foreach (ZoneGridElement tile in Zone.instance.digTiles) sb.Append("den: marked to dig ").Append(tile.position.x).Append(',').Append(tile.position.y).Append('\n');
		foreach (ZoneGridElement tile in Zone.instance.fillTiles) sb.Append("den: marked to fill ").Append(tile.position.x).Append(',').Append(tile.position.y).Append('\n');
		for (int y = Zone.instance.surfaceRows; y < Zone.instance.gridSizeY; y++)
			for (int x = 0; x < Zone.instance.gridSizeX; x++)
				if (Zone.instance.GetTile(x, y).digState != DigStateEnum.Blank) sb.Append("den: dug ").Append(x).Append(',').Append(y).Append('\n');
		foreach (Collectible gem in Object.FindObjectsOfType<Collectible>())
			sb.Append("den: gem ").Append(gem.name).Append(" at ").Append(Mathf.RoundToInt(gem.transform.position.x)).Append(',').Append(Mathf.RoundToInt(-gem.transform.position.y)).Append('\n');
		foreach (ViewportCamera viewport in Object.FindObjectsOfType<ViewportCamera>())
			sb.Append("viewport: turned ").Append(Mathf.RoundToInt(viewport.baseTransform.eulerAngles.x)).Append(',').Append(Mathf.RoundToInt(viewport.baseTransform.eulerAngles.y)).Append('\n');
		foreach (HarvestNotifyButton tag in Object.FindObjectsOfType<HarvestNotifyButton>())
			sb.Append("den: offscreen tag pointing at ").Append(tag.target.name).Append('\n');
	}
}

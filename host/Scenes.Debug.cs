// 3_Core's debug parts: the HUD's debug button (opens the Debug popup) and hide-UI button, both removed
// in a release build, and the Debug popup's action buttons in a grid, each at its own place.
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] DebugActions =
	{
		"Time:1X", "Time:15X", "Time:50X", "Time:5000X", "Tutorial:Skip", "Level:Plus", "Level:Minus",
		"Debug:On", "Debug:Off", "Cheat:GetRichQuick", "Give:Gems", "Give:Stars", "Cheat:FreeEnergy", "Give:Inventory",
		"Ads:RewardVideo", "BirthAnnoucements", "GamePause", "NewSaleSil", "AllBreeding", "OnlyRareBreeding", "LastNormRareBreeding",
	};

	static void DebugParts(GameObject hud, HUDManager hudManager)
	{
		Vector2 res = MonoSingletonNoCreate<PlatformManager>.instance.resolution;
		HudShowButton(hud, hudManager, "DebugBtn", "Show:Debug", 120f, res.y - 60f).gameObject.AddComponent<DebugHideInReleaseMode>();
		GameObject hideUI = new GameObject("DebugHideUI");
		hideUI.layer = hud.layer;
		hideUI.transform.parent = hud.transform;
		hideUI.transform.localPosition = new Vector3(120f, res.y - 140f, 0f);
		hideUI.AddComponent<BoxCollider>().size = new Vector3(200f, 60f, 10f);
		hideUI.AddComponent<Button_DebugHideUI>();
		hideUI.AddComponent<DebugHideInReleaseMode>();

		// The popup's buttons act and leave it open; its named ones are toggles: the time buttons one group, free energy alone.
		Popup_Debug popup = (Popup_Debug)hudManager.popupList.Find(p => p.name == "Debug").popupPrefab;
		Button[] timeButtons = { popup.buttonTime1X, popup.buttonTime15X, popup.buttonTime50X, popup.buttonTime5000X };
		foreach (Button toggle in timeButtons) { toggle.isToggle = true; toggle.toggleButtons = timeButtons; }
		popup.buttonFreeEnergy.isToggle = true;
		for (int i = 0; i < DebugActions.Length; i++)
		{
			string name = DebugActions[i] == "Cheat:FreeEnergy" ? "buttonFreeEnergy" : "button" + DebugActions[i].Replace(":", "");
			Button button = popup.GetType().GetField(name) != null ? (Button)popup.GetType().GetField(name).GetValue(popup) : Placeholders.Blank<Button>(popup.gameObject, name);
			TapButton(button, DebugActions[i], 150f * (i % 3 - 1), 180f - 60f * (i / 3)).closesParent = false;
			button.GetComponent<BoxCollider>().size = new Vector3(140f, 50f, 10f);
			button.transform.localPosition += new Vector3(0f, 0f, -10f);	// in front of the HUD buttons behind the popup
		}
		TapButton(Placeholders.Blank<Button>(popup.gameObject, "buttonClose"), "Close", 0f, -250f);
		if (!Game.showParts.Contains(ShowHUDHidden)) Game.showParts.Add(ShowHUDHidden);
	}

	/// <summary>For `show`: the HUD camera draws nothing while the debug hide-UI button has hidden it.</summary>
	static void ShowHUDHidden(System.Text.StringBuilder sb)
	{
		if (MonoSingletonNoCreate<HUDCamera>.instance != null && MonoSingletonNoCreate<HUDCamera>.instance.camera.cullingMask == 0) sb.Append("hud: hidden\n");
	}
}

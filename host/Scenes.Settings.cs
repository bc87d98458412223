// 3_Core's settings parts: the HUD's settings button, the settings popup's sliders and buttons, and the HTML popup's
// close button (each at its own place, in front of the HUD's buttons, so a touch reaches it).
using UnityEngine;

public static partial class Scenes
{
	static void SettingsPopups(GameObject hud, HUDManager hudManager)
	{
		Vector2 res = MonoSingletonNoCreate<PlatformManager>.instance.resolution;
		HudShowButton(hud, hudManager, "SettingsBtn", "Show:Settings", res.x - 100f, res.y - 60f);

		Popup_Settings settings = (Popup_Settings)hudManager.popupList.Find(p => p.name == "Settings").popupPrefab;
		settings.soundFXSlider.prefsKey = "SFXVolume";
		settings.musicSlider.transform.localPosition = new Vector3(0f, 180f, -5f);
		settings.soundFXSlider.transform.localPosition = new Vector3(0f, 115f, -5f);
		foreach (Slider_Volume slider in new[] { settings.musicSlider, settings.soundFXSlider })
			slider.gameObject.AddComponent<BoxCollider>().size = new Vector3(200f, 60f, 10f);
		string[] actions = { "News", "Feedback", "SupportSite", "Account", "MainMenu" };
		float[] y = { 50f, -15f, -80f, -230f, -290f };
		for (int i = 0; i < actions.Length; i++)
			TapButton(Placeholders.Blank<Button>(settings.gameObject, "button" + actions[i]), actions[i], 0f, y[i]).transform.localPosition += Vector3.back * 5f;

		// The share page shows over the screenshot popup it posts from, whose picture stays until that popup closes.
		hudManager.popupList.Find(p => p.name == "HTML").hidesUI = false;
		Popup_HTML html = (Popup_HTML)hudManager.popupList.Find(p => p.name == "HTML").popupPrefab;
		TapButton(Placeholders.Blank<Button>(html.gameObject, "buttonClose"), "Close", 0f, -250f).transform.localPosition += Vector3.back * 5f;
	}
}

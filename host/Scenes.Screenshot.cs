// 3_Core's screenshot parts: the HUD's camera button and the screenshot popup's picture, save and post
// buttons (in front of the HUD's buttons, apart from the buttons of the dialogs that show over the popup).
using UnityEngine;

public static partial class Scenes
{
	static void ScreenshotPopup(GameObject hud, HUDManager hudManager)
	{
		Vector2 res = MonoSingletonNoCreate<PlatformManager>.instance.resolution;
		HudShowButton(hud, hudManager, "ScreenshotBtn", "Show:Screenshot", res.x - 100f, res.y - 140f);

		Popup_Screenshot screenshot = (Popup_Screenshot)hudManager.popupList.Find(p => p.name == "Screenshot").popupPrefab;
		screenshot.quadIcon.AddComponent<Renderer>();
		TapButton(screenshot.saveToDisk, "SaveToGallery", 300f, -330f).closesParent = false;
		TapButton(screenshot.postToFacebook, "ShareOnFacebook", 300f, -400f).closesParent = false;
		foreach (Button button in new[] { screenshot.saveToDisk, screenshot.postToFacebook }) button.transform.localPosition += Vector3.back * 5f;
	}
}

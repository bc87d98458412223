// The collections (3_Core HUD): Bunny_Collection (Popup_Bunny_Collection, a Button_BunnyCollection card per pet
// definition) and Collections (Popup_Collections) in the popup list, each closed by its close button. The left bar's
// collections button (above its quest button, at the edge) opens the browser, whose buttons open the pet collection
// and the bug log. `show` tells when the world camera is off behind the opaque backdrop (the collections at low quality).
using System.Text;
using UnityEngine;

public static partial class Scenes
{
	static void CollectionPopups(GameObject hud, HUDManager hudManager)
	{
		((Popup_Bunny_Collection)CollectionPopup(hud, hudManager, "Bunny_Collection", typeof(Popup_Bunny_Collection)))
			.buttonTemplate = ButtonPrefab(typeof(Button_BunnyCollection), hud.layer);
		Popup browser = CollectionPopup(hud, hudManager, "Collections", typeof(Popup_Collections));
		Button collectionsButton = TapButton(Placeholders.Blank<Button>(hudManager.leftButtons.gameObject, "collectionsBtn"), "Show:Collections", 10f, 487f);
		collectionsButton.targetResponder = hudManager;
		collectionsButton.closesParent = false;
		TapButton(Placeholders.Blank<Button>(browser.gameObject, "buttonBunnyCollection"), "Show:Bunny_Collection", 0f, 60f).targetResponder = hudManager;
		TapButton(Placeholders.Blank<Button>(browser.gameObject, "buttonBugCollection"), "Show:Bug_Log", 0f, -60f).targetResponder = hudManager;
		if (!Game.showParts.Contains(ShowWorldHidden)) Game.showParts.Add(ShowWorldHidden);
	}

	/// <summary>The popup under its name in the popup list, with its close button.</summary>
	static Popup CollectionPopup(GameObject hud, HUDManager hudManager, string name, System.Type type)
	{
		Vector2 res = MonoSingletonNoCreate<PlatformManager>.instance.resolution;
		GameObject popupObject = new GameObject(name);
		popupObject.layer = hud.layer;
		popupObject.transform.parent = hud.transform;
		popupObject.transform.localPosition = new Vector3(res.x / 2f, res.y / 2f, 0f);
		popupObject.SetActive(false);
		Popup popup = FillPopup(LocalizedLabels((Popup)popupObject.AddComponent(type)));
		TapButton(Placeholders.Blank<Button>(popupObject, "buttonClose"), "Hide", 0f, -200f);
		hudManager.popupList.Add(new HUDPopupItem { name = name, popupPrefab = popup });
		return popup;
	}

	/// <summary>For `show`: the world camera turned off behind the opaque backdrop.</summary>
	static void ShowWorldHidden(StringBuilder sb)
	{
		Camera_Underground underground = MonoSingletonNoCreate<Camera_Underground>.instance;
		if (underground != null && !underground.camera.enabled) sb.Append("camera: world hidden behind the backdrop\n");
	}
}

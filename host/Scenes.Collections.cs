// The collections (3_Core HUD): Bunny_Collection (Popup_Bunny_Collection, a Button_BunnyCollection card per pet
// definition) and Collections (Popup_Collections) in the popup list, shown by name, each closed by its close button.
using UnityEngine;

public static partial class Scenes
{
	static void CollectionPopups(GameObject hud, HUDManager hudManager)
	{
		((Popup_Bunny_Collection)CollectionPopup(hud, hudManager, "Bunny_Collection", typeof(Popup_Bunny_Collection)))
			.buttonTemplate = ButtonPrefab(typeof(Button_BunnyCollection), hud.layer);
		CollectionPopup(hud, hudManager, "Collections", typeof(Popup_Collections));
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
		Popup popup = FillPopup((Popup)popupObject.AddComponent(type));
		TapButton(Placeholders.Blank<Button>(popupObject, "buttonClose"), "Hide", 300f, 300f);
		hudManager.popupList.Add(new HUDPopupItem { name = name, popupPrefab = popup });
		return popup;
	}
}

// 3_Core's parts for the saved players: the main menu's Play and Switch User buttons, and in each
// switch-user item its Play and Delete buttons (each at its own place so a touch reaches it). The menu
// shows over the splash, so these stand on the splash layer that the HUD camera then draws.
using UnityEngine;

public static partial class Scenes
{
	static void SavedPlayerParts(HUDManager hudManager, HUD_MainMenu_Buttons menuButtons)
	{
		Vector2 res = MonoSingletonNoCreate<PlatformManager>.instance.resolution;
		int splashLayer = LayerMask.NameToLayer("HUDSplash");
		string[] actions = { "Play", "SwitchUser" };
		for (int i = 0; i < actions.Length; i++)
		{
			// Not in a popup: each registers its own touch.
			Button button = TapButton(Placeholders.Blank<Button>(menuButtons.gameObject, "button" + actions[i]), actions[i], res.x / 2f, res.y / 2f - 100f * i);
			button.targetResponder = menuButtons;
			button.registerAtStart = true;
			button.usesTouchLayerName = "HUDSplashOnly";
		}
		menuButtons.transform.SetAllChildLayers(splashLayer);

		Popup_Switch_Accounts switchUser = (Popup_Switch_Accounts)hudManager.popupList.Find(p => p.name == "MM_Switch_User").popupPrefab;
		TapButton(Placeholders.Blank<Button>(switchUser.gameObject, "buttonNewUser"), "NewUser", 0f, -200f).closesParent = false;
		TapButton(Placeholders.Blank<Button>(switchUser.gameObject, "buttonEdit"), "Edit", 0f, -280f).closesParent = false;
		EngineHost.assetMode++;
		try
		{
			Button_SwitchUserItem item = switchUser.buttonTemplate.GetComponent<Button_SwitchUserItem>();
			TapButton(item.buttonPlay.AddComponent<Button>(), "Play", 0f, -50f).targetResponder = item;
			TapButton(item.buttonDelete.AddComponent<Button>(), "Delete", 0f, -50f).targetResponder = item;
			foreach (Button b in new[] { item.buttonPlay.GetComponent<Button>(), item.buttonDelete.GetComponent<Button>() })
				b.GetComponent<BoxCollider>().size = new Vector3(100f, 60f, 10f);
			item.transform.SetAllChildLayers(splashLayer);
			item.gameObject.SetActive(false);
		}
		finally { EngineHost.assetMode--; }
	}
}

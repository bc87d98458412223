// The quest log's prefab parts (3_Core HUD): the left bar's quest button with its count badge, the
// modal backdrop's sprite, the log's close button and the complete goal's collect button.
using UnityEngine;

public static partial class Scenes
{
	static void QuestPopups(HUDManager hudManager)
	{
		Button questLogButton = hudManager.leftButtons.questLogBtn;
		TapButton(questLogButton, "Show:Quest_Log", 60f, 420f).targetResponder = hudManager;
		questLogButton.closesParent = false;
		NotificationBadge badge = Placeholders.Fill(Placeholders.Blank<NotificationBadge>(questLogButton.gameObject, "notificationBadge"));
		badge.label.gameObject.AddComponent<Renderer>();
		questLogButton.notificationBadge = badge;

		// The modal backdrop's sprite: the full-screen logs wait for it to fade in before they turn the world camera off.
		if (hudManager.modalPopupBG == null) hudManager.modalPopupBG = Placeholders.Blank<TouchBlocker>(hudManager.gameObject, "modalPopupBG");
		hudManager.modalPopupBG.sprite = Placeholders.Blank<exSprite>(hudManager.modalPopupBG.gameObject, "sprite");

		Popup questLog = hudManager.popupList.Find(p => p.name == "Quest_Log").popupPrefab;
		TapButton(Placeholders.Blank<Button>(questLog.gameObject, "buttonClose"), "Hide", 300f, 300f);
		Popup questComplete = hudManager.popupList.Find(p => p.name == "Quest_Complete").popupPrefab;
		TapButton(Placeholders.Blank<Button>(questComplete.gameObject, "buttonCollect"), "Hide", 0f, -300f);
	}
}

// 3_Core's social account parts: the account settings popup's link and unlink buttons, the confirm popup's
// Yes and No, and the OK buttons of the no-account, logged-out and warning popups (each apart, so a touch reaches it).
using UnityEngine;

public static partial class Scenes
{
	static void SocialPopups(HUDManager hudManager)
	{
		Popup_Settings_Account account = (Popup_Settings_Account)hudManager.popupList.Find(p => p.name == "Settings_Account_Android").popupPrefab;
		TapButton(account.buttonFBLink, "FBLink", 0f, 100f);
		TapButton(account.buttonFBUnlink, "FBUnlink", 0f, 100f);
		TapButton(account.buttonGCLink, "GCLink", 0f, 0f);
		TapButton(account.buttonGCUnlink, "GCUnlink", 0f, 0f);

		Popup confirm = hudManager.popupList.Find(p => p.name == "MM_Confirm_Account").popupPrefab;
		TapButton(Placeholders.Blank<Button>(confirm.gameObject, "buttonYes"), "Yes", -150f, -150f);
		TapButton(Placeholders.Blank<Button>(confirm.gameObject, "buttonNo"), "No", 150f, -150f);
		foreach (string name in new[] { "MM_Error_No_Account", "MM_Notice_LogOut" })
			TapButton(Placeholders.Blank<Button>(hudManager.popupList.Find(p => p.name == name).popupPrefab.gameObject, "buttonOK"), "OK", 0f, -150f);
		Popup_OK_Dialog warning = (Popup_OK_Dialog)hudManager.popupList.Find(p => p.name == "Warning").popupPrefab;
		TapButton(warning.buttonOK, "Close", 0f, -150f).closesParent = false;
	}
}

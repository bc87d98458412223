// 3_Core's social parts: the account settings popup's link and unlink buttons, the confirm popup's Yes and No, the
// OK buttons of the no-account, logged-out and warning popups (apart from the main menu's buttons and in front, so a
// touch reaches them; those popups and the loading spinner show over the popup they came from), and the buddy parts
// (BuddyPopups). The device's Facebook user is the file facebook_user.txt in the player-data folder.
using UnityEngine;

public static partial class Scenes
{
	static void SocialPopups(HUDManager hudManager)
	{
		Popup_Settings_Account account = (Popup_Settings_Account)hudManager.popupList.Find(p => p.name == "Settings_Account_Android").popupPrefab;
		// The account popup stays open while linking, so it shows the new state.
		TapButton(account.buttonFBLink, "FBLink", 0f, 100f).closesParent = false;
		TapButton(account.buttonFBUnlink, "FBUnlink", 0f, 100f).closesParent = false;
		TapButton(account.buttonGCLink, "GCLink", 0f, 0f).closesParent = false;
		TapButton(account.buttonGCUnlink, "GCUnlink", 0f, 0f).closesParent = false;

		Popup confirm = hudManager.popupList.Find(p => p.name == "MM_Confirm_Account").popupPrefab;
		TapButton(Placeholders.Blank<Button>(confirm.gameObject, "buttonYes"), "Yes", -150f, -220f).transform.localPosition += Vector3.back * 5f;
		TapButton(Placeholders.Blank<Button>(confirm.gameObject, "buttonNo"), "No", 150f, -220f).transform.localPosition += Vector3.back * 5f;
		foreach (string name in new[] { "MM_Error_No_Account", "MM_Notice_LogOut" })
			TapButton(Placeholders.Blank<Button>(hudManager.popupList.Find(p => p.name == name).popupPrefab.gameObject, "buttonOK"), "OK", 0f, -220f).transform.localPosition += Vector3.back * 5f;
		Popup_OK_Dialog warning = (Popup_OK_Dialog)hudManager.popupList.Find(p => p.name == "Warning").popupPrefab;
		TapButton(warning.buttonOK, "Close", 0f, -220f).closesParent = false;
		warning.buttonOK.transform.localPosition += Vector3.back * 5f;
		// The spinner and the account notices show over the popup they came from (the login failure hides MM_Existing_User itself).
		foreach (string name in new[] { "Loading_Spiral", "MM_Confirm_Account", "MM_Error_No_Account", "MM_Notice_LogOut" })
			hudManager.popupList.Find(p => p.name == name).hidesUI = false;
		((Popup_New_User)hudManager.popupList.Find(p => p.name == "MM_New_User_First_Start").popupPrefab).buttonExisting.closesParent = false;
		BuddyPopups(hudManager);
	}

	/// <summary>The left bar's buddy button, the buddy lists' buttons and their items' Gift and Visit, the star gift's way to
	/// the list and the visit's Go Home button.</summary>
	static void BuddyPopups(HUDManager hudManager)
	{
		TapButton(hudManager.leftButtons.buddyListBtn, "Show:Buddy_List", 60f, 120f).targetResponder = hudManager;
		hudManager.leftButtons.buddyListBtn.closesParent = false;
		foreach (string name in new[] { "Buddy_List", "Buddy_List_Offline" })
		{
			Popup_Buddy_Items buddies = (Popup_Buddy_Items)hudManager.popupList.Find(p => p.name == name).popupPrefab;
			buddies.scroller.isVertical = true;
			buddies.scroller.buttonSize = 200f;
			TapButton(buddies.buttonFacebook, "FB_Login", -300f, 300f).closesParent = false;
			TapButton(Placeholders.Blank<Button>(buddies.gameObject, "buttonInvite"), "FB_Invite", -100f, 300f).closesParent = false;
			TapButton(buddies.buttonFacebookLike.AddComponent<Button>(), "FB_Like", 100f, 300f).closesParent = false;
			TapButton(Placeholders.Blank<Button>(buddies.gameObject, "buttonClose"), "Hide", 300f, 300f);
			EngineHost.assetMode++;
			try
			{
				Button_BuddyItem item = buddies.buttonTemplate.GetComponent<Button_BuddyItem>();
				TapButton(item.buttonGift.AddComponent<Button>(), "Gift", -100f, 0f).targetResponder = item;
				TapButton(item.buttonVisit.AddComponent<Button>(), "Visit", 100f, 0f).targetResponder = item;
				item.buttonGift.GetComponent<Button>().closesParent = false;
				// They come after the list shows, so they register themselves.
				item.buttonGift.GetComponent<Button>().registerAtStart = item.buttonVisit.GetComponent<Button>().registerAtStart = true;
				item.gameObject.SetActive(false);
			}
			finally { EngineHost.assetMode--; }
		}
		// Stars to share go to the buddy list (beside the popup's close button).
		Button friendList = TapButton(Placeholders.Blank<Button>(hudManager.popupList.Find(p => p.name == "Star_Gift_To_Share").popupPrefab.gameObject, "buttonFriendList"), "FriendList", 150f, -230f);
		friendList.transform.localPosition += Vector3.back * 5f;
		// In a buddy's den: the button that goes home.
		if (hudManager.visitDenButtons == null) hudManager.visitDenButtons = Placeholders.Blank<GameObject>(hudManager.gameObject, "visitDenButtons");
		Button goHome = TapButton(Placeholders.Blank<Button>(hudManager.visitDenButtons, "buttonGoHome"), "Go", 60f, 420f);
		goHome.targetResponder = hudManager;
		goHome.registerAtStart = true;
		hudManager.visitDenButtons.SetActive(false);
	}
}

// 3_Core's rewarded video parts: the FyberSDK object (SponsorPaySDK, its button responder and log, the
// UIFyberAdds test panel; its settings come from AdControlChart as it inits), the store's watch button it
// shows, and the reward popup's button (both in front of the HUD's buttons).
using UnityEngine;

public static partial class Scenes
{
	static void AdsSDK(GameObject root, HUDManager hudManager)
	{
		GameObject sdkObject = new GameObject("FyberSDK");
		sdkObject.transform.parent = root.transform;
		sdkObject.SetActive(false);
		SponsorPaySDK sdk = sdkObject.AddComponent<SponsorPaySDK>();
		Popup_Store_Categories shop = (Popup_Store_Categories)hudManager.popupList.Find(p => p.name == "Shop").popupPrefab;
		Button watch = TapButton(shop.rewardVideoButton, "WatchAd", -120f, -230f);
		watch.transform.localPosition += Vector3.back * 5f;
		watch.label = Placeholders.Blank<TextMesh>(watch.gameObject, "label");
		watch.closesParent = false;
		sdk.rewardVideoButtons = new[] { watch };
		Placeholders.Fill(sdk);
		watch.targetResponder = sdk.buttonResponder;
		UIFyberAdds panel = Placeholders.Blank<UIFyberAdds>(sdkObject, "UIFyberAdds");
		Placeholders.Fill(panel).sponsorPaySDK = sdk;
		sdkObject.SetActive(true);

		Popup starReward = hudManager.popupList.Find(p => p.name == "Star_Reward").popupPrefab;
		TapButton(starReward.buttonRewardVideo, "RewardStars", 120f, -230f).transform.localPosition += Vector3.back * 5f;
		Popup_YesNo_Dialog yesNo = (Popup_YesNo_Dialog)hudManager.popupList.Find(p => p.name == "YesNo_Dialog").popupPrefab;
		if (yesNo.transform.Find("buttonYes") == null)
		{
			TapButton(Placeholders.Blank<Button>(yesNo.gameObject, "buttonYes"), "Yes", -150f, -150f).closesParent = false;
			TapButton(Placeholders.Blank<Button>(yesNo.gameObject, "buttonNo"), "No", 150f, -150f).closesParent = false;
		}
	}
}

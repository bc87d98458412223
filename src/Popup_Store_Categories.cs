/*
 * Store's top-level category menu: choosing a category sets up the shared category popup, hides
 * this menu instantly, shows that popup and records analytics. Show and Hide switch the touch
 * layer, underground camera and music between shop and world, and a static accessor finds the
 * scene instance lazily.
 */
using UnityEngine;

public class Popup_Store_Categories: Popup {
    /// <summary>
    /// Cached scene instance filled by the instance getter.
    /// </summary>
    static Popup_Store_Categories _instance;

	public Popup_Store_Category popupCategory;
	#region Old Categories
	public Button bunniesButton = null;
	public Button foodButton = null;
	public Button furnishingButton = null;
	public Button starsButton = null;
	public Button rewardVideoButton = null;
	public Button closeButton = null;
	#endregion

    /// <summary>
    /// Found once with FindObjectOfType and cached; logs and returns null when none exists, so
    /// callers must check.
    /// </summary>
    public static Popup_Store_Categories instance {
        get {
            // Instance requiered for the first time, we look for it
            if (_instance == null) {
                _instance = (Popup_Store_Categories)GameObject.FindObjectOfType(typeof(Popup_Store_Categories));
                
                if (_instance == null) {
                    Debug.Log("No Popup_Store_Categories found!");
                    return null;
                }
            }
            
            return _instance;
        }
    }

	// Use this for initialization
	
	public override void Start() {
		base.Start();
	}

	public override void Init_Popup() {
	}
	
	/// <summary>
	/// Top-bar actions work only after the whole tutorial and in the player's own den, and both
	/// open the Stars category; only StarsFromTopBar sets forceStartPosition.
	/// </summary>
	public override void ButtonRelease(string inAction) {
		switch (inAction) {
			case "Bunnies":
			case "Seeds":
			case "Furnishing":
			case "Food":
			case "Remodeling":
			case "Stars":
			case "StarsFromTopBar":
			case "GemsFromTopBar":
				popupCategory.forceStartPosition = false;
				if (inAction == "StarsFromTopBar") {
					popupCategory.forceStartPosition = true;
				}

				// For the dreaded OEM, need a button from the top bar to open the 'opposite' category
				if (inAction.EndsWith("FromTopBar")) {
					if (MonoSingleton<TutorialManager>.instance.IsEntireTutorialCompleted() == false) {
						return;
					}

					if (UserControl.IsMyDen == false) {
						return;
					}
					
					inAction = "Stars";
				}
				
				popupCategory.SetCategoryWithID(inAction);
				InstantHide();
				popupCategory.Show();
				// Analytics modal stack: pop this menu's level, push "/store", then push the
				// category URI, e.g. "Stars" gives "/store#gemsAndStars".
				AnalyticsControl.popModal();
				AnalyticsControl.pushModal();
				AnalyticsControl.trackModal("/store", false);
				AnalyticsControl.pushModal();
				AnalyticsControl.trackModal("/store#" + getCategoryAnalytic(inAction), false);
                break;
                
            case "Hide":
				AnalyticsControl.popModal();
                break;
		}

		base.ButtonRelease(inAction);
	}
	
	public override void Show() {
		base.Show();
		// Hide Quest Arrow
		Popup_Quest_Items popupQuestItems = (Popup_Quest_Items)HUDManager.instance.GetPopupPrefabWithName("Quest_Log");
		popupQuestItems.HideArrow();
		
		// On low-quality platforms unused assets are unloaded when the store opens.
		if (MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel <= PlatformQualityLevel.Low) {
			Resources.UnloadUnusedAssets();	
		}
		// Mirrored in Hide, which restores the normal touch layer, the underground camera and the
		// world music.
		MonoSingletonNoCreate<InputManager>.instance.SetActiveTouchLayerSetWithName("HUDOnly");
        MonoSingletonNoCreate<Camera_Underground>.instance.camera.enabled = false;
        MonoSingletonNoCreate<AudioManager>.instance.SetShopMusic();
        if( MonoSingleton<SponsorPaySDK>.instance != null ) {
            MonoSingleton<SponsorPaySDK>.instance.ShowRewardButtons(MonoSingleton<SponsorPaySDK>.instance.RewardVideoShow());
        }
	}
	public override void Hide() {
		MonoSingletonNoCreate<InputManager>.instance.SetActiveTouchLayerSetWithName("Normal");
        MonoSingletonNoCreate<Camera_Underground>.instance.camera.enabled = true;
        MonoSingletonNoCreate<AudioManager>.instance.SetWorldMusic();
		base.Hide();
	}
	
	/// <summary>
	/// Unlisted categories such as "Seeds" or "Remodeling" are logged and map to "unknown".
	/// </summary>
	public static string getCategoryAnalytic(string inAction) {
		switch (inAction) {
			case "Stars":
				return "gemsAndStars";
			case "Bunnies":
				return "bunnies";
			case "Furnishing":
				return "furnishing";
			case "Food":
				return "food";
			default:
				Debug.Log("***=" + inAction);
				return "unknown";
		}
	}
}

/*
 * Lets the player load an existing account by picking Game Center or Facebook, which passes "gc"
 * or "fb" to SocialControl.LoadAlreadyExisting. The popup shows either the newer or the older Game
 * Center icon according to GameCenterControl.useGC7Icon.
 */
using UnityEngine;

public class Popup_Existing_User : SocialPopup_Base 
{
    // Debugging settings in the editor
    public bool debugFBLoggedIn = false;
    public bool debugGCLoggedIn = false;
    public bool debugFBIsValidAccount = false;
    public bool debugGCIsValidAccount = false;

    public GameObject iconGC;
    public GameObject iconGCOld;

    public override void Show()
    {
        base.Show();

        UpdateUI();
    }

    public override void Hide() {
        base.Hide();
    }

    public override void UpdateUI() {
        // Exactly one of the two icons is active, because the second uses the negated flag.
        iconGC.SetActiveRecursively(MonoSingletonNoCreate<GameCenterControl>.instance.useGC7Icon);
        iconGCOld.SetActiveRecursively(!MonoSingletonNoCreate<GameCenterControl>.instance.useGC7Icon);
    }
    
	public override void ButtonRelease(string inAction) {
        switch (inAction) {
            case "GameCenter":
                SocialControl.LoadAlreadyExisting("gc", null, null);
                break;
            case "Facebook":
                // Will test to see if account is already logged in
                SocialControl.LoadAlreadyExisting("fb", null, null);
                break;										
            default:
                break;
        }
		// Base handling runs after the social call for each action, including unknown ones.
		base.ButtonRelease(inAction);
    }

    public override void Exit_Popup() {
        base.Exit_Popup();


    }
}

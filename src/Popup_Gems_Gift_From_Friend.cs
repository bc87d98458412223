/*
 * Notice of a gem gift from a friend. The FriendList button hides it and opens the buddy list. The
 * offline variant is used when InternetConnectionControl reports that a volatile server call can't
 * be attempted. UpdateUI does nothing.
 */
using UnityEngine;

public class Popup_Gems_Gift_From_Friend : Popup
{
    public exSprite iconUserImage;
    public TextMesh labelUserName;
    public TextMesh labelGift;

    public override void Start () {
        base.Start();
	}
	
	public override void Show() {
		base.Show();

        UpdateUI();
	}
	
	public override void ButtonRelease(string inAction) {
		switch (inAction) {
	        case "FriendList":
				Hide();
				if (InternetConnectionControl.canAttemptVolatileServerCall()) {
					HUDManager.instance.ShowPopup ("Buddy_List", false, false);
				} else {
					HUDManager.instance.ShowPopup ("Buddy_List_Offline", false, false);
				}
			        break;
			default:
		        break;
		}
		
		base.ButtonRelease(inAction);
	}

	public override void UpdateUI() {
	}
}

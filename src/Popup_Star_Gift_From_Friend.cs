/*
 * Shows a dialog about a friend's star gift, word-wrapping its text to width 600 and resizing the
 * popup to fit. Its one button closes the popup and opens the online or offline buddy list,
 * depending on connectivity.
 */
using UnityEngine;

//popup star gifts / friends get with static text
public class Popup_Star_Gift_From_Friend : Popup
{
	public string dialogText = string.Empty;
	
	//cached on prefab
	public exSprite iconUserImage = null;
	public UnityEngine.TextMesh labelDialogText = null;
	
	
	public override void Start()
	{
		// Show runs before base.Start here, so the text is filled in before the base setup.
		Show();
		
		base.Start ();
	}
	
	public override void Show()
	{
		base.Show();
		
		UpdateUI();
	}

	public override void ButtonRelease(string inAction)
	{
		switch(inAction)
		{
		case "FriendList":
			Hide();
			if (InternetConnectionControl.canAttemptVolatileServerCall())
			{
				HUDManager.instance.ShowPopup("Buddy_List", false, false);
			}
			else
			{
				HUDManager.instance.ShowPopup("Buddy_List_Offline", false, false);
			}
			break;
		
		default:
			break;
		}
		
		base.ButtonRelease(inAction);
	}
	
	public override void UpdateUI()
	{
		labelDialogText.text = WordWrap.WrapText(dialogText, labelDialogText, 600, false);
		gameObject.GetComponent<ResizeToLabel>().UpdateSize();
	}
}

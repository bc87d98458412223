/*
 * Shows a fixed description of star gifts that can be shared. Its only action opens the buddy
 * list, choosing the online or offline version according to the connectivity check.
 */
using UnityEngine;

//popup info about star gifts that can be shared
public class Popup_Star_Gift_To_Share : Popup
{
	public TextMesh labelDescription = null;
	
	public TextMeshLocalize localizedTitle = null;
	public TextMeshLocalize localizedText = null;
	
	public override void Start()
	{
		base.Start();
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
			// When online, the quest and bug logs are hidden at once if shown. The buddy list
			// opens only if it is not already shown, so repeated presses don't open it again.
			if (InternetConnectionControl.canAttemptVolatileServerCall())
			{
				
				if (HUDManager.instance.GetPopupPrefabWithName("Quest_Log").shown)
				{
					HUDManager.instance.GetPopupPrefabWithName("Quest_Log").InstantHide();
				}
				if (HUDManager.instance.GetPopupPrefabWithName("Bug_Log").shown)
				{
					HUDManager.instance.GetPopupPrefabWithName("Bug_Log").InstantHide();
				}
				
				if (!HUDManager.instance.GetPopupPrefabWithName("Buddy_List").shown)
				{
					HUDManager.instance.ShowPopup("Buddy_List", false, false);
				}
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
	
	/// <summary>
	/// Left empty, so Show adds nothing to the base behavior.
	/// </summary>
	public override void UpdateUI()
	{
	}
}

/// <summary>
/// Left HUD group holding the quest log, shop, bug log and buddy list buttons, which Init adds to
/// _buttons in that order. Init also subscribes an empty handler to internet state changes.
/// toggleBuddyListBtn only changes the buddy button once the main tutorial is complete. SetEnable
/// sets each of the four buttons, and every argument defaults to false, so calling it without
/// arguments disables all of them. Re-enabling a disabled quest button also starts the quest log's
/// throb, and disabling it stops the throb.
/// </summary>
public class HUD_LeftButtons : HUD_Buttons
{
	public Button questLogBtn;

	public Button shopBtn;

	public Button bugLogBtn;

	public Button buddyListBtn;

	public override void Init()
	{
		_buttons.Add(questLogBtn);
		_buttons.Add(shopBtn);
		_buttons.Add(bugLogBtn);
		_buttons.Add(buddyListBtn);
		delagateInternetStateChange callBack = internetStateChange;
		InternetConnectionControl.subscribeToVolatileInternetStateChanges(this, callBack);
	}

	private void internetStateChange(bool internetConnectionActive)
	{
	}

	public void toggleBuddyListBtn(bool active)
	{
		if (MonoSingleton<TutorialManager>.instance.IsMainTutorialCompleted())
		{
			if (active)
			{
				buddyListBtn.Enable(false);
			}
			else
			{
				buddyListBtn.Disable(false);
			}
		}
	}

	public void SetEnable(bool questBtnEnable = false, bool shopBtnEnable = false, bool bugBtnEnable = false, bool buddyBtnEnable = false)
	{
		if (questBtnEnable)
		{
			Popup_Quest_Items popup_Quest_Items = (Popup_Quest_Items)HUDManager.instance.GetPopupPrefabWithName("Quest_Log");
			if (questLogBtn.disabled)
			{
				popup_Quest_Items.EnableThrob();
			}
			questLogBtn.Enable(false);
		}
		else
		{
			Popup_Quest_Items popup_Quest_Items2 = (Popup_Quest_Items)HUDManager.instance.GetPopupPrefabWithName("Quest_Log");
			popup_Quest_Items2.DisableThrob();
			questLogBtn.Disable(false);
		}
		if (shopBtnEnable)
		{
			shopBtn.Enable(false);
		}
		else
		{
			shopBtn.Disable(false);
		}
		if (bugBtnEnable)
		{
			bugLogBtn.Enable(false);
		}
		else
		{
			bugLogBtn.Disable(false);
		}
		if (buddyBtnEnable)
		{
			buddyListBtn.Enable(false);
		}
		else
		{
			buddyListBtn.Disable(false);
		}
	}
}

using UnityEngine;

/// <summary>
/// Lists the players saved on this device, one Button_SwitchUserItem each: play one, or in edit
/// mode delete one; "NewUser" opens the new player popup.
/// </summary>
public class Popup_Switch_Accounts : Popup
{
	public Rubberband_Scroller scroller;
	public GameObject buttonTemplate;
	public bool editMode = false;

	public override void Show()
	{
		base.Show();
		ClearButtons();
		RefreshAccountButtons();
		UpdateUI();
	}

	public int GetAccountCount()
	{
		return MonoSingletonNoCreate<SaveLoadManager>.instance.getNumberOfSaveFiles();
	}

	public void ClearButtons()
	{
		foreach (Transform button in scroller.buttonsGroup)
		{
			button.gameObject.SetActive(false);
			Destroy(button.gameObject);
		}
	}

	public void RefreshAccountButtons()
	{
		scroller.ResetScrolling();
		foreach (GlobalStateSaveData saveData in MonoSingletonNoCreate<SaveLoadManager>.instance.getAllSaveData())
		{
			GameObject buttonObject = (GameObject)Instantiate(buttonTemplate);
			buttonObject.name = saveData.globalState.saveAlias + saveData.globalState.bvId;
			buttonObject.transform.parent = scroller.buttonsGroup;
			Button_SwitchUserItem button = buttonObject.GetComponent<Button_SwitchUserItem>();
			button.saveData = saveData;
			button.parentPopupSwitchAccounts = this;
			button.scroller = scroller;
			// Shown once it holds its save: enabling it draws the save's alias.
			buttonObject.SetActive(true);
		}
		scroller.RearrangeButtons();
		// Made after the popup registered its touchables: registered here, on the popup's touch layer.
		RegisterButtons();
	}

	public override void UpdateUI()
	{
		foreach (Transform button in scroller.buttonsGroup)
		{
			Button_SwitchUserItem item = button.GetComponent<Button_SwitchUserItem>();
			if (item != null && item.saveData != null && button.gameObject.activeSelf)
			{
				item.UpdateUI();
			}
		}
	}

	public override void ButtonRelease(string inAction)
	{
		switch (inAction)
		{
		case "Edit":
			editMode = !editMode;
			UpdateUI();
			break;
		case "NewUser":
			InstantHide();
			HUDManager.instance.ShowPopup("MM_New_User_First_Start", false, true);
			break;
		}
		base.ButtonRelease(inAction);
	}
}

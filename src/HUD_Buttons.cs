/*
 * Base popup for a group of HUD buttons. Show and Exit_Popup turn the arrows on the bug log and
 * quest log popups on and off. setVisibleAll acts on the buttons that subclasses put in _buttons.
 * setEnableAll sets every button in both the left and right groups.
 */
using System.Collections.Generic;

public class HUD_Buttons : Popup
{
	/// <summary>
	/// Empty here; filled by subclass Init.
	/// </summary>
	protected List<Button> _buttons = new List<Button>();

	public override void Init()
	{
	}

	public override void Show()
	{
		base.Show();
		Popup_Bugs popup_Bugs = (Popup_Bugs)HUDManager.instance.GetPopupPrefabWithName("Bug_Log");
		if (popup_Bugs.arrow != null)
		{
			popup_Bugs.arrow.gameObject.SetActiveRecursively(true);
		}
		Popup_Quest_Items popup_Quest_Items = (Popup_Quest_Items)HUDManager.instance.GetPopupPrefabWithName("Quest_Log");
		if (popup_Quest_Items.arrow != null)
		{
			popup_Quest_Items.arrow.gameObject.SetActiveRecursively(true);
		}
	}

	public override void Exit_Popup()
	{
		Popup_Bugs popup_Bugs = (Popup_Bugs)HUDManager.instance.GetPopupPrefabWithName("Bug_Log");
		if (popup_Bugs.arrow != null)
		{
			popup_Bugs.arrow.gameObject.SetActiveRecursively(false);
		}
		Popup_Quest_Items popup_Quest_Items = (Popup_Quest_Items)HUDManager.instance.GetPopupPrefabWithName("Quest_Log");
		if (popup_Quest_Items.arrow != null)
		{
			popup_Quest_Items.arrow.gameObject.SetActiveRecursively(false);
		}
	}

	public void setVisibleAll(bool visible)
	{
		foreach (Button _button in _buttons)
		{
			_button.setVisible(visible);
		}
	}

	public void setEnableAll(bool enable)
	{
		HUDManager.instance.leftButtons.SetEnable(enable, enable, enable, enable);
		HUDManager.instance.rightButtons.SetEnable(enable, enable, enable, enable, enable);
	}
}

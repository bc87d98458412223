/*
 * A dialog with one button whose text is word-wrapped into a label and whose caption is set
 * separately. Releasing "Close" runs okReleasedCallBack and, when closeOnOkReleased is true, hides
 * the dialog and drops the callback.
 */
using System;
using UnityEngine;

public class Popup_OK_Dialog : Popup
{
	public string dialogText;

	public int wordWrapWidth;

	public Button buttonOK;

	public string buttonText;

	public TextMesh labelDialogText;

	public TextMesh buttonLabelText;

	public Action okReleasedCallBack;

	public TextMeshLocalize localizedTitle;

	public bool closeOnOkReleased = true;

	public override void Show()
	{
		base.Show();
	}

	public override void Hide()
	{
		base.Hide();
	}

	public override void Exit_Popup()
	{
		// The caption resets to "OK" on exit so the next caller starts from the default.
		buttonText = "OK";
		base.Exit_Popup();
	}

	public override void ButtonRelease(string inAction)
	{
		// While the OK button exists but is inactive, as after hideOkButton, every release is
		// ignored. This override never calls base.ButtonRelease.
		if (buttonOK != null && buttonOK.gameObject != null && !buttonOK.gameObject.active)
		{
			return;
		}
		string text = inAction;
		if (text != null && text == "Close" && okReleasedCallBack != null)
		{
			okReleasedCallBack();
		}
		// Any action hides the dialog here, not only "Close". Clearing the callback after Hide
		// keeps it from running on a later use.
		if (closeOnOkReleased)
		{
			Hide();
			okReleasedCallBack = null;
		}
	}

	public void hideOkButton()
	{
		if (buttonOK != null)
		{
			buttonOK.gameObject.SetActiveRecursively(false);
			buttonOK.touchCam = null;
		}
		UpdateUI();
	}

	public void showOkButton()
	{
		if (buttonOK != null)
		{
			buttonOK.setVisible(true);
			buttonOK.gameObject.SetActiveRecursively(true);
		}
		UpdateUI();
	}

	public void SetText(string inText)
	{
		dialogText = inText;
		UpdateUI();
	}

	/// <summary>
	/// A null caption is logged and leaves the old one in place. A new caption appears at the next
	/// UpdateUI, for example from SetText or OnEnable.
	/// </summary>
	public void SetButtonText(string inText)
	{
		if (inText == null)
		{
			Debug.LogError("*** Why are you not setting text for this button? You cray cray?");
		}
		else
		{
			buttonText = inText;
		}
	}

	private void OnEnable()
	{
		UpdateUI();
	}

	public override void UpdateUI()
	{
		// An empty dialogText keeps the previous label; the button caption is written only when
		// both it and its label exist.
		if (dialogText != string.Empty)
		{
			labelDialogText.text = WordWrap.WrapText(dialogText, labelDialogText, wordWrapWidth, false);
			gameObject.GetComponent<ResizeToLabel>().UpdateSize();
		}
		if (buttonText != string.Empty && buttonLabelText != null)
		{
			buttonLabelText.text = buttonText;
		}
	}
}

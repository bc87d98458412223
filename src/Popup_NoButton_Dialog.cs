/*
 * Shows text with no buttons: SetText word-wraps the text to wordWrapWidth into the label and
 * resizes the popup to fit, and Hide clears isSplashPopup.
 */
using System;
using UnityEngine;

public class Popup_NoButton_Dialog : Popup
{
	public string dialogText;

	public int wordWrapWidth;

	public bool isSplashPopup;

	public TextMesh labelDialogText;

	public Action okReleasedCallBack;

	public override void Start()
	{
		base.Start();
	}

	public override void Show()
	{
		base.Show();
		UpdateUI();
	}

	public override void Hide()
	{
		base.Hide();
		isSplashPopup = false;
	}

	public void SetText(string inText)
	{
		dialogText = inText;
		UpdateUI();
	}

	public override void UpdateUI()
	{
		// An empty dialogText leaves the previous label and size unchanged.
		if (dialogText != string.Empty)
		{
			labelDialogText.text = WordWrap.WrapText(dialogText, labelDialogText, wordWrapWidth, false);
			gameObject.GetComponent<ResizeToLabel>().UpdateSize();
		}
	}
}

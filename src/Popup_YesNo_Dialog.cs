using UnityEngine;

/// <summary>
/// Asks a question; "Yes" or "No" goes to the subscribers and, followed by yesNoOption, to
/// yesNoResponder (e.g. "YesFinishNow"), then the dialog closes.
/// </summary>
public class Popup_YesNo_Dialog : Popup
{
	public string dialogText = string.Empty;
	public string yesNoOption = string.Empty;
	public ButtonResponder yesNoResponder;
	public TextMesh labelDialogText;
	public int wordWrapWidth = 600;

	public override void Show()
	{
		base.Show();
		UpdateUI();
	}

	public override void UpdateUI()
	{
		if (labelDialogText != null)
		{
			labelDialogText.text = WordWrap.WrapText(dialogText, labelDialogText, wordWrapWidth, false);
			ResizeToLabel resize = GetComponent<ResizeToLabel>();
			if (resize != null) resize.UpdateSize();
		}
	}

	public override void ButtonRelease(string inAction)
	{
		if (inAction == "Yes" || inAction == "No")
		{
			ButtonResponder responder = yesNoResponder;
			string option = yesNoOption;
			// Subscribers hear the answer while the dialog is still open.
			base.ButtonRelease(inAction);
			yesNoResponder = null;
			yesNoOption = string.Empty;
			Hide();
			if (responder != null)
			{
				responder.ButtonRelease(inAction + option);
			}
			return;
		}
		base.ButtonRelease(inAction);
	}
}

/*
 * Shows a message popup whose label is set from dialogText each time it is shown, without wrapping
 * or resizing.
 */
using UnityEngine;

public class Popup_NoMoney_Dialog : Popup
{
	public string dialogText;

	public TextMesh labelDialogText;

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
		base.ButtonRelease(inAction);
	}

	public override void UpdateUI()
	{
		labelDialogText.text = dialogText;
	}
}

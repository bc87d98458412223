/*
 * Lets the player choose between two conflicting saved states. Pressing either state button first
 * hides the popup, then calls chooseLocalCallback for State1 or chooseServerCallback for State2,
 * skipping a callback that is null. Any other action only hides the popup.
 */
using UnityEngine;

public class Popup_Conflicting_States : Popup
{
	public Button buttonState1, buttonState2;
	public TextMesh labelState1Date, labelState1Level, labelState1BunnyCount;
	public TextMesh labelState2Date, labelState2Level, labelState2BunnyCount;

	public System.Action chooseLocalCallback = null;
	public System.Action chooseServerCallback = null;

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
		Hide();

		switch (inAction)
		{
			case "Select:State1":
				if (chooseLocalCallback != null)
					chooseLocalCallback();
				break;
			case "Select:State2":
				if (chooseServerCallback != null)
					chooseServerCallback();
				break;
			default:
				break;
		}

		base.ButtonRelease(inAction);
	}

	public override void UpdateUI()
	{
	}
}

/// <summary>
/// Peck's tutorial message without a button; the tutorial hides it when the step is done.
/// </summary>
public class Popup_Tutorial_Dialog_No_Ok : Popup_OK_Dialog
{
	public override void Show()
	{
		base.Show();
		hideOkButton();
	}
}

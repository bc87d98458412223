/// <summary>
/// Peck's tutorial message with an OK button; the analytic URI is tracked while it shows.
/// </summary>
public class Popup_Tutorial_Dialog : Popup_OK_Dialog
{
	public string analyticURI = string.Empty;

	public override void Show()
	{
		base.Show();
		UpdateUI();
		if (!string.IsNullOrEmpty(analyticURI))
		{
			AnalyticsControl.pushModal();
			AnalyticsControl.trackModal(analyticURI, false);
		}
	}

	public override void Exit_Popup()
	{
		if (!string.IsNullOrEmpty(analyticURI))
		{
			AnalyticsControl.popModal();
			analyticURI = string.Empty;
		}
		base.Exit_Popup();
	}
}

/// <summary>
/// Names the kinds of HTML popup, with None for no popup.
/// </summary>
public enum HTML_Popup_Type
{
	None,
	Newspaper,
	Feedback,
	FBShareScreenshot,
	FBShareBirthAnnouncement
}

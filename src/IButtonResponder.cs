/// <summary>
/// Receives the actions of the buttons that point at it.
/// </summary>
public interface IButtonResponder
{
	void ButtonPress(string inAction);
	void ButtonRelease(string inAction);
	void ButtonCommand(string inCommand);
}

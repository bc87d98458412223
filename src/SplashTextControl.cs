using UnityEngine;

public class SplashTextControl : MonoSingleton<SplashTextControl>
{
	public TextMesh labelText;	// Handle to the text mesh that will display the loading text
	/// <summary>
	/// Shows the default loading text. Without a label, this and SetText do nothing.
	/// </summary>
	void Start()
	{
		if (labelText != null)
		{
			labelText.text = LocalizationData.GetString("4300");
		}
	}
	// Updates the loading text on the progress bar
	public void SetText(string inText)
	{
		if (labelText != null)
		{
			labelText.text = inText;
		}
	}

}

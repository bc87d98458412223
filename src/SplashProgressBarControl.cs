using UnityEngine;

// Currently this is kind of a wasted class as it does nothing but provide a handle to the progress bar and no functionality!!!
public class SplashProgressBarControl : MonoSingleton<SplashProgressBarControl>
{
	public ProgressBar progressBar;	// a handle to the progress bar object

	/// <summary>
	/// Empty; the class only exposes the progress bar reference.
	/// </summary>
	void Awake()
	{
	}
}

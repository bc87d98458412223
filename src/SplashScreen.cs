using UnityEngine;

/// <summary>
/// The loading screen shown over the game while scenes load, with its text and progress bar. It
/// stays shown behind the main menu and is hidden once the den has loaded; the HUD camera draws
/// the splash layer only while it is shown.
/// </summary>
public class SplashScreen : MonoSingletonNoCreate<SplashScreen>
{
	public GameObject splashRoot;

	private bool _shown = false;

	public void Show(bool showProgressBar)
	{
		_shown = true;
		MonoSingletonNoCreate<HUDCamera>.instance.SetLayerMode(HUDCameraLayerMode.Splash);
		if (splashRoot != null)
		{
			splashRoot.SetActive(true);
		}
		ProgressBar progressBar = MonoSingleton<SplashProgressBarControl>.instance.progressBar;
		if (progressBar != null)
		{
			progressBar.gameObject.SetActive(showProgressBar);
		}
		SetProgressBar(0f);
	}

	public void Hide()
	{
		_shown = false;
		MonoSingletonNoCreate<HUDCamera>.instance.SetLayerMode(HUDCameraLayerMode.Normal);
		if (splashRoot != null)
		{
			splashRoot.SetActive(false);
		}
	}

	public bool IsShown()
	{
		return _shown;
	}

	public void SetProgressBar(float percentage)
	{
		ProgressBar progressBar = MonoSingleton<SplashProgressBarControl>.instance.progressBar;
		if (progressBar != null)
		{
			progressBar.percentage = percentage;
			progressBar.InitProgressBarOnSelect();
		}
	}

	public void SetText(string inText)
	{
		MonoSingleton<SplashTextControl>.instance.SetText(inText);
	}
}

using System;
using UnityEngine;

/// <summary>
/// Debug switches read across the game, and the handling of errors the game recovers from. All
/// switches are off unless set on the scene object; fakePlayer* name the Game Center player the
/// editor signs in with.
/// </summary>
public class DebugManager : MonoSingletonNoCreate<DebugManager>
{
	public bool releaseMode;
	public bool skipTutorial;
	public bool dontUseAssetBundles;
	public bool dontLoadFromDatabaseOrUseLocalStorage;
	public bool dontProcessLocalData;
	public bool dontSaveOnInterval;
	public bool dontReloadCSVs;
	public bool fakeTimeCheat;
	public bool freeEnergy;

	public string fakePlayerSocialAccountType = string.Empty;
	public string fakePlayerSocialId = string.Empty;
	public string fakePlayerAlias = string.Empty;

	// Set by the server's system properties message.
	[NonSerialized]
	public bool showServerErrorPopups;
	[NonSerialized]
	public bool showClientErrorPopups;
	[NonSerialized]
	public bool showCheaterPopups;

	/// <summary>
	/// Debug options are what release mode hides.
	/// </summary>
	public void enableDebugOptions(bool enable)
	{
		releaseMode = !enable;
		Debug.Log("Debug options " + (enable ? "on" : "off"));
	}

	/// <summary>
	/// An exception the game caught and goes on from: logged, and shown when the server asks for
	/// client error popups.
	/// </summary>
	public void handleClientSilentlyException(Exception ex, object source)
	{
		Debug.LogError("Client exception in " + source + ": " + ex);
		if (showClientErrorPopups)
		{
			showErrorPopup(ex.Message);
		}
	}

	/// <summary>
	/// A state the game found wrong before it could fail.
	/// </summary>
	public void handleErrorPrevention(string message, object source)
	{
		Debug.LogError("Error prevented in " + source + ": " + message);
		if (showClientErrorPopups)
		{
			showErrorPopup(message);
		}
	}

	private void showErrorPopup(string message)
	{
		Popup_OK_Dialog popup = (Popup_OK_Dialog)HUDManager.instance.GetPopupPrefabWithName("Warning");
		if (popup != null)
		{
			popup.dialogText = message;
			HUDManager.instance.ShowPopup("Warning");
		}
	}
}

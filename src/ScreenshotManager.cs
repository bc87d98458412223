using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Screenshots of the den: taken from the screen with the watermark laid in the lower right corner,
/// saved to the gallery (a folder under persistentDataPath) or to a file, and the page the
/// Facebook share view shows.
/// </summary>
public class ScreenshotManager
{
	public static bool photoSaved;

	/// <summary>
	/// Raised once after each SaveToGallery; the subscribers are dropped after it.
	/// </summary>
	public static event Action ScreenshotFinishedSaving;

	public static Texture2D GetTexture(Texture2D overlay)
	{
		Texture2D texture = new Texture2D(Screen.width, Screen.height);
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		if (overlay != null && overlay.width <= texture.width && overlay.height <= texture.height)
		{
			int x = texture.width - overlay.width;
			Color[] under = texture.GetPixels(x, 0, overlay.width, overlay.height);
			Color[] over = overlay.GetPixels();
			for (int i = 0; i < under.Length; i++)
			{
				under[i] = Color.Lerp(under[i], over[i], over[i].a);
			}
			texture.SetPixels(x, 0, overlay.width, overlay.height, under);
		}
		texture.Apply();
		return texture;
	}

	public static void SaveTextureToPath(Texture2D texture, string path)
	{
		File.WriteAllBytes(path, texture.EncodeToPNG());
	}

	public static void DeleteTextureAtPath(string path)
	{
		File.Delete(path);
	}

	/// <summary>
	/// Saves the picture into the album folder as name_N.png at the end of the frame.
	/// </summary>
	public static IEnumerator SaveToGallery(string albumName, string fileName, Texture2D texture, bool isPNG)
	{
		yield return new WaitForEndOfFrame();
		photoSaved = false;
		try
		{
			string album = Path.Combine(Application.persistentDataPath, "Gallery", albumName);
			Directory.CreateDirectory(album);
			string path = Path.Combine(album, fileName + "_" + DateTime.UtcNow.Ticks + ".png");
			File.WriteAllBytes(path, texture.EncodeToPNG());
			photoSaved = true;
			Debug.Log("Screenshot saved to " + path);
		}
		catch (Exception ex)
		{
			Debug.LogError("Screenshot not saved: " + ex.Message);
		}
		Action finished = ScreenshotFinishedSaving;
		ScreenshotFinishedSaving = null;
		if (finished != null)
		{
			finished();
		}
	}

	public static string GetFBShareScreenshotWebviewPath()
	{
		return Path.Combine(Application.persistentDataPath, "fbShareScreenshot.html");
	}

	/// <summary>
	/// The share page the server sends (a Facebook share image message).
	/// </summary>
	public static void WriteFacebookShareFile(string html)
	{
		File.WriteAllText(GetFBShareScreenshotWebviewPath(), html);
	}
}

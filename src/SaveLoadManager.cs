using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using BVModels;

/// <summary>
/// Files on the device: one save folder per player (basePath + bvId) holding that player's save
/// file, the last played player, and plain text and image files for the other controls.
/// </summary>
public class SaveLoadManager : MonoSingletonNoCreate<SaveLoadManager>
{
	public const string SAVE_FILE_NAME = "globalState.sav";
	private const string LAST_PLAYED_USER_PREF = "LastPlayedBvId";

	public string _dirSlash = "/";

	public string dirSlash
	{
		get { return _dirSlash; }
	}

	public string basePath
	{
		get { return Application.persistentDataPath + _dirSlash + "saves" + _dirSlash; }
	}

	public string getSaveFilePath(string bvId)
	{
		return basePath + bvId + _dirSlash + SAVE_FILE_NAME;
	}

	/// <summary>
	/// Writes the player's save into their folder and remembers them as the last played player.
	/// </summary>
	public void saveGlobalState(GlobalState globalState)
	{
		if (string.IsNullOrEmpty(globalState.bvId))
		{
			Debug.LogWarning("SaveLoadManager: not saving a state without bvId");
			return;
		}
		saveFile(getSaveFilePath(globalState.bvId), SerializerUtil.serializeGlobalState(globalState), false);
		PlayerPrefs.SetString(LAST_PLAYED_USER_PREF, globalState.bvId);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The save of bvId when its file is there and reads back as a save of that player, else null.
	/// </summary>
	public GlobalStateSaveData getSavedDataFileIfExistsAndIsValid(string bvId)
	{
		if (string.IsNullOrEmpty(bvId))
		{
			return null;
		}
		string path = getSaveFilePath(bvId);
		if (!fileExists(path))
		{
			return null;
		}
		try
		{
			GlobalState globalState = SerializerUtil.deserializeGlobalState(File.ReadAllText(path));
			if (globalState == null || globalState.bvId != bvId)
			{
				Debug.LogWarning("SaveLoadManager: invalid save file " + path);
				return null;
			}
			return new GlobalStateSaveData(globalState, path);
		}
		catch (Exception e)
		{
			Debug.LogWarning("SaveLoadManager: cannot read save file " + path + ": " + e.Message);
			return null;
		}
	}

	/// <summary>
	/// Every valid save on the device.
	/// </summary>
	public List<GlobalStateSaveData> getAllSaveData()
	{
		List<GlobalStateSaveData> saves = new List<GlobalStateSaveData>();
		if (!Directory.Exists(basePath))
		{
			return saves;
		}
		foreach (string dir in Directory.GetDirectories(basePath))
		{
			GlobalStateSaveData save = getSavedDataFileIfExistsAndIsValid(Path.GetFileName(dir));
			if (save != null)
			{
				saves.Add(save);
			}
		}
		return saves;
	}

	public int getNumberOfSaveFiles()
	{
		return getAllSaveData().Count;
	}

	/// <summary>
	/// The last played player's save; when it is gone, any other save; null when there is none.
	/// </summary>
	public GlobalStateSaveData getSaveDataOfLastPlayedUser()
	{
		GlobalStateSaveData save = getSavedDataFileIfExistsAndIsValid(PlayerPrefs.GetString(LAST_PLAYED_USER_PREF, string.Empty));
		if (save == null)
		{
			List<GlobalStateSaveData> saves = getAllSaveData();
			if (saves.Count > 0)
			{
				save = saves[0];
			}
		}
		return save;
	}

	public void DeleteUserFiles(string bvId)
	{
		deleteDirectory(basePath + bvId, true);
		if (PlayerPrefs.GetString(LAST_PLAYED_USER_PREF, string.Empty) == bvId)
		{
			PlayerPrefs.DeleteKey(LAST_PLAYED_USER_PREF);
		}
	}

	public bool fileExists(string path)
	{
		return File.Exists(path);
	}

	public void deleteFile(string path)
	{
		if (File.Exists(path))
		{
			File.Delete(path);
		}
	}

	public void deleteDirectory(string path, bool recursive)
	{
		if (Directory.Exists(path))
		{
			Directory.Delete(path, recursive);
		}
	}

	public string getFileName(string path)
	{
		return Path.GetFileNameWithoutExtension(path);
	}

	/// <summary>
	/// The file's lines, or null when there is no file.
	/// </summary>
	public List<string> readFile(string path)
	{
		if (!File.Exists(path))
		{
			return null;
		}
		return new List<string>(File.ReadAllLines(path));
	}

	public void saveFile(string path, string[] lines, bool append)
	{
		createParentDirectory(path);
		if (append)
		{
			File.AppendAllLines(path, lines);
		}
		else
		{
			File.WriteAllLines(path, lines);
		}
	}

	public void saveFile(string path, string text, bool append)
	{
		createParentDirectory(path);
		if (append)
		{
			File.AppendAllText(path, text);
		}
		else
		{
			File.WriteAllText(path, text);
		}
	}

	private void createParentDirectory(string path)
	{
		string dir = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(dir))
		{
			Directory.CreateDirectory(dir);
		}
	}

	public void CacheTexture(string path, byte[] bytes)
	{
		createParentDirectory(path);
		File.WriteAllBytes(path, bytes);
	}

	/// <summary>
	/// Hands the cached image to callBack, or null when it is not cached.
	/// </summary>
	public void GetCachedTexture(Action<Texture2D> callBack, string path)
	{
		if (!File.Exists(path))
		{
			callBack(null);
			return;
		}
		StartCoroutine(loadCachedTexture(callBack, path));
	}

	private IEnumerator loadCachedTexture(Action<Texture2D> callBack, string path)
	{
		WWW www = new WWW("file://" + path);
		yield return www;
		callBack(string.IsNullOrEmpty(www.error) ? www.texture : null);
	}

	/// <summary>
	/// The renderer that processes the batch log files before they go to disk.
	/// </summary>
	public skCH_MaterialRenderer getMaterialRenderer()
	{
		return new skCH_MaterialRenderer();
	}
}

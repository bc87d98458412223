using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A batch of log lines (analytics or metrics): lines gather in memory, go to the batch's log file
/// on writeCachedLogEntriesToDisk, and are sent from there (entries "e" of the data object).
/// </summary>
public class LogEntryBatchControl : BatchControlBase
{
	private List<string> _cachedEntries = new List<string>();

	/// <summary>
	/// A non-empty category goes in front of the entry: "category|entry".
	/// </summary>
	public void addEntryToBatch(string category, string entry)
	{
		_cachedEntries.Add(string.IsNullOrEmpty(category) ? entry : category + "|" + entry);
	}

	public void writeCachedLogEntriesToDisk(float deltaTime = 0)
	{
		if (_cachedEntries.Count == 0)
		{
			return;
		}
		foreach (string entry in _cachedEntries)
		{
			saveToFile(entry, true);
		}
		_cachedEntries.Clear();
	}

	/// <summary>
	/// Every line not yet sent: both log files, then those still in memory.
	/// </summary>
	public List<string> getAllEntries()
	{
		List<string> entries = new List<string>();
		entries.AddRange(readEntries(_saveFileAFullPath));
		entries.AddRange(readEntries(_saveFileBFullPath));
		entries.AddRange(_cachedEntries);
		return entries;
	}

	public override void purgeDataObjs()
	{
		base.purgeDataObjs();
		_cachedEntries.Clear();
		setBatchHasData(_saveFileAFullPath, false);
		setBatchHasData(_saveFileBFullPath, false);
	}

	public override Hashtable getDataObject()
	{
		Hashtable dataObj = new Hashtable();
		dataObj["b"] = _batchName;
		dataObj["e"] = readEntries(_saveFullPathNameBeingSent);
		return dataObj;
	}

	protected override void sendBatch(float deltaTime = 0)
	{
		writeCachedLogEntriesToDisk(deltaTime);
		base.sendBatch(deltaTime);
	}

	public override void forceSendData()
	{
		writeCachedLogEntriesToDisk(0);
		base.forceSendData();
	}

	private List<string> readEntries(string path)
	{
		List<string> entries = new List<string>();
		if (string.IsNullOrEmpty(path) || !fileExists(path))
		{
			return entries;
		}
		foreach (string line in deProcessIfEnabled(MonoSingletonNoCreate<SaveLoadManager>.instance.readFile(path)))
		{
			if (line.Length > 0)
			{
				entries.Add(line);
			}
		}
		return entries;
	}
}

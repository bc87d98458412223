using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out the player's object ids ("normal" for objects, "plantPatch" for patches), one counter a
/// kind. The gateway reserves blocks of ids for the player; the last id given is also kept in
/// PlayerPrefs, so ids stay unique across sessions even when the gateway can't be reached.
/// </summary>
public class GUIDControl
{
	private const int BLOCK_SIZE = 100;
	private const int REQUEST_WHEN_LEFT = 20;

	public int lastAssignedPopUpGUID = 0;

	private Dictionary<string, int> _lastAssigned = new Dictionary<string, int>();
	private Dictionary<string, int> _blockEnd = new Dictionary<string, int>();
	private HashSet<string> _blockRequested = new HashSet<string>();

	public int requestGUID(string guidType)
	{
		int guid = getLastAssigned(guidType) + 1;
		int blockEnd = _blockEnd.ContainsKey(guidType) ? _blockEnd[guidType] : 0;
		if (guid > blockEnd && blockEnd > 0)
		{
			Debug.LogWarning("GUIDControl: block of " + guidType + " ids used up, going on from " + guid);
		}
		_lastAssigned[guidType] = guid;
		PlayerPrefs.SetInt(prefsKey(guidType), guid);

		if (blockEnd - guid < REQUEST_WHEN_LEFT && !_blockRequested.Contains(guidType))
		{
			_blockRequested.Add(guidType);
			MonoSingletonNoCreate<NetworkControl>.instance.requestGUIDBlock(guidType, guid, BLOCK_SIZE, onGUIDBlock);
		}
		return guid;
	}

	private void onGUIDBlock(object dataObject = null, string binary = "")
	{
		Dictionary<string, object> reply = dataObject as Dictionary<string, object>;
		if (reply == null || !reply.ContainsKey("s") || !(bool)reply["s"])
		{
			_blockRequested.Clear();
			return;
		}
		string guidType = reply["t"].ToString();
		int blockStart = int.Parse(reply["gS"].ToString());
		_blockEnd[guidType] = int.Parse(reply["gE"].ToString());
		_blockRequested.Remove(guidType);
		// Ids below the block may belong to another session's block, so the next id is its start.
		if (getLastAssigned(guidType) < blockStart - 1)
		{
			_lastAssigned[guidType] = blockStart - 1;
			PlayerPrefs.SetInt(prefsKey(guidType), blockStart - 1);
		}
	}

	private int getLastAssigned(string guidType)
	{
		if (!_lastAssigned.ContainsKey(guidType))
		{
			_lastAssigned[guidType] = PlayerPrefs.GetInt(prefsKey(guidType), 0);
		}
		return _lastAssigned[guidType];
	}

	private string prefsKey(string guidType)
	{
		return "lastGUID_" + UserControl.bvIdOfCurrentPlayer + "_" + guidType;
	}
}

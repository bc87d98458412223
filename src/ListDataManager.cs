using System;
using System.Collections.Generic;
using BVModels;

/// <summary>
/// A saved list of live objects (furniture, bunnies, bugs ...), each kept under its guid: an added
/// child is saved with every saveData until it is removed.
/// </summary>
public class ListDataManager<TOwner, TState> : DataManagerBase where TOwner : class where TState : class, new()
{
	public SerializableList<TState> voItems = new SerializableList<TState>();

	private Dictionary<int, TOwner> _children = new Dictionary<int, TOwner>();
	private Func<TOwner, int> _getGuid;
	private Action<TOwner, TState> _write;
	private Func<IEnumerable<TOwner>> _findLiveChildren;

	/// <summary>
	/// findLiveChildren, when given, adds the live objects it finds on every saveData.
	/// </summary>
	public ListDataManager(Func<TOwner, int> getGuid, Action<TOwner, TState> write, Func<IEnumerable<TOwner>> findLiveChildren = null)
	{
		_getGuid = getGuid;
		_write = write;
		_findLiveChildren = findLiveChildren;
	}

	public void addChild(TOwner child)
	{
		if (child == null)
		{
			return;
		}
		int guid = _getGuid(child);
		_children[guid] = child;
		writeChild(guid, child);
	}

	public void removeChild(TOwner child)
	{
		if (child == null)
		{
			return;
		}
		int guid = _getGuid(child);
		_children.Remove(guid);
		voItems.serializableItems.Remove(guid);
	}

	public override void saveData()
	{
		if (_findLiveChildren != null)
		{
			foreach (TOwner child in _findLiveChildren())
			{
				_children[_getGuid(child)] = child;
			}
		}
		List<int> gone = new List<int>();
		foreach (KeyValuePair<int, TOwner> child in _children)
		{
			// A destroyed object compares equal to null through UnityEngine.Object.
			if (child.Value is UnityEngine.Object && (child.Value as UnityEngine.Object) == null)
			{
				gone.Add(child.Key);
				continue;
			}
			writeChild(child.Key, child.Value);
		}
		foreach (int guid in gone)
		{
			_children.Remove(guid);
			voItems.serializableItems.Remove(guid);
		}
	}

	/// <summary>
	/// Takes the list of a loaded save; live children are forgotten.
	/// </summary>
	public void bind(SerializableList<TState> list)
	{
		voItems = list ?? new SerializableList<TState>();
		_children.Clear();
	}

	private void writeChild(int guid, TOwner child)
	{
		TState state;
		if (!voItems.serializableItems.TryGetValue(guid, out state))
		{
			state = new TState();
			voItems.serializableItems[guid] = state;
		}
		_write(child, state);
	}
}

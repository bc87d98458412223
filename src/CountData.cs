using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts per def ID and CountType: bunnies owned, sold and shared at birth, furniture sold,
/// plants planted, picked, fed and sold.
/// </summary>
public class CountData : MonoSingleton<CountData>
{
	public List<CountState> countStates = new List<CountState>();

	public int GetCount(string inDefID, CountType inType)
	{
		CountState state = GetCountState(inDefID, inType, false);
		return state == null ? 0 : state.count;
	}

	public void IncrementCount(string inDefID, CountType inType, int inAmount)
	{
		GetCountState(inDefID, inType, true).count += inAmount;
	}

	private CountState GetCountState(string inDefID, CountType inType, bool create)
	{
		foreach (CountState state in countStates)
		{
			if (state.defID == inDefID && state.countType == inType)
			{
				return state;
			}
		}
		if (!create)
		{
			return null;
		}
		CountState newState = new CountState();
		newState.defID = inDefID;
		newState.countType = inType;
		countStates.Add(newState);
		return newState;
	}
}

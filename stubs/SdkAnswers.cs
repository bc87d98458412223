// Stand-in plumbing shared by the SDK stand-ins (Fyber, Facebook): an answer runs on a later frame, after the given
// game seconds, as the SDKs deliver their callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SdkAnswers : MonoBehaviour
{
	static SdkAnswers _runner;
	static readonly List<KeyValuePair<float, Action>> _pending = new List<KeyValuePair<float, Action>>();

	/// <summary>Queues an answer for a later frame, after the given game seconds.</summary>
	internal static void Post(float delaySeconds, Action answer)
	{
		if (_runner == null)
		{
			GameObject go = new GameObject("SdkAnswers");
			DontDestroyOnLoad(go);
			_runner = go.AddComponent<SdkAnswers>();
		}
		_pending.Add(new KeyValuePair<float, Action>(Time.time + delaySeconds, answer));
	}

	void Update()
	{
		List<KeyValuePair<float, Action>> due = _pending.FindAll(p => p.Key <= Time.time);
		_pending.RemoveAll(p => p.Key <= Time.time);
		foreach (KeyValuePair<float, Action> answer in due) answer.Value();
	}
}

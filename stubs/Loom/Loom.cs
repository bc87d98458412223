// Stand-in for Loom: RunAsync runs work on a worker thread; QueueOnMainThread queues work that the Loom object runs
// on the main thread in its next Update.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class Loom : MonoBehaviour
{
	static Loom current;
	static readonly List<Action> queued = new List<Action>();

	// Called from the main thread; makes the Loom object that runs queued work.
	public static void RunAsync(Action work)
	{
		if (current == null)
		{
			GameObject go = new GameObject("Loom");
			DontDestroyOnLoad(go);
			current = go.AddComponent<Loom>();
		}
		ThreadPool.QueueUserWorkItem(state =>
		{
			try
			{
				work();
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}
		});
	}

	public static void QueueOnMainThread(Action work)
	{
		lock (queued)
		{
			queued.Add(work);
		}
	}

	void Update()
	{
		Action[] toRun;
		lock (queued)
		{
			toRun = queued.ToArray();
			queued.Clear();
		}
		foreach (Action work in toRun)
		{
			work();
		}
	}
}

// Stand-in for Loom: RunAsync runs work on a worker thread; QueueOnMainThread queues work that the Loom object runs
// on the main thread in its next Update, which first waits for the running work, so a run's frames repeat.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class Loom : MonoBehaviour
{
	static Loom current;
	static readonly List<Action> queued = new List<Action>();
	static int running;

	// Called from the main thread; makes the Loom object that runs queued work.
	public static void RunAsync(Action work)
	{
		if (current == null)
		{
			GameObject go = new GameObject("Loom");
			DontDestroyOnLoad(go);
			current = go.AddComponent<Loom>();
		}
		lock (queued)
		{
			running++;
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
			lock (queued)
			{
				running--;
				Monitor.PulseAll(queued);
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
			while (running > 0) Monitor.Wait(queued);
			toRun = queued.ToArray();
			queued.Clear();
		}
		foreach (Action work in toRun)
		{
			work();
		}
	}
}

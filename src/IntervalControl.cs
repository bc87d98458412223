using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls registered methods every N frames or every N seconds of game time, instead of each caller
/// running its own Update. Each call gets the game time passed since that method's last call.
/// </summary>
public class IntervalControl : MonoSingletonNoCreate<IntervalControl>
{
	private class IntervalItem
	{
		public Action<float> callBack;
		public bool byTime;
		public float interval;
		public float nextCall;
		public float lastCall;
	}

	private static bool _isInitted;
	private static List<IntervalItem> _items = new List<IntervalItem>();
	private static int _registerCount;

	public static bool isInitted { get { return _isInitted; } }

	public override void InitFromSingleton()
	{
		_isInitted = true;
	}

	public void DeInit()
	{
		_isInitted = false;
		_items.Clear();
	}

	/// <summary>
	/// Calls back every numFrames frames (0 or 1: every frame). With staggerStart the first call
	/// is moved by a few frames, so callbacks registered together don't all run on the same frame.
	/// </summary>
	public static void registerFrameCallBack(Action<float> callBack, int numFrames, bool staggerStart = false)
	{
		register(callBack, false, Mathf.Max(1, numFrames), staggerStart);
	}

	/// <summary>
	/// Calls back every seconds of game time.
	/// </summary>
	public static void registerTimeCallBack(Action<float> callBack, float seconds, bool staggerStart = false)
	{
		register(callBack, true, seconds, staggerStart);
	}

	public static void removeFrameCallBack(Action<float> callBack)
	{
		_items.RemoveAll(item => !item.byTime && item.callBack == callBack);
	}

	public static void removeTimeCallBack(Action<float> callBack)
	{
		_items.RemoveAll(item => item.byTime && item.callBack == callBack);
	}

	private static void register(Action<float> callBack, bool byTime, float interval, bool staggerStart)
	{
		// One registration per method: registering again replaces the interval.
		_items.RemoveAll(item => item.byTime == byTime && item.callBack == callBack);
		IntervalItem newItem = new IntervalItem();
		newItem.callBack = callBack;
		newItem.byTime = byTime;
		newItem.interval = interval;
		newItem.lastCall = byTime ? Time.time : Time.frameCount;
		float offset = 0;
		if (staggerStart)
		{
			_registerCount++;
			offset = byTime ? (_registerCount % 10) * interval / 10f : _registerCount % (int)interval;
		}
		newItem.nextCall = newItem.lastCall + interval + offset;
		_items.Add(newItem);
	}

	private void Update()
	{
		float now = Time.time;
		int frame = Time.frameCount;
		// A copy, so callbacks may register and remove while the list is walked.
		foreach (IntervalItem item in _items.ToArray())
		{
			float current = item.byTime ? now : frame;
			if (current >= item.nextCall && _items.Contains(item))
			{
				float deltaTime = item.byTime ? now - item.lastCall : (frame - item.lastCall) * Time.deltaTime;
				item.lastCall = current;
				item.nextCall = current + item.interval;
				item.callBack(deltaTime);
			}
		}
	}
}

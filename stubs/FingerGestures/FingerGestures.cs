// Stand-in for FingerGestures: reports each finger's phase, position and movement, read once a frame from the engine's
// Input (its touches; the mouse's left button as finger 0 when there are no touches).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps five fingers that are refreshed at most once a frame, on the first read of GetFinger or
/// Touches. Input's touches with ids 0 to 4 drive them, or, with no touches, the left mouse button
/// drives finger 0. Fingers not reported go to Ended, then None.
/// </summary>
public class FingerGestures
{
	public enum FingerPhase { None, Begin, Moving, Stationary, Ended }

	public class Finger
	{
		public readonly int Index;
		public FingerPhase Phase = FingerPhase.None;
		public Vector2 Position;
		public Vector2 DeltaPosition;

		public Finger(int index)
		{
			Index = index;
		}

		public bool IsDown
		{
			get { return Phase == FingerPhase.Begin || Phase == FingerPhase.Moving || Phase == FingerPhase.Stationary; }
		}

		internal void Set(bool down, Vector2 position)
		{
			bool wasDown = IsDown;
			DeltaPosition = wasDown ? position - Position : Vector2.zero;
			if (down)
			{
				Phase = !wasDown ? FingerPhase.Begin : (DeltaPosition != Vector2.zero ? FingerPhase.Moving : FingerPhase.Stationary);
				Position = position;
			}
			else
			{
				Phase = wasDown ? FingerPhase.Ended : FingerPhase.None;
				if (wasDown)
				{
					Position = position;
				}
				DeltaPosition = Vector2.zero;
			}
		}
	}

	static readonly FingerGestures instance = new FingerGestures();
	readonly Finger[] fingers;
	readonly List<Finger> touches = new List<Finger>();
	int updatedFrame = -1;

	FingerGestures()
	{
		fingers = new Finger[MaxFingers];
		for (int i = 0; i < fingers.Length; i++)
		{
			fingers[i] = new Finger(i);
		}
	}

	public static FingerGestures Instance
	{
		get { return instance; }
	}

	public int MaxFingers
	{
		get { return 5; }
	}

	public static Finger GetFinger(int index)
	{
		instance.UpdateFingers();
		return instance.fingers[index];
	}

	// The fingers touching the screen this frame.
	public static List<Finger> Touches
	{
		get
		{
			instance.UpdateFingers();
			return instance.touches;
		}
	}

	void UpdateFingers()
	{
		if (updatedFrame == Time.frameCount)
		{
			return;
		}
		updatedFrame = Time.frameCount;
		bool[] seen = new bool[fingers.Length];
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (touch.fingerId < 0 || touch.fingerId >= fingers.Length)
				{
					continue;
				}
				seen[touch.fingerId] = true;
				bool down = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
				if (touch.phase == TouchPhase.Began && fingers[touch.fingerId].IsDown)
				{
					fingers[touch.fingerId].Phase = FingerPhase.None;
				}
				fingers[touch.fingerId].Set(down, touch.position);
			}
		}
		else if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
		{
			seen[0] = true;
			fingers[0].Set(Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0), Input.mousePosition);
		}
		touches.Clear();
		for (int i = 0; i < fingers.Length; i++)
		{
			if (!seen[i])
			{
				fingers[i].Set(false, fingers[i].Position);
			}
			if (fingers[i].IsDown)
			{
				touches.Add(fingers[i]);
			}
		}
	}
}

// Stand-in for UnityEngine.Input, Touch, TouchPhase, KeyCode and TouchScreenKeyboard: one finger's
// touch (also seen as mouse button 0), key presses and keyboard text, all fed by the start through
// EngineHost and applied at the start of the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public static class Input
	{
		static bool _hasTouch, _fed;
		static Touch _touch;
		static Vector2 _fedPos;
		static TouchPhase _fedPhase;
		static readonly HashSet<KeyCode> _fedKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; }
		/// <summary>
		/// The setting is stored but never read, so the touch still drives mouse button 0 and
		/// mousePosition when it is set to false, unlike Unity, where false turns that emulation
		/// off.
		/// </summary>
		public static bool simulateMouseWithTouches { get; set; } = true;

		internal static void Feed(Vector2 position, TouchPhase phase) { _fed = true; _fedPos = position; _fedPhase = phase; }
		internal static void FeedKey(KeyCode key) { _fedKeys.Add(key); }
		internal static void Clear() { _hasTouch = _fed = false; _fedKeys.Clear(); _down.Clear(); _held.Clear(); _up.Clear(); }

		internal static void BeginFrame()
		{
			_up.Clear();
			foreach (KeyCode k in _down) _up.Add(k);
			_held.Clear();
			_down.Clear();
			// A fed key is held for just one frame. GetKey and GetKeyDown are true in the frame
			// after FeedKey, and GetKeyUp is true the frame after that. Unity keeps GetKey true
			// until the key is released.
			foreach (KeyCode k in _fedKeys) { _down.Add(k); _held.Add(k); }
			_fedKeys.Clear();

			if (_hasTouch && (_touch.phase == TouchPhase.Ended || _touch.phase == TouchPhase.Canceled)) _hasTouch = false;
			if (_fed)
			{
				Vector2 last = _hasTouch ? _touch.position : _fedPos;
				_touch.fingerId = 0;
				_touch.phase = _fedPhase;
				_touch.deltaPosition = _fedPos - last;
				_touch.position = _fedPos;
				_touch.deltaTime = EngineHost.FrameTime;
				_touch.tapCount = 1;
				_hasTouch = true;
				_fed = false;
			}
			else if (_hasTouch)
			{
				_touch.phase = TouchPhase.Stationary;
				_touch.deltaPosition = Vector2.zero;
			}
		}

		public static int touchCount { get { return _hasTouch ? 1 : 0; } }
		public static Touch[] touches { get { return _hasTouch ? new[] { _touch } : new Touch[0]; } }
		public static Touch GetTouch(int index)
		{
			if (!_hasTouch || index != 0) throw new System.ArgumentException("Index out of bounds.");
			return _touch;
		}

		public static Vector3 mousePosition { get { return _hasTouch || _touch.position != Vector2.zero ? (Vector3)_touch.position : Vector3.zero; } }
		public static bool GetMouseButton(int button) { return button == 0 && _hasTouch && _touch.phase != TouchPhase.Ended && _touch.phase != TouchPhase.Canceled; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _hasTouch && _touch.phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _hasTouch && _touch.phase == TouchPhase.Ended; }

		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		public static bool GetKey(KeyCode key) { return _held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
		public static bool anyKeyDown { get { return _down.Count > 0 || GetMouseButtonDown(0); } }
	}

	public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }

	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard _current;

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; private set; }
		public bool wasCanceled { get; private set; }
		public static bool visible { get { return _current != null && _current.active && !_current.done; } }
		public static bool hideInput { get; set; }

		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default, true, false, false, false); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) { return Open(text, keyboardType, true, false, false, false); }
		/// <summary>
		/// The keyboard type and the autocorrection, multiline, secure and alert flags are ignored
		/// here. The keyboard only holds its text until Feed supplies new text and closes it.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			_current = new TouchScreenKeyboard { text = text ?? "", active = true };
			return _current;
		}

		/// <summary>The start types text into the open keyboard and closes it.</summary>
		internal static void Feed(string text)
		{
			if (_current == null) { Debug.LogWarning("[Engine] no on-screen keyboard is open"); return; }
			_current.text = text;
			_current.done = true;
			_current.active = false;
		}
	}
}

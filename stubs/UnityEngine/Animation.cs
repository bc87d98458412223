// Stand-in for Unity's legacy Animation: nothing is posed, but its states play for their clip's
// length at their speed (game time), loop by wrap mode, run the queue, and send their clips'
// animation events, so the game can read back which clip plays and where. States advance when
// read and once a frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public sealed class AnimationEvent
	{
		public string functionName = string.Empty;
		public float time;
		public string stringParameter = string.Empty;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	// No curves are kept, so a clip's length is given when it is made.
	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
		public float frameRate = 30f;
		public WrapMode wrapMode = WrapMode.Default;
		public bool legacy = true;
		private readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public AnimationEvent[] events
		{
			get { return m_Events.ToArray(); }
			set { m_Events.Clear(); m_Events.AddRange(value); }
		}

		public void AddEvent(AnimationEvent evt)
		{
			m_Events.Add(evt);
		}
	}

	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float time;
		public float speed = 1f;
		public float weight;
		public int layer;
		public WrapMode wrapMode = WrapMode.Default;
		internal bool queued;
		internal QueueMode queueMode;

		public float length { get { return clip != null ? clip.length : 0f; } }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		internal AnimationState Copy()
		{
			return (AnimationState)MemberwiseClone();
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode = WrapMode.Default;
		private List<AnimationState> m_Owned = new List<AnimationState>();
		private int m_OwnerId;
		private float m_LastTime = -1f;

		// A copy made by Instantiate gets its own states on first use.
		private List<AnimationState> m_States
		{
			get
			{
				if (m_OwnerId != GetInstanceID())
				{
					m_Owned = m_OwnerId == 0 ? m_Owned : m_Owned.ConvertAll(s => s.Copy());
					m_OwnerId = GetInstanceID();
				}
				return m_Owned;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				Sync();
				return Find(name);
			}
		}

		public bool isPlaying
		{
			get
			{
				Sync();
				return m_States.Exists(s => s.enabled);
			}
		}

		public bool IsPlaying(string name)
		{
			Sync();
			return m_States.Exists(s => s.enabled && s.name == name);
		}

		public int GetClipCount()
		{
			return m_States.FindAll(s => !s.queued).Count;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState state = Find(name);
			return state != null ? state.clip : null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState state = Find(newName);
			if (state == null)
			{
				state = new AnimationState { name = newName, wrapMode = clip.wrapMode };
				m_States.Add(state);
			}
			state.clip = clip;
			if (this.clip == null)
			{
				this.clip = clip;
			}
		}

		public void RemoveClip(string clipName)
		{
			m_States.RemoveAll(s => s.name == clipName);
		}

		public bool Play()
		{
			return Play(PlayMode.StopSameLayer);
		}

		// Plays the default clip.
		public bool Play(PlayMode mode)
		{
			if (clip == null)
			{
				return false;
			}
			AnimationState state = m_States.Find(s => !s.queued && s.clip == clip);
			if (state == null)
			{
				AddClip(clip, clip.name);
				state = Find(clip.name);
			}
			return Play(state.name, mode);
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		// Starts the state (one already playing goes on from where it is) and stops the others
		// of its layer, or all with StopAll.
		public bool Play(string animation, PlayMode mode)
		{
			Sync();
			AnimationState state = Find(animation);
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState other in m_States.ToArray())
			{
				if (other != state && (mode == PlayMode.StopAll || other.layer == state.layer))
				{
					StopState(other);
				}
			}
			if (!state.enabled)
			{
				state.enabled = true;
				FireEventsAt(state, state.time);
			}
			state.weight = 1f;
			return true;
		}

		public bool CrossFade(string animation)
		{
			return Play(animation);
		}

		public bool CrossFade(string animation, float fadeLength)
		{
			return Play(animation);
		}

		public bool CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			return Play(animation, mode);
		}

		// PlayNow starts a copy of the state at once; CompleteOthers starts it when every other
		// state has finished.
		public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers)
		{
			Sync();
			AnimationState source = Find(animation);
			if (source == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return null;
			}
			AnimationState copy = source.Copy();
			copy.queued = true;
			copy.queueMode = queue;
			copy.time = 0f;
			copy.weight = 1f;
			copy.enabled = false;
			m_States.Add(copy);
			if (queue == QueueMode.PlayNow || !m_States.Exists(s => s.enabled))
			{
				StartQueued(copy);
			}
			return copy;
		}

		public void Stop()
		{
			Sync();
			foreach (AnimationState state in m_States.ToArray())
			{
				StopState(state);
			}
		}

		public void Stop(string name)
		{
			Sync();
			foreach (AnimationState state in m_States.ToArray())
			{
				if (state.name == name)
				{
					StopState(state);
				}
			}
		}

		public void Rewind()
		{
			Sync();
			foreach (AnimationState state in m_States)
			{
				state.time = 0f;
			}
		}

		public void Rewind(string name)
		{
			Sync();
			foreach (AnimationState state in m_States)
			{
				if (state.name == name)
				{
					state.time = 0f;
				}
			}
		}

		// Applies the current pose; there is no pose to apply.
		public void Sample()
		{
			Sync();
		}

		public IEnumerator GetEnumerator()
		{
			return m_States.FindAll(s => !s.queued).GetEnumerator();
		}

		private AnimationState Find(string name)
		{
			return m_States.Find(s => !s.queued && s.name == name) ?? m_States.Find(s => s.name == name);
		}

		private void StopState(AnimationState state)
		{
			state.enabled = false;
			state.time = 0f;
			if (state.queued)
			{
				m_States.Remove(state);
			}
		}

		private void StartQueued(AnimationState state)
		{
			state.enabled = true;
			FireEventsAt(state, 0f);
		}

		private WrapMode WrapOf(AnimationState state)
		{
			return state.wrapMode != WrapMode.Default ? state.wrapMode : wrapMode;
		}

		// Advances the playing states to the current game time.
		internal void Sync()
		{
			float now = Time.time;
			if (m_LastTime < 0f || now < m_LastTime)
			{
				m_LastTime = now;
				return;
			}
			float delta = now - m_LastTime;
			m_LastTime = now;
			if (!enabled || gameObject == null || !gameObject.activeInHierarchy)
			{
				return;
			}
			while (delta > 0f)
			{
				// The time until the first playing state ends, if a queued state waits for it.
				float step = delta;
				AnimationState waiting = m_States.Find(s => s.queued && !s.enabled && s.queueMode == QueueMode.CompleteOthers);
				if (waiting != null)
				{
					float allEnd = 0f;
					foreach (AnimationState state in m_States)
					{
						if (state.enabled)
						{
							WrapMode wrap = WrapOf(state);
							float left = (wrap == WrapMode.Loop || wrap == WrapMode.PingPong || wrap == WrapMode.ClampForever || state.speed <= 0f) ? float.PositiveInfinity : (state.length - state.time) / state.speed;
							allEnd = System.Math.Max(allEnd, left);
						}
					}
					step = System.Math.Min(delta, System.Math.Max(allEnd, 0f));
				}
				foreach (AnimationState state in m_States.ToArray())
				{
					if (state.enabled)
					{
						Advance(state, step);
					}
				}
				delta -= step;
				if (waiting != null && !m_States.Exists(s => s.enabled))
				{
					StartQueued(waiting);
				}
				else if (step <= 0f)
				{
					break;
				}
			}
		}

		private void Advance(AnimationState state, float delta)
		{
			float from = state.time;
			float to = from + delta * state.speed;
			WrapMode wrap = WrapOf(state);
			float length = state.length;
			if ((wrap == WrapMode.Default || wrap == WrapMode.Once) && to >= length)
			{
				FireEvents(state, from, length);
				StopState(state);
				return;
			}
			if (wrap == WrapMode.ClampForever && to > length)
			{
				to = System.Math.Max(length, from);
			}
			FireEvents(state, from, to);
			state.time = to;
		}

		// Sends the events whose clip time lies in (from, to], the clip times repeating for loops.
		private void FireEvents(AnimationState state, float from, float to)
		{
			if (state.clip == null || to <= from)
			{
				return;
			}
			float length = state.length;
			foreach (AnimationEvent evt in state.clip.events)
			{
				if (length <= 0f)
				{
					continue;
				}
				float first = evt.time + (float)System.Math.Floor((from - evt.time) / length) * length;
				for (float at = first; at <= to; at += length)
				{
					if (at > from && at >= 0f)
					{
						SendEvent(evt);
					}
				}
			}
		}

		private void FireEventsAt(AnimationState state, float at)
		{
			if (state.clip == null)
			{
				return;
			}
			foreach (AnimationEvent evt in state.clip.events)
			{
				if (evt.time == at)
				{
					SendEvent(evt);
				}
			}
		}

		private void SendEvent(AnimationEvent evt)
		{
			gameObject.SendMessage(evt.functionName);
		}
	}
}

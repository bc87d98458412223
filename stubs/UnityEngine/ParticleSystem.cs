// Stand-in for Unity's ParticleSystem: no particles are drawn; it keeps whether it plays, for its
// duration unless it loops, as Unity's does.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		private bool m_Playing;
		private bool m_Paused;
		private float m_Elapsed;
		private float m_LastTime;

		private void Sync()
		{
			if (m_Playing && !m_Paused)
			{
				m_Elapsed += Time.time - m_LastTime;
				if (!loop && m_Elapsed >= duration)
				{
					m_Playing = false;
				}
			}
			m_LastTime = Time.time;
		}

		public bool isPlaying { get { Sync(); return m_Playing && !m_Paused; } }
		public bool isPaused { get { Sync(); return m_Playing && m_Paused; } }
		public bool isStopped { get { Sync(); return !m_Playing; } }
		/// <summary>
		/// The time property is read-only in this stub, while Unity's can also be set to move the
		/// playback position.
		/// </summary>
		public float time { get { Sync(); return loop ? m_Elapsed % duration : System.Math.Min(m_Elapsed, duration); } }

		public void Play(bool withChildren = true)
		{
			Sync();
			if (!m_Playing || m_Paused)
			{
				if (!m_Playing)
				{
					m_Elapsed = 0f;
				}
				m_Playing = true;
				m_Paused = false;
			}
			if (withChildren)
			{
				ForChildren(child => child.Play(false));
			}
		}

		public void Pause(bool withChildren = true)
		{
			Sync();
			m_Paused = m_Playing;
			if (withChildren)
			{
				ForChildren(child => child.Pause(false));
			}
		}

		public void Stop(bool withChildren = true)
		{
			Sync();
			m_Playing = false;
			m_Paused = false;
			if (withChildren)
			{
				ForChildren(child => child.Stop(false));
			}
		}

		// Removes the particles shown; whether it plays is unchanged.
		public void Clear(bool withChildren = true)
		{
			if (withChildren)
			{
				ForChildren(child => child.Clear(false));
			}
		}

		private void ForChildren(System.Action<ParticleSystem> action)
		{
			foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
			{
				if (child != this)
				{
					action(child);
				}
			}
		}
	}
}

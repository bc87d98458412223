// Stand-in for Unity's UI (UnityEngine.UI): Text, Toggle with ToggleGroup, InputField and
// VerticalLayoutGroup keep their state as Unity's do; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public int fontSize = 14;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class InputField : Selectable
	{
		/// <summary>
		/// A plain field: setting it raises no change event and applies no character limit, unlike
		/// Unity's InputField, whose text setter does both.
		/// </summary>
		public string text = string.Empty;
	}

	public class VerticalLayoutGroup : MonoBehaviour
	{
		public float spacing;
	}

	public class Toggle : Selectable
	{
		// The toggle's value-changed event: listeners get the new value.
		public class ToggleEvent
		{
			private readonly List<Action<bool>> m_Listeners = new List<Action<bool>>();

			public void AddListener(Action<bool> call) { m_Listeners.Add(call); }
			public void RemoveListener(Action<bool> call) { m_Listeners.Remove(call); }
			public void RemoveAllListeners() { m_Listeners.Clear(); }

			public void Invoke(bool value)
			{
				foreach (Action<bool> call in m_Listeners.ToArray())
				{
					call(value);
				}
			}
		}

		public ToggleEvent onValueChanged = new ToggleEvent();
		private bool m_IsOn;
		private ToggleGroup m_Group;

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				if (m_Group != null)
				{
					m_Group.UnregisterToggle(this);
				}
				m_Group = value;
				if (m_Group != null)
				{
					m_Group.RegisterToggle(this);
					if (m_IsOn)
					{
						m_Group.NotifyToggleOn(this);
					}
				}
			}
		}

		// Turning one on turns the others of its group off; the last one on in a group that
		// can't be all off stays on.
		public bool isOn
		{
			get { return m_IsOn; }
			set { Set(value); }
		}

		private void Set(bool value)
		{
			if (m_IsOn == value)
			{
				return;
			}
			m_IsOn = value;
			if (m_Group != null && isActiveAndEnabled)
			{
				if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
				{
					m_IsOn = true;
					m_Group.NotifyToggleOn(this);
				}
			}
			if (m_IsOn == value)
			{
				onValueChanged.Invoke(m_IsOn);
			}
		}
	}

	public class ToggleGroup : MonoBehaviour
	{
		public bool allowSwitchOff;
		private readonly List<Toggle> m_Toggles = new List<Toggle>();

		public void RegisterToggle(Toggle toggle)
		{
			if (!m_Toggles.Contains(toggle))
			{
				m_Toggles.Add(toggle);
			}
		}

		public void UnregisterToggle(Toggle toggle)
		{
			m_Toggles.Remove(toggle);
		}

		/// <summary>
		/// There is no check that the toggle belongs to this group, unlike Unity, which throws an
		/// ArgumentException for a toggle it doesn't hold.
		/// </summary>
		public void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle other in m_Toggles.ToArray())
			{
				if (other != toggle)
				{
					other.isOn = false;
				}
			}
		}

		public bool AnyTogglesOn()
		{
			return m_Toggles.Exists(t => t.isOn);
		}

		public IEnumerable<Toggle> ActiveToggles()
		{
			return m_Toggles.FindAll(t => t.isOn);
		}

		public void SetAllTogglesOff()
		{
			bool oldAllowSwitchOff = allowSwitchOff;
			allowSwitchOff = true;
			foreach (Toggle toggle in m_Toggles.ToArray())
			{
				toggle.isOn = false;
			}
			allowSwitchOff = oldAllowSwitchOff;
		}
	}
}

// Stand-in for UnityEngine.UI.Toggle and ToggleGroup (Unity engine): isOn flips on a pointer click, onValueChanged fires on change, a group keeps one toggle on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		public ToggleEvent onValueChanged = new ToggleEvent();

		private bool m_IsOn;
		private ToggleGroup m_Group;
		private ToggleGroup m_ListedIn;

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				m_Group = value;
				SetToggleGroup(value);
			}
		}

		// As in Unity, a toggle is listed in its group only while it is enabled.
		protected override void OnEnable()
		{
			base.OnEnable();
			SetToggleGroup(m_Group);
		}

		protected override void OnDisable()
		{
			SetToggleGroup(null);
			base.OnDisable();
		}

		private void SetToggleGroup(ToggleGroup newGroup)
		{
			if (m_ListedIn != null)
				m_ListedIn.m_Toggles.Remove(this);
			m_ListedIn = null;
			if (newGroup != null && IsActive())
			{
				newGroup.m_Toggles.Add(this);
				m_ListedIn = newGroup;
				if (m_IsOn)
					newGroup.NotifyToggleOn(this);
			}
		}

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				bool previous = m_IsOn;
				m_IsOn = value;
				// In a group that does not allow switching off, the last toggle on stays on.
				if (m_Group != null && m_Group.isActiveAndEnabled && IsActive()
					&& (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
				{
					m_IsOn = true;
					m_Group.NotifyToggleOn(this);
				}
				if (previous != m_IsOn)
					onValueChanged.Invoke(m_IsOn);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable())
				isOn = !isOn;
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		internal readonly List<Toggle> m_Toggles = new List<Toggle>();

		public bool allowSwitchOff { get; set; }

		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle other in m_Toggles.ToArray())
			{
				if (other != toggle)
					other.isOn = false;
			}
		}

		public bool AnyTogglesOn()
		{
			return m_Toggles.Any(t => t.isOn);
		}

		public IEnumerable<Toggle> ActiveToggles()
		{
			return m_Toggles.Where(t => t.isOn);
		}
	}
}

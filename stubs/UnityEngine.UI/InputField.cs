// Stand-in for UnityEngine.UI.InputField (Unity engine): text whose change fires onValueChanged; onEndEdit is raised by whoever ends the edit (the host's type command).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		[Serializable]
		public class SubmitEvent : UnityEvent<string>
		{
		}

		private string m_Text = string.Empty;
		private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		private SubmitEvent m_OnEndEdit = new SubmitEvent();

		public OnChangeEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public SubmitEvent onEndEdit
		{
			get { return m_OnEndEdit; }
			set { m_OnEndEdit = value; }
		}

		public string text
		{
			get { return m_Text; }
			set
			{
				string v = value ?? string.Empty;
				if (v == m_Text)
					return;
				m_Text = v;
				m_OnValueChanged.Invoke(v);
			}
		}
	}
}

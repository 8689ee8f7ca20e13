// Stand-in for UnityEngine.Animator, Animation and their state/clip/controller types (Unity engine): parameters and the current state are kept; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}

	public class AnimationClip : Object
	{
	}

	public class AnimatorControllerParameter
	{
		public string name { get; set; }
	}

	public struct AnimatorStateInfo
	{
		private readonly string m_Name;

		internal AnimatorStateInfo(string name, float length)
		{
			m_Name = name;
			this.length = length;
		}

		public float length { get; }

		public bool IsName(string name)
		{
			return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);
		}
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
		{
		}
	}

	// A state lasts one second at speed 1. A state named in Play stays current (it loops); a
	// trigger takes the animator into the state of the same name for one pass, then back to the
	// state played before.
	public class Animator : Behaviour
	{
		private const float StateLength = 1f;

		private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
		private readonly List<string> m_ParameterNames = new List<string>();
		private readonly HashSet<int> m_KnownStates = new HashSet<int>();
		private string m_PlayedState;
		private string m_TriggeredState;
		private float m_StateStart;

		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public int parameterCount => m_ParameterNames.Count;

		public AnimatorControllerParameter[] parameters
		{
			get { return m_ParameterNames.ConvertAll(n => new AnimatorControllerParameter { name = n }).ToArray(); }
		}

		public static int StringToHash(string name)
		{
			// FNV-1a: a stable hash of the state or parameter name.
			uint h = 2166136261;
			foreach (char c in name)
				h = (h ^ c) * 16777619;
			return (int)h;
		}

		private void SetParameter(string name, object value)
		{
			if (!m_Parameters.ContainsKey(name))
				m_ParameterNames.Add(name);
			m_Parameters[name] = value;
		}

		public void SetBool(string name, bool value)
		{
			SetParameter(name, value);
		}

		public bool GetBool(string name)
		{
			object v;
			return m_Parameters.TryGetValue(name, out v) && v is bool && (bool)v;
		}

		public void SetFloat(string name, float value)
		{
			SetParameter(name, value);
		}

		public void SetInteger(string name, int value)
		{
			SetParameter(name, value);
		}

		/// <summary>
		/// Unity sets a trigger parameter to true until a transition uses it up. This stub stores
		/// false instead and jumps straight into a state with the trigger's own name.
		/// </summary>
		public void SetTrigger(string name)
		{
			SetParameter(name, false);
			m_TriggeredState = name;
			Enter(name, 0f);
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			m_PlayedState = stateName;
			m_TriggeredState = null;
			Enter(stateName, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
		}

		public void StopPlayback()
		{
		}

		/// <summary>
		/// Only states already entered through Play or SetTrigger are known here, and the layer is
		/// ignored. Unity knows every state in the controller.
		/// </summary>
		public bool HasState(int layerIndex, int stateID)
		{
			return m_KnownStates.Contains(stateID);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			float normalizedTime = (Time.time - m_StateStart) * speed / StateLength;
			if (m_TriggeredState != null && normalizedTime >= 1f)
			{
				m_TriggeredState = null;
				m_StateStart += StateLength / speed;
			}
			string state = m_TriggeredState ?? m_PlayedState;
			return new AnimatorStateInfo(state, StateLength);
		}

		private void Enter(string state, float normalizedTime)
		{
			m_KnownStates.Add(StringToHash(state));
			m_StateStart = Time.time - (speed == 0f ? 0f : normalizedTime * StateLength / speed);
		}
	}

	public class AnimationState
	{
		public float speed { get; set; } = 1f;
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		public AnimationClip clip { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!m_States.TryGetValue(name, out state))
					m_States[name] = state = new AnimationState();
				return state;
			}
		}

		public bool Play()
		{
			return clip != null;
		}

		/// <summary>
		/// This always returns true, whereas Unity returns false when no animation has that name.
		/// </summary>
		public bool Play(string animation)
		{
			return true;
		}
	}
}

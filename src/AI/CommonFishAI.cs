using System;
using System.Collections;
using UnityEngine;

namespace AI
{
	/// <summary>
	/// A fish's behaviour loop: while enabled it picks a strategy by weight, runs a clone of it to its
	/// end (or its time limit) and picks the next. Stories send it away and back, make it give a gift,
	/// say a message or stop. A fish comes with it switched off until it is placed.
	/// </summary>
	public class CommonFishAI : MonoBehaviour, IInvokableFromAction
	{
		public enum ActivityState
		{
			Active,
			Inactive
		}

		[SerializeField]
		private RandomStrategy m_RandomStrategy;
		[SerializeField]
		private FishAIStrategyBase m_GoAwayStrategy;
		[SerializeField]
		private FishAIStrategyBase m_ReturnStrategy;
		[SerializeField]
		private MakeGiftFishAIStrategy m_MakeGiftStrategy;

		public float MaxFishAngleToGround = 30f;

		public ViewDialogueCanvas DialogueCanvas { get; set; }

		private FishAIStrategyBase m_Current;
		private Coroutine m_Next;
		private Coroutine m_Timeout;
		private Animator m_Animator;
		private bool m_IsAway;
		private ModelRewardM3 m_Gift;

		private void Awake()
		{
			m_Animator = GetComponentInChildren<Animator>();
		}

		private void OnEnable()
		{
			Resume();
		}

		private void OnDisable()
		{
			Stop();
		}

		private void LateUpdate()
		{
			if (DialogueCanvas != null)
				DialogueCanvas.UpdateAfterFishAI();
		}

		public void Invokeable(string parameter, Action callback = null)
		{
			switch (parameter)
			{
				case FishAIInvokeTypes.GoAwayFromLocation:
					m_IsAway = true;
					Run(m_GoAwayStrategy, callback);
					break;
				case FishAIInvokeTypes.ReturnToLocation:
					if (!m_IsAway)
					{
						callback?.Invoke();
						break;
					}
					m_IsAway = false;
					Run(m_ReturnStrategy, () => { callback?.Invoke(); Resume(); });
					break;
				default:
					// A string after a gift is the gift's message; otherwise the fish says it.
					if (m_Gift != null && m_Current is MakeGiftFishAIStrategy)
					{
						(m_Current as MakeGiftFishAIStrategy).SetRewardAndMessage(m_Gift, parameter);
						m_Gift = null;
						callback?.Invoke();
					}
					else if (!string.IsNullOrEmpty(parameter))
					{
						string message = Localization.GetLocalizationStrign(parameter);
						ViewDialogueCanvas.ShowMessage(gameObject, string.IsNullOrEmpty(message) ? parameter : message, () => callback?.Invoke(), false);
					}
					else
						callback?.Invoke();
					break;
			}
		}

		public void Invokeable(ModelRewardM3 gift, Action callback)
		{
			m_Gift = gift;
			MakeGiftFishAIStrategy strategy = m_MakeGiftStrategy.Clone() as MakeGiftFishAIStrategy;
			strategy.SetRewardAndMessage(gift, null);
			Run(strategy, () => { callback?.Invoke(); Resume(); }, false);
		}

		/// <summary>
		/// Inactive stops the fish (the component is switched off); Active switches it on and resumes
		/// the loop.
		/// </summary>
		public void Invokeable(ActivityState state)
		{
			if (state == ActivityState.Inactive)
				ChangeAnimation(eAnimatorTriggers.IdleLocation);
			enabled = state == ActivityState.Active;
		}

		/// <summary>
		/// Picks the next strategy of the loop a frame later, unless the fish is stopped or away.
		/// </summary>
		private void Resume()
		{
			if (m_IsAway || !isActiveAndEnabled || m_RandomStrategy == null || m_RandomStrategy.m_Strategies == null || m_RandomStrategy.m_Strategies.Count == 0)
				return;
			if (m_Next != null)
				StopCoroutine(m_Next);
			m_Next = StartCoroutine(NextStrategy());
		}

		private IEnumerator NextStrategy()
		{
			yield return null;
			m_Next = null;
			Run(m_RandomStrategy.m_Strategies.GetItemWithChance(), Resume);
		}

		/// <summary>
		/// Interrupts the running strategy and runs a clone of the given one; then follows when it is done
		/// or its time is up.
		/// </summary>
		private void Run(FishAIStrategyBase strategy, Action then, bool clone = true)
		{
			Stop();
			if (strategy == null)
			{
				then?.Invoke();
				return;
			}
			FishAIStrategyBase current = clone ? strategy.Clone() : strategy;
			m_Current = current;
			current.Initialize(transform);
			current.Execute(transform, () =>
			{
				if (m_Current != current)
					return;
				m_Current = null;
				if (m_Timeout != null)
					StopCoroutine(m_Timeout);
				then?.Invoke();
			}, ChangeAnimation, this);
			if (m_Current == current && current.MaxExecutionTime > 0f)
				m_Timeout = StartCoroutine(Timeout(current, then));
		}

		private IEnumerator Timeout(FishAIStrategyBase strategy, Action then)
		{
			yield return new WaitForSeconds(strategy.MaxExecutionTime);
			m_Timeout = null;
			if (m_Current == strategy)
			{
				Stop();
				then?.Invoke();
			}
		}

		private void Stop()
		{
			if (m_Next != null)
				StopCoroutine(m_Next);
			if (m_Timeout != null)
				StopCoroutine(m_Timeout);
			m_Next = null;
			m_Timeout = null;
			FishAIStrategyBase current = m_Current;
			m_Current = null;
			if (current != null)
				current.Interrupt(transform);
		}

		private void ChangeAnimation(eAnimatorTriggers trigger)
		{
			if (trigger != eAnimatorTriggers.None && m_Animator != null)
				m_Animator.SetTrigger(trigger.ToString());
		}
	}
}

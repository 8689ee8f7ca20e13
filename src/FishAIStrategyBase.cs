using System;
using AI;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One behaviour of a fish: CommonFishAI clones the asset, initializes the clone on the fish and
/// executes it; the strategy calls back when it is done, or is interrupted.
/// </summary>
[Serializable]
public abstract class FishAIStrategyBase : ScriptableObject
{
	/// <summary>
	/// Seconds after which CommonFishAI interrupts the strategy and picks the next; 0 means no limit.
	/// </summary>
	[SerializeField]
	protected float m_MaxExecutionTime;

	protected Action m_Callback;

	[NonSerialized]
	public CommonFishAI fishAI;

	public float MaxExecutionTime { get { return m_MaxExecutionTime; } }

	public abstract FishAIStrategyBase Clone();

	public abstract void Initialize(Transform targetObject);

	public abstract void Execute(Transform targetObject, Action callback, Action<eAnimatorTriggers> ChangeAnimation, CommonFishAI commonFishAI);

	/// <summary>
	/// Stops the path the strategy moves the fish on; no callback follows.
	/// </summary>
	public virtual void Interrupt(Transform targetObject)
	{
		var tweens = DOTween.TweensByTarget(targetObject);
		if (tweens != null)
			tweens.FindAll(t => t.id != null && t.id.ToString() == PathManager.PATH_ID).ForEach(t => t.Kill());
		m_Callback = null;
	}

	public abstract void Done();
}

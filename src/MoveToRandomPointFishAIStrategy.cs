/*
 * Makes the fish wander between random points using its navigation client, for two or three legs
 * per run. Before each leg the fish's normalized depth is checked. A fish shallower than
 * nearestZone_normalized is sent at double speed toward the far range, then turned 180 degrees and
 * restarted through Execute. Otherwise the fish swims at normal speed to a nearby point and Done
 * counts the leg. When the count reaches zero the fish goes idle and the callback runs. Interrupt
 * stops the turn tween and detaches the callback.
 */
using AI;
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
[CreateAssetMenu(menuName = "AI Strategy/MoveToRandomPoint Strategy")]
public class MoveToRandomPointFishAIStrategy : FishAIStrategyBase
{

	protected NavigationVolumeClientPhysics m_NavVolumeClient;

    [HideInInspector]
    public bool m_SwitchAnimations = false;

    private Action<eAnimatorTriggers> ChangeAnimation;
    private Transform m_Target;
    private Tweener rotateTween;
    private int numberOfRepeats;
    private CommonFishAI m_FishAI;
    [SerializeField]
    private bool m_TurnToCameraAfterAction;

    /// <summary>
    /// Normalized depth thresholds: below the nearest value triggers the far move, and the furthest
    /// value is the low end of that move's range.
    /// </summary>
    public float nearestZone_normalized = 0.2f;
    public float furthestZone_normalized = 0.8f;
    public MoveToRandomPointFishAIStrategy() { }

    public override void Initialize(Transform targetObject)
    {
        m_NavVolumeClient = targetObject.GetComponent<NavigationVolumeClientPhysics>();
        m_FishAI = targetObject.GetComponent<CommonFishAI>();
    }

    public override void Execute(Transform targetObject, Action callback, Action<eAnimatorTriggers> changeAnimation, CommonFishAI commonFishAI)
    {
        fishAI = commonFishAI;
        ChangeAnimation = changeAnimation;
        if (m_NavVolumeClient != null)
        {
            // Logs if the client arrives disabled, then enables it either way.
            if (!m_NavVolumeClient.enabled)
            {
                Debug.LogError("||||||disable" + targetObject.name);
            }
            m_NavVolumeClient.enabled = true;
        }

        m_Target = targetObject;

        m_Callback = callback;
        // The integer Random.Range excludes its maximum, so this gives 2 or 3 legs.
        numberOfRepeats = UnityEngine.Random.Range(2, 4);
        SetAnimation(eAnimatorTriggers.SwimLocation);
        InitializeSwimToNextPoint();
    }

    private void InitializeSwimToNextPoint()
    {
		float normalizedDepth = NavigationVolume.Instance.NormalizedDepthInside(m_Target.position);

		if (normalizedDepth < nearestZone_normalized)
        {
            m_NavVolumeClient.SetSpeedMultipler(2);
            // Asks for a point in the range furthestZone_normalized to 1 at double speed.
            // Completion goes to MoveToDepthDone rather than Done, so this leg is not counted.
            Vector3 point = NavigationVolume.Instance.GetRandomPointInsideInDepthRange(furthestZone_normalized, 1f, m_Target.position, fishAI.MaxFishAngleToGround);
            m_NavVolumeClient.MoveToTarget(() => MoveToDepthDone(m_Target, m_Callback, ChangeAnimation), point);
        }
        else
        {
            m_NavVolumeClient.SetSpeedMultipler(1);
            // Example: at depth 0.6 this passes 0.6, 0.3 and a minimal distance of 0.5. Arrival
            // calls Done.
            Vector3 target = NavigationVolume.Instance.GetRandomPointInsideInDepthRangeWithMinimalDistance(normalizedDepth, normalizedDepth / 2, 0.5f, m_Target.position, fishAI.MaxFishAngleToGround);
            m_NavVolumeClient.MoveToTarget(Done, target);
        }
    }

    public override void Interrupt(Transform targetObject)
    {
        if (rotateTween != null)
        {
            rotateTween.Kill();
            rotateTween = null;
        }
        m_Callback = null;
        SetAnimation(eAnimatorTriggers.IdleLocation);
    }

    private void SetAnimation(eAnimatorTriggers trigger)
    {
        ChangeAnimation?.Invoke(trigger);
    }

    public override FishAIStrategyBase Clone()
    {
        // The clone's navigation client is null, and InitializeSwimToNextPoint uses it without a
        // check, so Initialize must run on the clone before Execute.
        return new MoveToRandomPointFishAIStrategy()
        {
            m_NavVolumeClient = null,
            m_MaxExecutionTime = m_MaxExecutionTime,
            m_SwitchAnimations = m_SwitchAnimations,
            m_TurnToCameraAfterAction = m_TurnToCameraAfterAction,
            nearestZone_normalized = nearestZone_normalized,
            furthestZone_normalized = furthestZone_normalized,
        };
    }

    private void MoveToDepthDone(Transform transform, Action callback, Action<eAnimatorTriggers> changeAnimation)
    {
        // Waits 0.2 s, then rotates locally to 180 degrees yaw over 0.5 s. Execute then runs again
        // and rolls a new leg count.
        rotateTween = transform.DOLocalRotate(new Vector3(0, 180, 0), 0.5f).SetDelay(0.2f).OnComplete(() =>
        {
            Execute(transform, callback, changeAnimation, fishAI);
        });
    }

    public override void Done()
    {
        // Example: with 3 legs, Done leaves 2, then 1, then 0. Only at 0 does the fish go idle and
        // the callback run.
        numberOfRepeats--;
        if (numberOfRepeats > 0)
        {
            InitializeSwimToNextPoint();
            return;
        }
        SetAnimation(eAnimatorTriggers.IdleLocation);
        m_Callback?.Invoke();
    }

}

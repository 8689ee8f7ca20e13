using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// This FishAIStrategyBase implementation makes the fish run immediatly away.
/// </summary>
[CreateAssetMenu(menuName = "AI Strategy/ScaryMove Strategy")]
[Serializable]
public class ScaryMoveFishAIStrategy : FishAIStrategyBase
{
    /// <summary>
    /// The duration of the implementation.
    /// </summary>
	[SerializeField] private float m_Duration = 0.5f;

    /// <summary>
    /// The maximum distance to the point in the volume.
    /// </summary>
    [SerializeField] private float m_MaxDistance = 0.5f;

    /// <summary>
    /// The minimum distance to the point in the volume.
    /// </summary>
    [SerializeField] private float m_MinDistance = 0.4f;

    /// <summary>
    /// The radius of the sphere that must not be in collision with other colliders after the point.
    /// </summary>
    [SerializeField] private float m_Radius = 0.01f;

    /// <summary>
    /// The current animation.
    /// </summary>
    [SerializeField] private eAnimatorTriggers m_AnimationTrigger = eAnimatorTriggers.SwimLocation;

    /// <summary>
    /// Assigned in Initialize and reset to null by Clone.
    /// </summary>
    private NavigationVolumeClientPhysics m_NavVolumeClient;
    private Action<eAnimatorTriggers> ChangeAnimation;

    /// <summary>
    /// Initializes the scary move strategy.
    /// </summary>
    /// <param name="targetObject">Target object.</param>
    public override void Initialize(Transform targetObject)
    {
        m_NavVolumeClient = targetObject.GetComponent<NavigationVolumeClientPhysics>();
    }

    public override void Interrupt(Transform targetObject)
    {
        ChangeAnimation?.Invoke(eAnimatorTriggers.IdleLocation);
    }

    /// <summary>
    /// Turns the targetObject towards a near point and pushes it there.
    /// </summary>
    /// <param name="targetObject">Target object.</param>
    /// <param name="callback">Callback.</param>
    public override void Execute(Transform targetObject, Action callback, Action<eAnimatorTriggers> changeAnimation, AI.CommonFishAI commonFishAI)
    {
        fishAI = commonFishAI;
        ChangeAnimation = changeAnimation;
        m_Callback = callback;

        // Animation is triggered only when a delegate was given; Interrupt and Done check it
        // the same way.
        if(ChangeAnimation != null)
            ChangeAnimation(m_AnimationTrigger);

        Vector3 neerPoint = GetPointAroundLeader(targetObject);

        // The turn takes a third of the configured duration, 0.5 seconds giving about 0.17, and
        // completion is signalled when the turn ends rather than when the push settles.
        targetObject.DOLookAt(neerPoint, m_Duration / 3f).OnComplete(() =>
        {
            Done();
        });
        // Push direction is normalized, so the impulse size stays 0.002 whatever the distance to
        // the point.
        targetObject.GetComponent<Rigidbody>().AddForce((neerPoint - targetObject.position).normalized * 0.002f, ForceMode.Impulse);
    }

    /// <summary>
    /// Clone this instance.
    /// </summary>
    public override FishAIStrategyBase Clone()
    {
        return new ScaryMoveFishAIStrategy
        {
            m_NavVolumeClient = null,
            m_Duration = this.m_Duration,
            m_AnimationTrigger = this.m_AnimationTrigger,
            m_MaxDistance = this.m_MaxDistance,
            m_MinDistance = this.m_MinDistance,
            m_Radius = this.m_Radius,
            m_MaxExecutionTime = this.m_MaxExecutionTime
        };
    }

    /// <summary>
    /// Gets the neer point around leader.
    /// </summary>
    /// <returns>The neer point around leader.</returns>
    /// <param name="ownTransform">The fish's object transform.</param>
    private Vector3 GetPointAroundLeader(Transform ownTransform)
    {
        // Samples random offsets until a sphere of the configured radius fits inside the
        // navigation volume.
        Vector3 res = Vector3.zero;
        bool isFound = false;
        int maxIter = 200;
        while (!isFound)
        {
            // Each component lies in -1 to 1 before scaling, so the offset length can reach about
            // 1.73 times the chosen distance along a diagonal.
            Vector3 randVect = new Vector3(UnityEngine.Random.value - 0.5f, UnityEngine.Random.value - 0.5f, UnityEngine.Random.value - 0.5f) * 2f;
            randVect *= UnityEngine.Random.Range(this.m_MinDistance, this.m_MaxDistance);
            res = ownTransform.position + randVect;
            if (NavigationVolume.Instance.IsSphereInside(res, m_Radius))
            {
                isFound = true;
            }
            --maxIter;
            // After 200 failed samples the fish's own position is returned, giving a zero push
            // direction.
            if(maxIter <= 0)
            {
                res= ownTransform.position;
                isFound = true;
                break;
            }
        }
        return res;
    }

    public override void Done()
    {
        ChangeAnimation?.Invoke(eAnimatorTriggers.IdleLocation);
        m_Callback();
    }

    private bool IsWayFree(Vector3 target, Transform ownTransform)
    {
        var res = Physics.SphereCastAll(ownTransform.position, m_Radius, target - ownTransform.position, Vector3.Distance(target, ownTransform.position));
        if (res != null && res.Length > 0)
        {
            for (int i = 0; i < res.Length; i++)
            {
                // Trigger colliders and the fish's own transform do not count as blocking.
                if (res[i].collider.isTrigger == false && res[i].collider.transform.GetInstanceID() != ownTransform.GetInstanceID())
                {
                    return false;
                }
            }
        }
        return true;
    }
}

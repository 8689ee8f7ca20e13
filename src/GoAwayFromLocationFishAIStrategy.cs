/*
 * Builds a path at runtime and swims the fish along it, away to one side. Waypoint x values come
 * from NavigationVolume's go-away points and are mirrored to the side of x = 0 the fish is already
 * on. The fish's own y and z are kept. Initialize must run first to cache the navigation client,
 * which Execute switches off. PathManager calls Done when the path ends, and Done passes control
 * back through the stored callback.
 */
using AI;
using NodeInspector.DialogueNodes;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
[CreateAssetMenu(menuName = "AI Strategy/GoAwayFromLocation Strategy")]
public class GoAwayFromLocationFishAIStrategy : FishAIStrategyBase
{
    /// <summary>
    /// Cached by Initialize. If it is still null, Execute skips disabling it.
    /// </summary>
    private NavigationVolumeClientPhysics m_NavVolumeClient;

    private Action<eAnimatorTriggers> ChangeAnimation;
    private Transform m_Target;
    private CommonFishAI m_FishAI;
    private Tweener m_CurrentTween;
    private Transform m_Transform;

    public GoAwayFromLocationFishAIStrategy() { }

    public override void Initialize(Transform targetObject)
    {
        m_NavVolumeClient = targetObject.GetComponent<NavigationVolumeClientPhysics>();
        m_FishAI = targetObject.GetComponent<CommonFishAI>();
    }

    public override void Execute(Transform targetObject, Action callback, Action<eAnimatorTriggers> ChangeAnimation, AI.CommonFishAI commonFishAI)
    {
        fishAI = commonFishAI;
        m_Transform = targetObject;

        if (m_NavVolumeClient != null)
        {
            m_NavVolumeClient.enabled = false;
        }

        m_Callback = callback;
        ChangeAnimation(eAnimatorTriggers.SwimLocation);

        FollowPathEventData tpd = new FollowPathEventData();
        tpd.MoveSpeed = 1;

        var lookTarget = targetObject.position;
		// Mathf.Sign gives 1 for zero or positive x and -1 for negative x. A fish at x = -2 turns
		// a point at x = 5 into -5, while a fish at x = 3 keeps 5.
		var goAwayDirection = Mathf.Sign(lookTarget.x);
		List<Vector3> points = new List<Vector3>();
        List<Vector3> fishesGoAwayFromLocationPoints = NavigationVolume.Instance.GetFishesGoAwayFromLocationPoints();
        foreach (var point in fishesGoAwayFromLocationPoints)
        {
			// Every waypoint has the fish's current y and z, so the path only moves along x.
			points.Add(new Vector3(point.x * goAwayDirection, targetObject.position.y, targetObject.position.z));
		}

		tpd.WayPoints = points;

		tpd.PathType = DG.Tweening.PathType.CatmullRom;

		tpd.PathMode = PathMode.Full3D;

		tpd.Orientation = DG.Tweening.Plugins.Options.OrientType.ToPath;

        tpd.name = "GoAwayFromLocation_FishPath_" + targetObject.name;
        // With fewer than two points an error is logged and nothing is launched. Done never runs,
        // so the callback is not invoked.
        if(points.Count >= 2)
            PathManager.LaunchByPath(targetObject, tpd, Done, UpdatePath, true);
        else
        {
            Debug.LogError("[GoAwayFromLocationFishAIStrategy:Execute]: Not enough points!");
        }
    }

    private void UpdatePath(Tweener t)
    {

    }

    public void MoveFaster()
    {

    }

    public override void Interrupt(Transform targetObject)
    {
        var tweens = DOTween.TweensByTarget(targetObject);

        if (tweens != null)
        {
            for (int i = 0; i < tweens.Count; i++)
            {
                // Same filter as the other path strategies: tweens with no id or the id "path" are
                // killed.
                if (tweens[i].id == null || tweens[i].id.ToString() == "path")
                    tweens[i].Kill();
            }
        }
        // Clearing the callback keeps a late Done from notifying the caller.
        m_Callback = null;
    }

    public override FishAIStrategyBase Clone()
    {
        // The clone shares the source's cached client, fish AI and current callback, so it can act
        // on the same fish without calling Initialize.
        return new GoAwayFromLocationFishAIStrategy()
        {
            ChangeAnimation = ChangeAnimation,
            m_Callback = m_Callback,
            m_FishAI = m_FishAI,
            m_MaxExecutionTime = m_MaxExecutionTime,
            m_NavVolumeClient = m_NavVolumeClient,
            m_Target = m_Target,
        };
    }

    public override void Done()
    {
        m_Callback?.Invoke();
    }
}

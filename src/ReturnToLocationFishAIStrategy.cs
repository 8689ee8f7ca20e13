/*
 * Moves a fish back along waypoints supplied by the navigation volume, mirrored to the side of the
 * scene the fish is on. Execute disables the physics navigation client, switches the animation to
 * swimming, builds a Catmull-Rom path and hands it to PathManager with Done as the completion
 * handler. Done invokes the stored callback if one is set. Interrupt kills the fish's path tweens
 * and clears the callback, so a later Done does nothing.
 */
using NodeInspector.DialogueNodes;
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using AI;

[Serializable]
[CreateAssetMenu(menuName = "AI Strategy/ReturnToLocation Strategy")]
public class ReturnToLocationFishAIStrategy : FishAIStrategyBase
{
    private NavigationVolumeClientPhysics m_NavVolumeClient;
    private Action<eAnimatorTriggers> ChangeAnimation;
    private Transform m_Target;
    private CommonFishAI m_FishAI;
    private Tweener m_CurrentTween;
    private Transform m_Transform;

    public override void Initialize(Transform targetObject)
    {
        m_NavVolumeClient = targetObject.GetComponent<NavigationVolumeClientPhysics>();
        m_FishAI = targetObject.GetComponent<CommonFishAI>();
    }

    public override void Execute(Transform targetObject, Action callback, Action<eAnimatorTriggers> ChangeAnimation, CommonFishAI commonFishAI)
    {
        fishAI = commonFishAI;
        m_Transform = targetObject;

        // The navigation client is optional; it is disabled only when Initialize found one.
        if (m_NavVolumeClient != null)
            m_NavVolumeClient.enabled = false;

        m_Callback = callback;

        ChangeAnimation(eAnimatorTriggers.SwimLocation);

        FollowPathEventData followPathEventData = new FollowPathEventData();
        followPathEventData.MoveSpeed = 1;

        // One offset is drawn per call and added to every point. Sign gives 1 for x >= 0 and -1
        // below. For a point at x = 3, a fish at x = -5 and an offset of 0.1, the waypoint x is -3
        // + 0.1 = -2.9, while y and z stay at the fish's current values.
        float randomOffset = UnityEngine.Random.Range(-0.2f, 0.2f);
        float mirror = Mathf.Sign(targetObject.position.x);
        var points = new List<Vector3>(); 
        foreach (var item in NavigationVolume.Instance.GetFishesReturnToLocationPoints())
        {
            points.Add(new Vector3(item.x * mirror + randomOffset, targetObject.position.y, targetObject.position.z));
        }
        followPathEventData.WayPoints = points;
        followPathEventData.PathType = DG.Tweening.PathType.CatmullRom;
        followPathEventData.PathMode = PathMode.Full3D;
        followPathEventData.Orientation = DG.Tweening.Plugins.Options.OrientType.ToPath;
        followPathEventData.name = "ReturnToLocation_FishPath_" + targetObject.name;

        // With fewer than two points nothing is launched and only an error is logged, so the
        // callback is not called.
        if (points.Count >= 2)
        {
            PathManager.LaunchByPath(targetObject, followPathEventData, Done, UpdatePath, true);
        }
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
        List<Tween> tweens = DG.Tweening.DOTween.TweensByTarget(targetObject, false);
        if (tweens != null)
        {
            for (int i = 0; i < tweens.Count; i++)
            {
                // Only tweens on this transform with no id or the id "path" are killed; other
                // tweens keep running.
                if (tweens[i].id == null || tweens[i].id.ToString() == "path") { tweens[i].Kill(); }
            }
        }

        m_Callback = null;
    }

    public override FishAIStrategyBase Clone()
    {
        return new ReturnToLocationFishAIStrategy()
        {
            ChangeAnimation = this.ChangeAnimation,
            m_Callback = this.m_Callback,
            m_FishAI = this.m_FishAI,
            m_MaxExecutionTime = this.m_MaxExecutionTime,
            m_NavVolumeClient = this.m_NavVolumeClient,
            m_Target = this.m_Target
        };
    }

    public override void Done()
    {
        if (m_Callback != null)
        {
            m_Callback();
        }
    }
}

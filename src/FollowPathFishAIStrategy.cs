/*
 * Sends the fish along a path picked at random, weighted by chance, from a list, using
 * PathManager. The physics navigation client is switched off while the path runs, and Done or
 * Interrupt switches it back on. UpdatePath copies m_TimeScale onto the tween PathManager hands
 * it, so MoveFaster can speed up the running path by tweening that field. The weighted list is
 * saved as two parallel arrays in OnBeforeSerialize and rebuilt from them in OnAfterDeserialize.
 * Clone gives each copy its own list.
 */
using DG.Tweening;
using UnityEngine;
using System;
using NodeInspector.DialogueNodes;

[Serializable]
[CreateAssetMenu(menuName = "AI Strategy/FollowPath Strategy")]
public class FollowPathFishAIStrategy : FishAIStrategyBase, ISerializationCallbackReceiver
{
    /// <summary>
    /// Parallel arrays: path i goes with chance i. OnBeforeSerialize fills them and
    /// OnAfterDeserialize and Clone read them.
    /// </summary>
    [HideInInspector, SerializeField]
    private FollowPathEventData[] m_PathsSerialized;
    [HideInInspector, SerializeField]
    private float[] m_ChancesSerialized;


    [SerializeField]
    public UnityChancedList<FollowPathEventData> m_PathsSet;

    private Tweener m_CurrentTween;
    private NavigationVolumeClientPhysics m_NavClient;
    private Transform m_Transform;
    /// <summary>
    /// Speed multiplier that UpdatePath writes onto the path tween; 1 is normal speed.
    /// </summary>
    private float m_TimeScale = 1;
    private float rotationSpeed = 60;

	public override void Initialize(Transform targetObject)
	{

	}

    public override void Execute(Transform targetObject, Action callback, Action<eAnimatorTriggers> ChangeAnimation, AI.CommonFishAI commonFishAI)
    {
        fishAI = commonFishAI;
        m_Transform = targetObject;

        // Weighted draw from the list, made again on every Execute.
        FollowPathEventData chosenPathData = m_PathsSet.GetItemWithChance();
        m_NavClient = targetObject.GetComponent<NavigationVolumeClientPhysics>();
        // The client stays off until Done or Interrupt re-enables it. A fish without the component
        // just follows the path.
        if (m_NavClient != null)
        {
            m_NavClient.enabled = false;
        }

        m_Callback = callback;
        

        ChangeAnimation(eAnimatorTriggers.SwimLocation);

        // Done runs when the path completes and UpdatePath receives the path's tween.
        PathManager.LaunchByPath(targetObject, chosenPathData, Done, UpdatePath, true);
    }

    void UpdatePath(Tweener t)
    {
        t.timeScale = m_TimeScale;
    }

    public void MoveFaster()
    {
        m_TimeScale = 3;
        // Jumps to 3x, then eases back to 1x over 1.5 seconds. The new speed only takes effect
        // when UpdatePath next runs.
        DOTween.To(()=> m_TimeScale, x => m_TimeScale = x, 1, 1.5f);
    }

    public void OnBeforeSerialize()
    {
        // Both arrays are rebuilt to the list's current size on every save.
        m_PathsSerialized = new FollowPathEventData[m_PathsSet.Count];
        m_ChancesSerialized = new float[m_PathsSet.Count];
        for (int i = 0; i < m_PathsSet.Count; i++)
        {
            m_PathsSerialized[i] = m_PathsSet.Items[i].Item;
            m_ChancesSerialized[i] = m_PathsSet.Items[i].Chance;
        }
    }

    public void OnAfterDeserialize()
    {
        m_PathsSet = new UnityChancedList<FollowPathEventData>();
        // The loop runs to the chances array's length, so the paths array must be at least that
        // long.
        for (int i = 0; i < m_ChancesSerialized.Length; i++)
        {
            m_PathsSet.Add(m_PathsSerialized[i], m_ChancesSerialized[i]);
        }
    }

    public override void Interrupt(Transform targetObject)
    {
        var tweens = DOTween.TweensByTarget(targetObject);
        if (tweens != null)
        {
            for (int i = 0; i < tweens.Count; i++)
            {
                // Only tweens on this target with no id or the id "path" are killed; tweens with
                // other ids keep running.
                if (tweens[i].id == null || tweens[i].id.ToString() == "path")
                    tweens[i].Kill();
            }
        }
        else
        {
            Debug.LogError("Tweens is NULL");
        }
        if (m_NavClient != null)
        {
            m_NavClient.enabled = true;
        }
        // With the callback cleared, a later Done still re-enables navigation but notifies no one.
        m_Callback = null;
    }

    public override FishAIStrategyBase Clone()
    {
        var clone = new FollowPathFishAIStrategy();
        clone.m_ChancesSerialized = m_ChancesSerialized.Clone() as float[];
        clone.m_PathsSerialized = m_PathsSerialized.Clone() as FollowPathEventData[];
        clone.m_CurrentTween = null;
        clone.m_MaxExecutionTime = m_MaxExecutionTime;
        // A fresh list is built from the source list, so the clone never shares the original's
        // list.
        clone.m_PathsSet = new UnityChancedList<FollowPathEventData>();
        for (int i = 0; i < m_PathsSet.Count; i++)
        {
            clone.m_PathsSet.Add(m_PathsSet.GetItemByIndex(i), m_PathsSet.GetChanceByIndex(i));
        }
        return clone;
    }

    public override void Done()
    {
        if (m_NavClient != null)
        {
            m_NavClient.enabled = true;
        }
        m_Callback?.Invoke();
    }
}

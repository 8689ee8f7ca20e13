/*
 * Swims the fish at double speed, using its navigation client, to a point one unit above the chest
 * origin. On arrival Spawn turns the fish toward the main camera. If a reward was set, Spawn drops
 * the reward at the fish and can show a message above it. SetRewardAndMessage has to be called
 * before Execute, and both values are used once and then cleared. RewardManager's spawn coroutine
 * calls Done, which switches to the idle animation and invokes the caller's callback.
 */
using AI;
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
[CreateAssetMenu(menuName = "AI Strategy/MakeGift Strategy")]
public class MakeGiftFishAIStrategy : FishAIStrategyBase
{
    protected NavigationVolumeClientPhysics m_NavVolumeClient;

    [HideInInspector]
    public bool m_SwitchAnimations = false;

    private Action<eAnimatorTriggers> ChangeAnimation;
    private Transform m_Target;
    private CommonFishAI m_FishAI;
    /// <summary>
    /// Set by SetRewardAndMessage and cleared in Spawn after use, so a second run without a new
    /// reward spawns nothing.
    /// </summary>
    private ModelRewardM3 m_Reward;
    private string m_Message;
    private float m_TimeScale = 1;
    
    public MakeGiftFishAIStrategy() { }

    public override void Initialize(Transform targetObject)
    {
        m_NavVolumeClient = targetObject.GetComponent<NavigationVolumeClientPhysics>();
        m_FishAI = targetObject.GetComponent<CommonFishAI>();
    }

    public void SetRewardAndMessage(ModelRewardM3 reward, string message)
    {
        m_Reward = reward;
        m_Message = message;
    }

    public override void Execute(Transform targetObject, Action callback, Action<eAnimatorTriggers> changeAnimation, CommonFishAI commonFishAI)
    {
        fishAI = commonFishAI;
        ChangeAnimation = changeAnimation;
        if (m_NavVolumeClient != null)
        {
            m_NavVolumeClient.enabled = true;
        }

        m_Target = targetObject;

        m_Callback = callback;

        // Arriving at the target calls Spawn.
        m_NavVolumeClient.SetSpeedMultipler(2);
        // The point sits one world unit above ChestOrigin.
        Vector3 target = GameManager.Instance.LocatioinManager.ChestOrigin.position + Vector3.up ;
        m_NavVolumeClient.MoveToTarget(Spawn, target);
    }

    void UpdatePath(Tweener t)
    {
        t.timeScale = m_TimeScale;
    }

    public override void Interrupt(Transform targetObject)
    {
        // Only the animation changes here; the navigation move and callback are left in place.
        SetAnimation(eAnimatorTriggers.IdleLocation);
    }

    private void SetAnimation(eAnimatorTriggers trigger)
    {
        ChangeAnimation?.Invoke(trigger);
    }

    public override FishAIStrategyBase Clone()
    {
        return new MakeGiftFishAIStrategy()
        {
            ChangeAnimation = ChangeAnimation,
            m_Callback = m_Callback,
            m_FishAI = m_FishAI,
            m_MaxExecutionTime = m_MaxExecutionTime,
            m_Message = m_Message,
            m_NavVolumeClient = m_NavVolumeClient,
            m_Reward = m_Reward,
            m_SwitchAnimations = m_SwitchAnimations,
            m_Target = m_Target,
            m_TimeScale = m_TimeScale,
        };
    }

    public void Spawn()
    {
        // Turns the fish to face the main camera over 0.5 seconds, with world up as the up axis.
        m_Target.DORotate(Quaternion.LookRotation(Camera.main.transform.position - m_Target.position, Vector3.up).eulerAngles, 0.5f).OnComplete(() =>
        {
            // Without a reward the sequence ends after the turn, and neither Done nor the callback
            // is run.
            if (m_Reward != null)
            {
                float endPointHeightOffset = -0.25f;
                if (Physics.Raycast(m_Target.position, Vector3.down, out var hit))
                {
                    // Example: if the ground is 2 units below the fish, the offset is -2 + 0.25 =
                    // -1.75, ending 0.25 above the hit point. If nothing is hit, it stays -0.25.
                    endPointHeightOffset = Vector3.Distance(m_Target.position, hit.point) * -1;
                    endPointHeightOffset += 0.25f;
                }

                CollectableSpawnParameters data = new CollectableSpawnParameters()
                {
                    InitialOffset = Vector3.up * 0.05f,
                    EndPointHeightOffset = endPointHeightOffset,
                    IsUIJump = false,
                    ScaleFactor = 0.5f,
                    Origin = m_Target,
                };
                // The coroutine runs on RewardManager, and Done is its completion callback.
                GameManager.Instance.LocatioinManager.RewardManager.StartCoroutine(GameManager.Instance.LocatioinManager.RewardManager.SpawnM3Reward(m_Reward, data, Done));
                m_Reward = null;

                if (!string.IsNullOrEmpty(m_Message))
                {
                    // The message is treated as a localization key. If the lookup returns nothing,
                    // the raw text is shown.
                    var msg = Localization.GetLocalizationStrign(m_Message);
                    if (string.IsNullOrEmpty(msg))
                        msg = m_Message;

                    ViewDialogueCanvas.ShowMessage(m_Target.gameObject, msg, null, false);
                    m_Message = null;
                }
            }
        });
    }

    public override void Done()
    {
        SetAnimation(eAnimatorTriggers.IdleLocation);
        m_Callback();
    }
}

/*
 * Plays one randomly picked animation on a fish and reports back when it ends. Initialize caches a
 * MonoBehaviour to host the coroutine and the child Animator, and must run before Execute. Execute
 * stores the callback and starts PlayAnimation, which fires a trigger, waits for the matching
 * state to begin and then end, and calls Done to invoke the callback. Interrupt stops the
 * coroutine and sends the animator back to idle without invoking the callback.
 */
using System.Collections;
using UnityEngine;
using AI;
using System;

[Serializable]
[CreateAssetMenu(menuName = "AI Strategy/PlayAnimation Strategy")]
public class PlayAnimationFishAIStrategy : FishAIStrategyBase
{
    /// <summary>
    /// Paired by index with m_AnimatorStates: trigger i is expected to lead to state i, so both
    /// arrays need the same length.
    /// </summary>
    [SerializeField]
    private string[] m_AnimatorTriggers;
    [SerializeField]
    private string[] m_AnimatorStates;

    private MonoBehaviour m_MonoBehaviour;
    private Animator m_Animator;
    private Action<eAnimatorTriggers> ChangeAnimation;
    private int m_LastEndedState;
    private Coroutine m_PlayAnimationCoroutine;

    public override void Initialize(Transform targetObject)
    {
        m_MonoBehaviour = targetObject.GetComponent<MonoBehaviour>();
        m_Animator = targetObject.GetComponentInChildren<Animator>();
    }

    public override void Execute(Transform targetObject, Action callback, Action<eAnimatorTriggers> changeAnimation, CommonFishAI commonFishAI)
    {
        fishAI = commonFishAI;
        m_Callback = callback;
        ChangeAnimation = changeAnimation;
        m_PlayAnimationCoroutine = m_MonoBehaviour.StartCoroutine(PlayAnimation());
    }

    private IEnumerator PlayAnimation()
    {
        yield return new WaitForSeconds(0.1f);
        // Integer Random.Range excludes the upper bound, so with three triggers selectedValue is
        // 0, 1 or 2.
        int selectedValue = UnityEngine.Random.Range(0, m_AnimatorTriggers.Length);
        string parameter = m_AnimatorTriggers[selectedValue];
        string state = m_AnimatorStates[selectedValue];
        if (CheckAnimator(parameter, state, m_Animator))
        {
            m_Animator.SetTrigger(parameter);
            // Waits to enter the state and then to leave it, so Done runs once that state has
            // finished on layer 0.
            yield return new WaitUntil(() => m_Animator.GetCurrentAnimatorStateInfo(0).IsName(m_AnimatorStates[selectedValue]));
            yield return new WaitWhile(() => m_Animator.GetCurrentAnimatorStateInfo(0).IsName(m_AnimatorStates[selectedValue]));
            Done();
        }
        else
        {
            Done();
        }
    }

    private bool CheckAnimator(string parameterName, string stateName, Animator animator)
    {
        // A pair is usable only if the state exists on layer 0 and a parameter with that name is
        // defined; otherwise no trigger is set and Done is called at once.
        if (animator.HasState(0, Animator.StringToHash(stateName)))
        {
            for (int i = 0; i < animator.parameterCount; i++)
            {
                if (animator.parameters[i].name == parameterName)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public override void Interrupt(Transform targetObject)
    {
        if (m_PlayAnimationCoroutine != null)
        {
            m_MonoBehaviour.StopCoroutine(m_PlayAnimationCoroutine);
            m_PlayAnimationCoroutine = null;
        }
        m_Animator.SetTrigger(eAnimatorTriggers.IdleLocation.ToString());
    }

    public override FishAIStrategyBase Clone()
    {
        // Runtime references are left null, so a clone needs Initialize before Execute; the string
        // arrays are copied so clones don't share them.
        return new PlayAnimationFishAIStrategy()
        {
            m_Animator = null,
            m_AnimatorStates = m_AnimatorStates.Clone() as string[],
            m_AnimatorTriggers = m_AnimatorTriggers.Clone() as string[],
            m_LastEndedState = 0,
            m_MonoBehaviour = null,
            m_MaxExecutionTime = m_MaxExecutionTime
        };
    }

    public override void Done()
    {
        m_Callback();
    }
}

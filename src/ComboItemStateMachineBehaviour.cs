/*
 * Sets the animator's RandomIdle integer to a random 0–99 whenever this sub-state machine is
 * entered.
 */
using UnityEngine;

public class ComboItemStateMachineBehaviour : StateMachineBehaviour
{
    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        animator.SetInteger("RandomIdle", Random.Range(0, 100));
    }
}

/*
 * Animator state behaviour that overrides state exit with an empty handler.
 */
using AI;
using UnityEngine;

public class AnimatorCallback : StateMachineBehaviour
{
    CommonFishAI callbackReciever;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}

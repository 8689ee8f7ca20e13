/*
 * Gives the animator a fresh random integer from 0 to 99 in RandomIdle whenever its state machine
 * is entered.
 */
using System;
using UnityEngine;

public class TravelerCoverEyeStateMachineBehaviour : StateMachineBehaviour
{
    public override void OnStateMachineEnter(Animator animator, Int32 stateMachinePathHash)
    {
        animator.SetInteger ("RandomIdle", UnityEngine.Random.Range(0, 100));
    }
}

/*
 * When all events finish, stops every particle system on this object and its children and removes
 * the particles already alive.
 */
using UnityEngine;

public class ViewEventStopAndClearAllParticlesAtEventFinished : ViewEventBaseObjectController
{
    public ViewEventStopAndClearAllParticlesAtEventFinished()
        : base()
    {

    }

    public override void OnFinishAllEvent()
    {
        ParticleSystem[] childrenParticles = gameObject.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < childrenParticles.Length; i++)
        {
            childrenParticles[i].Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        }
    }
}

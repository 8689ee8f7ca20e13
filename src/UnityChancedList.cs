/*
 * Serializable ChancedList variant whose items must be UnityEngine.Object types, with static and
 * instance Draw hooks.
 */
using System;
using UnityEngine;

[Serializable]
public class UnityChancedList<T> : ChancedList<T> where T : UnityEngine.Object
{
    public static void DrawChancedList<TT>(UnityChancedList<TT> chancedList) where TT : UnityEngine.Object
    {
        
    }

    public void Draw()
    {
        
    }
}

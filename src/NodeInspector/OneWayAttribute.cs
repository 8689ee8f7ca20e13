using UnityEngine;
using System;

namespace NodeInspector
{
    /// <summary>
    /// One way connect.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public class OneWayAttribute : Attribute { }
}

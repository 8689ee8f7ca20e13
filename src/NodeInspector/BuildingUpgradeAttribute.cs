/*
 * Marker attribute with no data, allowed on any kind of code element.
 */
using UnityEngine;
using System;

namespace NodeInspector
{
    [AttributeUsage(AttributeTargets.All)]
    public class BuildingUpgradeAttribute : Attribute { }
}

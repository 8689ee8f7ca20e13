using NodeInspector.DialogueNodes;
using UnityEngine;

/// <summary>
/// A path asset of its own (waypoints, timing, orientation) that several objects of one story
/// event can follow, forwards or reversed.
/// </summary>
[CreateAssetMenu(fileName = "New Path", menuName = "NodeInspector/Events/Path")]
public class PathData : FollowPathEventData
{
}

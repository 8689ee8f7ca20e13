using System;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using NodeInspector.DialogueNodes;
using UnityEngine;

/// <summary>
/// Moves an object along the waypoints of a path asset with a DOTween path tween of id "path".
/// </summary>
public static class PathManager
{
	public const string PATH_ID = "path";

	/// <summary>
	/// A positive MoveSpeed makes the move speed based, otherwise it lasts Duration seconds; onUpdate
	/// receives the tween on each update. killPreviousPath first stops the object's running path.
	/// </summary>
	public static void LaunchByPath(Transform target, FollowPathEventData data, Action onComplete, Action<Tweener> onUpdate = null, bool killPreviousPath = false)
	{
		if (killPreviousPath)
		{
			var tweens = DOTween.TweensByTarget(target);
			if (tweens != null)
				tweens.FindAll(t => t.id != null && t.id.ToString() == PATH_ID).ForEach(t => t.Kill());
		}

		bool speedBased = data.MoveSpeed > 0f;
		var tween = target.DOPath(data.WayPoints.ToArray(), speedBased ? data.MoveSpeed : data.Duration, data.PathType, data.PathMode)
			.SetSpeedBased(speedBased).SetEase(data.EasingType).SetLoops(data.Loops).SetId(PATH_ID);
		if (data.Orientation == OrientType.ToPath)
			tween.SetLookAt(0.01f, null, data.FixHeadUp ? Vector3.up : (Vector3?)null);
		tween.OnUpdate(() => onUpdate?.Invoke(tween)).OnComplete(() => onComplete?.Invoke());
	}
}

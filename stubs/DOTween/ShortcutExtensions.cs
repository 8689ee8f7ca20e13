// Stand-in for DOTween's ShortcutExtensions (DG.Tweening): the Transform, Camera and Component shortcuts the game calls.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
		{
			return Tweener.Float(target, () => target.fieldOfView, x => target.fieldOfView = x, endValue, duration);
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}

		/// <summary>
		/// In this and the other move shortcuts, snapping is ignored; in DOTween, true rounds the
		/// tweened values to whole numbers.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Tweener.Vector(target, () => target.position, v => target.position = v, endValue, duration);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Tweener.Float(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Tweener.Float(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Tweener.Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Tweener.Float(target, () => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Tweener.Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			return Tweener.Float(target, () => target.localScale.x, x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z), endValue, duration);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return Tweener.Float(target, () => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotation(target, false, () => Quaternion.Euler(endValue), duration);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotation(target, true, () => Quaternion.Euler(endValue), duration);
		}

		/// <summary>
		/// axisConstraint is ignored here, while DOTween keeps the constrained axis from turning.
		/// </summary>
		public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
		{
			return Rotation(target, false, () => Quaternion.LookRotation(towards - target.position, up ?? Vector3.up), duration);
		}

		// Jumps numJumps times (each a parabola jumpPower high) while moving straight to endValue.
		public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			Vector3 start = Vector3.zero;
			Tweener jump = new Tweener(target, duration) { m_Ease = Ease.Linear };
			jump.m_Init = () => start = target.position;
			jump.m_Apply = p =>
			{
				float q = p * numJumps % 1f;
				target.position = start + (endValue - start) * p + Vector3.up * (4f * jumpPower * q * (1f - q));
			};
			Sequence s = DOTween.Sequence().Append(jump).SetTarget(target);
			s.m_Ease = Ease.OutQuad;
			return s;
		}

		// Shakes the local position in the XY plane through vibrato * duration random points, back to the start at the end.
		public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			Vector3[] points = null;
			Tweener t = new Tweener(target, duration) { m_Ease = Ease.Linear };
			t.m_Init = () =>
			{
				Vector3 start = target.localPosition;
				points = new Vector3[Math.Max((int)(vibrato * duration), 1) + 2];
				for (int i = 0; i < points.Length; i++)
				{
					float angle = UnityEngine.Random.Range(0f, 2f * MathF.PI), size = strength * (fadeOut ? 1f - (float)i / points.Length : 1f);
					points[i] = i == 0 || i == points.Length - 1 ? start : start + new Vector3(MathF.Cos(angle) * size, MathF.Sin(angle) * size, 0f);
				}
			};
			t.m_Apply = p =>
			{
				float f = Math.Clamp(p, 0f, 1f) * (points.Length - 1);
				int i = Math.Min((int)f, points.Length - 2);
				target.localPosition = points[i] + (points[i + 1] - points[i]) * (f - i);
			};
			return t;
		}

		public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			return PathTween(target, false, path, duration, pathType, pathMode, resolution);
		}

		public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			return PathTween(target, true, path, duration, pathType, pathMode, resolution);
		}

		private static Tweener Rotation(Transform target, bool local, Func<Quaternion> end, float duration)
		{
			Quaternion from = Quaternion.identity, to = Quaternion.identity;
			Tweener t = new Tweener(target, duration);
			t.m_Init = () =>
			{
				from = local ? target.localRotation : target.rotation;
				to = end();
			};
			t.m_Apply = p =>
			{
				if (local)
				{
					target.localRotation = Quaternion.Lerp(from, to, p);
				}
				else
				{
					target.rotation = Quaternion.Lerp(from, to, p);
				}
			};
			return t;
		}

		// Moves along the path; with SetLookAt (OrientType.ToPath) it also turns toward the direction of travel.
		private static TweenerCore<Vector3, Path, PathOptions> PathTween(Transform target, bool local, Vector3[] waypoints, float duration, PathType type, PathMode mode, int resolution)
		{
			Path path = null;
			TweenerCore<Vector3, Path, PathOptions> t = new TweenerCore<Vector3, Path, PathOptions>(target, duration);
			t.m_Init = () => path = new Path(type, local ? target.localPosition : target.position, waypoints, resolution);
			t.m_Length = () => path.length;
			t.m_Apply = p =>
			{
				Vector3 position = path.GetPoint(p);
				if (local)
				{
					target.localPosition = position;
				}
				else
				{
					target.position = position;
				}
				float ahead = Math.Max(t.plugOptions.lookAhead, 0.0001f);
				Vector3 dir = p + ahead <= 1f ? path.GetPoint(p + ahead) - position : position - path.GetPoint(p - ahead);
				if (t.plugOptions.orientType != OrientType.ToPath || mode == PathMode.Ignore || dir == Vector3.zero)
				{
					return;
				}
				Quaternion rotation = mode == PathMode.TopDown2D ? Quaternion.Euler(0f, 0f, MathF.Atan2(dir.y, dir.x) * 180f / MathF.PI) : Quaternion.LookRotation(dir, t.plugOptions.up ?? Vector3.up);
				if (local)
				{
					target.localRotation = rotation;
				}
				else
				{
					target.rotation = rotation;
				}
			};
			return t;
		}
	}
}

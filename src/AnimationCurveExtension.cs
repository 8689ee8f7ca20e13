/*
 * Rewrites each keyframe's tangents to the straight-line slope toward its neighbouring keys, so
 * the curve runs in straight segments between keys; the first key's in-tangent and the last key's
 * out-tangent are set to zero.
 */
using UnityEngine;

/// <summary>
/// Extensions for AnimationCurve
/// </summary>
public static class AnimationCurveExtension
{
	/// <summary>
	/// Let's make the keyframes of type curve - this is linear. Hope I was not mistaken.
	/// </summary>
	/// <param name="curve">Curve.</param>
	public static void SetCurveLinear(this AnimationCurve curve)
	{
		for (int i = 0; i < curve.keys.Length; i++)
		{
			var inTangent = 0f;
			var outTangent = 0f;
			bool inTangentSet = false;
			bool outTangentSet = false;
			Vector2 point1;
			Vector2 point2;
			Vector2 deltaPoint;

			// Keyframe is a struct, so this is a copy, and edits reach the curve only through
			// MoveKey below.
			Keyframe key = curve[i];

			if (i == 0)
			{
				inTangent = 0f;
				inTangentSet = true;
			}

			if (i == curve.keys.Length - 1)
			{
				outTangent = 0f;
				outTangentSet = true;
			}

			if (!inTangentSet)
			{
				point1.x = curve.keys[i - 1].time;
				point1.y = curve.keys[i - 1].value;
				point2.x = curve.keys[i].time;
				point2.y = curve.keys[i].value;

				deltaPoint = point2 - point1;

				// Slope from the previous key: keys (0,0) and (2,4) give 4/2 = 2.
				inTangent = deltaPoint.y / deltaPoint.x;
			}
			if (!outTangentSet)
			{
				point1.x = curve.keys[i].time;
				point1.y = curve.keys[i].value;
				point2.x = curve.keys[i + 1].time;
				point2.y = curve.keys[i + 1].value;

				deltaPoint = point2 - point1;

				outTangent = deltaPoint.y / deltaPoint.x;
			}

			key.inTangent = inTangent;
			key.outTangent = outTangent;
			// Writes the edited copy back at the same index.
			curve.MoveKey(i, key);
		}
	}
}

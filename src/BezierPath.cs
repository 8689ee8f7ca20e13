using UnityEngine;

/// <summary>
/// Building an array of vectors, form a trajectory of the form — of the path
/// </summary>
public class BezierPath
{
#region Path constructor
	/// <summary>
	/// Получить траекторию пути с применением траектории с помощью 3 точек
	/// </summary>
	/// <param name="startPoint">Start path point</param>
	/// <param name="middlePoint">Middle path point</param>
	/// <param name="endPoint">End path point</param>
	/// <returns>Path</returns>
	public static Vector3[] GetBezierCurvePath(Vector3 startPoint, Vector3 middlePoint, Vector3 endPoint, int pointsNumber)
	{
        // Quadratic Bezier built by repeated Lerp; the path bends toward middlePoint without
        // passing through it. pointsNumber must be at least 2, since 1 makes the step 1/0 and the
        // point NaN. A value of 0 returns an empty array.
        Vector3[] path = new Vector3[pointsNumber];
		float paramT;
        Vector3 start;
        Vector3 middle;

        for (int i = 0; i < pointsNumber; i++)
		{
            // t runs from 0 to 1 inclusive. For 5 points t is 0, 0.25, 0.5, 0.75 and 1, so the
            // first and last points equal the start and end.
            paramT = (1.0f / (pointsNumber - 1)) * i;

            start = Vector3.Lerp(startPoint, middlePoint, paramT);
            middle = Vector3.Lerp(middlePoint, endPoint, paramT);
            path[i] = Vector3.Lerp(start, middle, paramT);
        }
        return path;
	}

    /// <summary>
    /// Получить траекторию пути, где промежуточные точки 
    /// находятся на центре прямой от начальной до конечной
    /// </summary>
    /// <param name="startPoint">Start path point</param>
    /// <param name="endPoint">End path point</param>
    /// <param name="curveHeight">Высота дуги пути</param>
    /// <param name="pointsNumber">Количество точек</param>
    /// <returns></returns>
    public static Vector3[] GetBezierCurvePathByCentre(Vector3 startPoint, Vector3 endPoint, float curveHeight, int pointsNumber)
    {
        // The control point sits curveHeight to the side of the segment's midpoint.
        Vector3 middlePoint = GetCurvePoint(startPoint, endPoint, curveHeight, 0.5f);
        return GetBezierCurvePath(startPoint, middlePoint, endPoint, pointsNumber);
    }

	/// <summary>
	/// Получить траекторию для пути с помощью 3 точек
	/// </summary>
	/// <param name="startPoint">Start path point</param>
	/// <param name="middlePoint">Middle path point</param>
	/// <param name="endPoint">End path point</param>
	/// <param name="pointsNumber">Path points number</param>
	/// <returns></returns>
	public static Vector3[] GetCurvePathByCentre(Vector3 startPoint, Vector3 middlePoint, Vector3 endPoint, int pointsNumber)
	{
		Vector3[] path = new Vector3[pointsNumber];
		
		// Create curve for axis X
		AnimationCurve curveX = new AnimationCurve();
		curveX.AddKey(0, startPoint.x);
		// The middle key sits at pointsNumber/2, not at half the last index: for 10 points the
		// keys are at 0, 5 and 9. Unlike the Bezier version, the path passes through middlePoint
		// whenever that time is a whole sample.
		curveX.AddKey(pointsNumber * 0.5f, middlePoint.x);
		curveX.AddKey(pointsNumber - 1, endPoint.x);
		
		// Create curve for axis Y
		AnimationCurve curveY = new AnimationCurve();
		curveY.AddKey(0, startPoint.y);
		curveY.AddKey(pointsNumber * 0.5f, middlePoint.y);
		curveY.AddKey(pointsNumber - 1, endPoint.y);

		// Create curve for axis Z
		AnimationCurve curveZ = new AnimationCurve();
		curveZ.AddKey(0, startPoint.z);
		curveZ.AddKey(pointsNumber * 0.5f, middlePoint.z);
		curveZ.AddKey(pointsNumber - 1, endPoint.z);
		
		// Fill path array
		for (int i = 0; i < pointsNumber; i++)
		{
			// Sampled at whole-number times, so sample i lines up with key time i.
			path[i] = new Vector3(curveX.Evaluate(i), curveY.Evaluate(i), curveZ.Evaluate(i));
		}

		return path;
	}

    /// <summary>
    /// Получить траекторию пути, где промежуточные точки 
    /// находятся на центре прямой от начальной до конечной
    /// </summary>
    /// <param name="startPoint">Start path point</param>
    /// <param name="endPoint">End path point</param>
    /// <param name="curveHeight">Высота дуги пути</param>
    /// <param name="pointsNumber">Количество точек</param>
    /// <returns></returns>
    public static Vector3[] GetCurvePathByCentre(Vector3 startPoint, Vector3 endPoint, float curveHeight, int pointsNumber)
    {
        Vector3 middlePoint = GetCurvePoint(startPoint, endPoint, curveHeight, 0.5f);
        return GetCurvePathByCentre(startPoint, middlePoint, endPoint, pointsNumber);
    }

    /// <summary>
    /// Получить координаты точки
    /// </summary>
    /// <param name="startPoint">Начальная точка</param>
    /// <param name="endPoint">Конечная точка</param>
    /// <param name="curveHeight">Высота дуги пути</param>
    /// <param name="koef">Доля от расстояния между точками</param>
    /// <returns></returns>
    public static Vector3 GetCurvePoint(Vector3 startPoint, Vector3 endPoint, float curveHeight, float koef)
	{
		// Measured from the end point back toward the start, so koef 0.5 lands on the midpoint.
		Vector3 middle = (startPoint - endPoint) * koef;
		// Perpendicular in the XY plane. With start (0,0,0), end (2,0,0) and koef 0.5, middle is
		// (-1,0,0), perp is (0,1,0) and the result is (1, curveHeight, 0). Swapping start and end
		// flips the side. If the points coincide or differ only in z, perp is zero and no offset
		// is added.
		Vector3 perp = Vector3.Cross(middle.normalized, new Vector3(0, 0, 1)).normalized;
		return endPoint + middle + perp * curveHeight;
	}
    #endregion
}

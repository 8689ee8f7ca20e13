// Stand-in for the ShockWave screen-distortion effect (Asset Store asset whose demo scripts are in src): inert, keeps the values set on it.
using UnityEngine;

public class ShockWave
{
	public float radius;
	public float amplitude;
	public float waveSize;

	public static ShockWave Get()
	{
		return new ShockWave();
	}

	public static void DestoryAll()
	{
	}

	public void SetPosition(Vector3 position, bool screenSpace)
	{
	}

	public void StartIt(Vector3 position, bool screenSpace, float speed, float maxRadius, float amplitude)
	{
		radius = maxRadius;
		this.amplitude = amplitude;
	}

	public void StartIt(Vector3 position, bool screenSpace, float speed, float maxRadius, float amplitude, float waveSize)
	{
		StartIt(position, screenSpace, speed, maxRadius, amplitude);
		this.waveSize = waveSize;
	}

	public void StartIt(Vector3 position, bool screenSpace, float speed, AnimationCurve radiusOverTime, AnimationCurve amplitudeOverTime, AnimationCurve waveSizeOverTime)
	{
	}
}

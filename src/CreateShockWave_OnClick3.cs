/*
 * Each left-click gets a ShockWave and calls StartIt at the cursor with speed and the three
 * curves; DestoryAll forwards to ShockWave.DestoryAll.
 */
using UnityEngine;

public class CreateShockWave_OnClick3 : MonoBehaviour
{

	public AnimationCurve radiusOverTime;
	public AnimationCurve amplitudeOverTime;
	public AnimationCurve waveSizeOverTime;


	public float speed = 1f;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			ShockWave.Get().StartIt(Input.mousePosition, true, speed, radiusOverTime, amplitudeOverTime, waveSizeOverTime);
		}
	}

	public void DestoryAll()
	{
		ShockWave.DestoryAll();
	}
}

/*
 * Each left-click gets a ShockWave, places it at the cursor and randomizes radius, amplitude and
 * wave size within 0.05 to 0.2.
 */
using UnityEngine;

public class CreateShockWave_OnClick2 : MonoBehaviour {

	ShockWave SW;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			SW = ShockWave.Get();
			SW.SetPosition(Input.mousePosition, true);

			SW.radius = Random.Range(0.05f, 0.2f);
			SW.amplitude = Random.Range(0.05f, 0.2f);
			SW.waveSize = Random.Range(0.05f, 0.2f);
		}
	}

	public void DestoryAll()
	{
		ShockWave.DestoryAll();
	}
}

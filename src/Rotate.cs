/*
 * Adds speed degrees of Y rotation each physics step, zeroing X and Z.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	public float speed = 0;
	private float yRotataion;

	void FixedUpdate()
	{
		yRotataion += speed;
		gameObject.transform.rotation = Quaternion.Euler(0, yRotataion, 0);
	}
}

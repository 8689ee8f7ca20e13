/*
 * Each left-click spawns projectile at the main camera's position and rotation, then pushes its
 * Rigidbody along the ray through the cursor with force.
 */
using UnityEngine;

public class ShootOnClick : MonoBehaviour
{
	public GameObject projectile;
	public float force = 500;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray t_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			Transform cameraTransform = Camera.main.transform;

			GameObject clone = (GameObject)Instantiate(projectile, cameraTransform.position, cameraTransform.rotation);
			Rigidbody rb = clone.GetComponent<Rigidbody>();
			rb.AddForce(t_ray.direction * force);
		}
	}
}

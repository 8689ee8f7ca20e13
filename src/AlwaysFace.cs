/*
 * Turns this object so its forward axis points at Target, once in Start and then every physics
 * step unless JustOnStart is set; Start does not check Target for null, FixedUpdate does.
 */
using UnityEngine;

public class AlwaysFace : MonoBehaviour
{

	public GameObject Target; // Object to face

	// Use this for initialization
	void Start()
	{
		Vector3 targetDir = Target.transform.position - transform.position;
		Quaternion wantedRot = Quaternion.LookRotation(targetDir);
		gameObject.transform.rotation = wantedRot;
	}

	public float Speed = 0f; // 0 = instant positioning
	public bool JustOnStart = false;

	void FixedUpdate()
	{
		if (JustOnStart == false)
		{
			if (Target != null)
			{
				Vector3 targetDir = Target.transform.position - transform.position;
				Quaternion wantedRot = Quaternion.LookRotation(targetDir);
				// Nonzero Speed eases the turn: with Speed 5 and a 0.02 s step, t is 0.1, closing
				// a tenth of the remaining angle per step.
				gameObject.transform.rotation = Speed == 0f ? wantedRot : Quaternion.Lerp(gameObject.transform.rotation, wantedRot, Speed * Time.deltaTime);
			}
		}
	}
}

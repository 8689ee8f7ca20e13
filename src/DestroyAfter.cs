using UnityEngine;

public class DestroyAfter : MonoBehaviour {

	public float time = 5;

	// Use this for initialization
	void Start () {
		// The object is destroyed time seconds after Start, 5 by default.
		Destroy(gameObject, time);
	}
}

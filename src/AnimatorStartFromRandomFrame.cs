/*
 * Plays the child Animator's Idle state from a random normalized time.
 */
using UnityEngine;


public class AnimatorStartFromRandomFrame : MonoBehaviour {

	void Start ()
    {
        gameObject.GetComponentInChildren<Animator>().Play("Idle", 0, Random.value);
	}
}

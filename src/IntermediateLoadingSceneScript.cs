/*
 * Signals GameManager on Start that IntermediateLoadingScene has loaded, letting DelayLoadNewScene
 * continue.
 */
using UnityEngine;

public class IntermediateLoadingSceneScript : MonoBehaviour 
{
	void Start()
	{
		GameManager.Instance.IntermediateLoadingSceneLoaded = true;
	}
}

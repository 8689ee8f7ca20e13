/*
 * A grid panel that uses BaseGrid's show and hide. Its Unity callbacks are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewFishesGreed : BaseGrid
{
	void Start ()
	{
	}
	
	void Update () 
	{
	}
}

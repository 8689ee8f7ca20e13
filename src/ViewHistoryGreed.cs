/*
 * A grid panel that uses BaseGrid's show and hide. Its Unity callbacks are empty.
 */
using UnityEngine;

public class ViewHistoryGreed : BaseGrid
{
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
}

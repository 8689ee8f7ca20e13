/*
 * Static helpers taking a ShockWave_WorldSpace: print its name or position, or set its t to 0.
 */
using UnityEngine;

public class delegateExample : MonoBehaviour {

	public static void printName(ShockWave_WorldSpace TSW)
	{
		print(TSW.gameObject.name);
	}

	public static void printPosition(ShockWave_WorldSpace TSW)
	{
		print(TSW.gameObject.transform.position);
	}

	public static void reset(ShockWave_WorldSpace TSW)
	{
		TSW.t = 0;
	}
}

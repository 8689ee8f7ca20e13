// Stand-in for the ShockWave asset's ShockWave_WorldSpace component: inert, keeps its time t.
using UnityEngine;

public class ShockWave_WorldSpace : MonoBehaviour
{
	public float t;
}

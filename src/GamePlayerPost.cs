using UnityEngine;

namespace World
{
	/// <summary>
	/// Marker component the GameManager adds to itself at start; it holds no behaviour in this build.
	/// </summary>
	public class GamePlayerPost : MonoBehaviour
	{
	}
}

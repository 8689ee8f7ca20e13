using UnityEngine;

/// <summary>
/// Component the GameManager adds to itself and exposes; the deficit itself is computed by the task panel.
/// </summary>
public class TaskDeficitManager : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// Put on a building of the location: the factory that shows its parts at their upgrade level and
/// upgrades them.
/// </summary>
public class ViewBuilding : MonoBehaviour
{
	public BuildingFactory buildingFactory;
}

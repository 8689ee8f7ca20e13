/// <summary>
/// PlayerPrefs flags of the planet map, stored under the member's name.
/// </summary>
public enum PlayerPlanetState
{
	Flag_ExecutedTutorial_Planets
}

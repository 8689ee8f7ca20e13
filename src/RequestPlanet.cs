/*
 * Routes every planet map call to one SQLitePlanetStrategy, created when the class is first used,
 * so callers never deal with the storage directly. Reads build fresh lists from the database on
 * each call, and writes take effect at once.
 */
using System.Collections.Generic;

/// <summary>
/// Static facade over the chapters of the planet map.
/// </summary>
public static class RequestPlanet
{
	/// <summary>
	/// All members share this instance, so replacing it switches the storage for every caller.
	/// </summary>
	static IPlanetStrategy strategy = new SQLitePlanetStrategy();

	public static List<ModelInfoPlanet> GetInfoPlanetByNumber(int numberPlanet)
	{
		return strategy.GetInfoPlanetByNumber(numberPlanet);
	}

	public static List<ModelInfoPlanet> GetInfoPlanetByNumber(eNumberLocations numberPlanet)
	{
		return strategy.GetInfoPlanetByNumber((int)numberPlanet);
	}

	/// <summary>
	/// The chapter being played, or null when none is current.
	/// </summary>
	public static ModelInfoPlanet GetModelActiveLocation
	{
		// Reads every chapter on each access and returns the first one flagged active; List.Find
		// gives null when none is flagged.
		get { return strategy.GetAllInfoPlanets().Find(x => x.location_activate); }
	}

	public static void UpdateInfoPlanet(ModelInfoPlanet InfoPlanet)
	{
		strategy.UpdateInfoPlanet(InfoPlanet);
	}

	public static void UpdateProgressByLocationId(eNameLocation locationName, int progress)
	{
		// Rows are matched by location_name, the enum's text, not by id.
		strategy.UpdateProgressByLocationId(locationName, progress);
	}

	public static void ResetAllInfoPlanets()
	{
		strategy.ResetAllInfoPlanets();
	}

	public static List<ModelInfoPlanet> GetAllInfoPlanets()
	{
		return strategy.GetAllInfoPlanets();
	}

	public static List<ModelInfoLocationInGameDB> GetAllInfoPlanetsInGameDB()
	{
		return strategy.GetAllInfoPlanetsInGameDB();
	}
}

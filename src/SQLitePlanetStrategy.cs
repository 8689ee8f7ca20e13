using System;
using System.Collections.Generic;
using Model;

/// <summary>
/// The chapters of the planet map (user DB table info_planet, keyed by location_id) and the
/// locations the game DB has content for (table info_location).
/// </summary>
public class SQLitePlanetStrategy : IPlanetStrategy
{
	/// <summary>
	/// The game has one planet, eNumberLocations.Planet1, holding every chapter in location order;
	/// any other number has none.
	/// </summary>
	public List<ModelInfoPlanet> GetInfoPlanetByNumber(int numberPlanet)
	{
		return numberPlanet == (int)eNumberLocations.Planet1 ? GetAllInfoPlanets() : new List<ModelInfoPlanet>();
	}

	/// <summary>
	/// Writes the chapter, adding its row when it is not stored yet.
	/// </summary>
	public void UpdateInfoPlanet(ModelInfoPlanet InfoPlanet)
	{
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(
			"insert or replace into info_planet (location_id, location_name, location_enable, location_activate, need_unlock, progress) " +
			"values (@id, @name, @enable, @activate, @unlock, @progress)",
			("@id", InfoPlanet.location_id), ("@name", InfoPlanet.location_name.ToString()), ("@enable", InfoPlanet.location_enable ? 1 : 0),
			("@activate", InfoPlanet.location_activate ? 1 : 0), ("@unlock", InfoPlanet.need_unlock ? 1 : 0), ("@progress", InfoPlanet.progress)).CloseAndSync();
	}

	public void UpdateProgressByLocationId(eNameLocation locationName, int progress)
	{
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("update info_planet set progress = @progress where location_name = @name",
			("@progress", progress), ("@name", locationName.ToString())).CloseAndSync();
	}

	/// <summary>
	/// Back to the start: only the first location (id 1) open and current.
	/// </summary>
	public void ResetAllInfoPlanets()
	{
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(
			"update info_planet set location_enable = location_id = 1, location_activate = location_id = 1, need_unlock = 0, progress = 0").CloseAndSync();
	}

	public List<ModelInfoPlanet> GetAllInfoPlanets()
	{
		List<ModelInfoPlanet> list = new List<ModelInfoPlanet>();
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(
			"select location_id, location_name, location_enable, location_activate, need_unlock, progress from info_planet order by location_id");
		while (query.Read())
		{
			list.Add(new ModelInfoPlanet
			{
				location_id = query.GetInt32(0),
				location_name = (eNameLocation)Enum.Parse(typeof(eNameLocation), query.GetString(1)),
				location_enable = query.GetInt32(2) == 1,
				location_activate = query.GetInt32(3) == 1,
				need_unlock = query.GetInt32(4) == 1,
				progress = query.GetInt32(5)
			});
		}

		query.Close();
		return list;
	}

	public List<ModelInfoLocationInGameDB> GetAllInfoPlanetsInGameDB()
	{
		List<ModelInfoLocationInGameDB> list = new List<ModelInfoLocationInGameDB>();
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest("select id, name_location from info_location");
		while (query.Read())
		{
			list.Add(new ModelInfoLocationInGameDB { id = query.GetInt32(0), name_location = query.GetString(1) });
		}

		query.Close();
		return list;
	}
}

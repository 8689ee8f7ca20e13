/*
 * Storage contract for planet info: read it by planet number or all at once, update one entry or a
 * location's progress, reset everything, and read game-DB location info.
 */
using System.Collections.Generic;
using Model;

public interface IPlanetStrategy
{
    List<ModelInfoPlanet> GetInfoPlanetByNumber(int numberPlanet);
    void UpdateInfoPlanet(ModelInfoPlanet InfoPlanet);
    void UpdateProgressByLocationId(eNameLocation locationName, int progress);
    void ResetAllInfoPlanets();
    List<ModelInfoPlanet> GetAllInfoPlanets();
    List<ModelInfoLocationInGameDB> GetAllInfoPlanetsInGameDB();
}
